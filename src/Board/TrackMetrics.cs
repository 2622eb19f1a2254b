/*
 * Holds fixed layout constants for track width and the offsets of platform, auto-block and
 * auto-block train text.
 */
namespace Game.Board
{
    public static class TrackMetrics
    {
        public const float TrackWidth = 8f;
        public const float PlatformTextOffset = 20f;
        public const float AutoBlockTextOffset = 45f;
        public const float AutoBlockTrainTextOffset = 50f;
    }
}
