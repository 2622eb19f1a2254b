/*
 * Enumerates the scoring models; DECREASING_SCORE is the default value.
 */
namespace Game.Level
{
    public enum ScoringModel
    {
        DECREASING_SCORE, ECONOMY, NONE
    }
}
