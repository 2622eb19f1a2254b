/*
 * Keeps the game's UI colours in an asset. The values written here are defaults that each asset
 * instance can override.
 */
using UnityEngine;

namespace UIElements
{
    /// <summary>
    /// The game's palette.
    /// </summary>
    public class Colors : ScriptableObject
    {
        public Color ButtonDefault = new Color(1f, 1f, 1f);
        public Color ButtonBlink = new Color(1f, 0.8f, 0.2f);
        public Color Active = new Color(0.9f, 0.9f, 0.9f);
        public Color Inactive = new Color(0.4f, 0.4f, 0.4f);
        public Color Allocated = new Color(0.2f, 0.8f, 0.2f);
    }
}
