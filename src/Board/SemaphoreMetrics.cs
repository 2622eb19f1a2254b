/*
 * Holds fixed layout constants for semaphore elevation and glow offset.
 */
namespace Game.Board
{
    public static class SemaphoreMetrics
    {
        public const float SemaphoreElevaiton = 0.12f;
        public const float GlowOffsetX = 9f;
    }
}
