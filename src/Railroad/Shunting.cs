namespace Game.Railroad
{
    /// <summary>
    /// The shunting state of a track, made when the track starts shunting.
    /// </summary>
    public class Shunting
    {
        public readonly Track Track;

        public Shunting(Track track)
        {
            Track = track;
        }
    }
}
