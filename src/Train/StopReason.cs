/*
 * Lists the reasons a train can stop; TrackEnd is the default value.
 */
namespace Game.Train
    {
    public enum StopReason
    {
        TrackEnd, AutoBlock, Semaphore, Station, User, Train, ShortShunting, Shunting
    }
}
