/*
 * Defines the two track directions and marks the enum [Serializable]; East is the default value.
 */
using System;

namespace Game.Railroad
{
    [Serializable]
    public enum RailroadDirection
    {
        East, West
    }
}
