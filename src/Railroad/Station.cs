using System.Collections.Generic;
using UnityEngine;

namespace Game.Railroad
{
    /// <summary>
    /// A station with its platform tracks, keyed by platform number.
    /// </summary>
    public class Station : ScriptableObject
    {
        public string Name;
        public char LevelChar;
        public Dictionary<int, Track> Tracks = new Dictionary<int, Track>();
        public bool AutoAccept;
        public StationSign StationSign;
    }
}
