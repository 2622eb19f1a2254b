namespace Game.Railroad
{
    /// <summary>
    /// An end of the board where trains leave it; like a dead end, there is no way onward.
    /// </summary>
    public class Sink : TrackEnd
    {
    }
}
