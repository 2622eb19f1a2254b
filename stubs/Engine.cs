// Stand-in for the Unity API: logging, input, frame time, resources and attributes. What Unity
// itself would set (the key held, the frame's time, the real time) the host sets here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public enum KeyCode
    {
        None,
        LeftControl
    }

    public static class Input
    {
        /// <summary>
        /// The keys that the host holds down.
        /// </summary>
        public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => HeldKeys.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime { get; set; }

        public static float realtimeSinceStartup { get; set; }
    }

    public static class Resources
    {
        /// <summary>
        /// Finds a file of that path, whatever its extension, under the Resources folder beside
        /// the program; null when there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var directory = Path.GetDirectoryName(file);
            if (!Directory.Exists(directory) || !Directory.GetFiles(directory, Path.GetFileName(file) + ".*").Any())
            {
                return null;
            }
            var asset = Activator.CreateInstance<T>();
            asset.name = Path.GetFileName(file);
            return asset;
        }
    }

    public class Sprite : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}
