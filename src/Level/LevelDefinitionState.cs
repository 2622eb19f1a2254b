using System;

namespace Game.Level
{
    /// <summary>
    /// The saved state of a level.
    /// </summary>
    [Serializable]
    public class LevelDefinitionState
    {
    }
}
