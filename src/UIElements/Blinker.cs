/*
 * Blinks a colourable element by choosing its colour each frame from real time, and puts back the
 * default colour when blinking stops.
 */
using UnityEngine;

namespace UIElements
{
    /// <summary>
    /// Alternates an element between its default and alternative colours while blinking.
    /// </summary>
    public class Blinker : MonoBehaviour
    {
        private const float Interval = 0.5f;

        public Colorable Colorable;

        private bool blinking;

        public void EnsureBlinking()
        {
            blinking = true;
        }

        public void EnsureNotBlinking()
        {
            blinking = false;
            Colorable.CurrentColor = Colorable.DefaultColor;
        }

        private void Update()
        {
            if (blinking)
            {
                // Flips every half second of unscaled time. At 0.6 s, 0.6 / 0.5 = 1.2 truncates to
                // 1, which is odd, so the alternative colour shows.
                Colorable.CurrentColor = (int) (Time.realtimeSinceStartup / Interval) % 2 == 0
                    ? Colorable.DefaultColor
                    : Colorable.AlternativeColor;
            }
        }
    }
}
