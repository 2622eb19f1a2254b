/*
 * Enumerates the reuse modes for a contract; ARRIVE_EXIT is the default value.
 */
namespace Game.Contract
{
    public enum ReuseMode
    {
        ARRIVE_EXIT, ARRIVE_KEEP, REUSE_EXIT, SPAWN_EXIT, SPAWN_DISAPPEAR, ARRIVE_DISAPPEAR
    }
}
