/*
 * Exposes a settable current color along with read-only default and alternative colors.
 */
using UnityEngine;

namespace UIElements
{
    public interface Colorable
    {
        Color CurrentColor { get; set; }

        Color DefaultColor { get; }

        Color AlternativeColor { get; }
    }
}
