using System;

namespace Game
{
    /// <summary>
    /// Marks a method meant for debugging.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class DebugMethodAttribute : Attribute
    {
    }
}
