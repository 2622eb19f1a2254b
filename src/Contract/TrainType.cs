/*
 * Enumerates the train categories; FREIGHT, the first member, is the default value.
 */
namespace Game.Contract
{
    public enum TrainType
    {
        FREIGHT, IC, REG, COMMUTER
    }
}
