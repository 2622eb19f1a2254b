// Stand-in for the Unity API: the base of every engine object, with Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        private bool destroyed;

        /// <summary>
        /// False for null and for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                gameObject.transform.SetParent(null, true);
                gameObject.transform.Children.ToList().ForEach(child => Destroy(child.gameObject));
                gameObject.Components.ForEach(component => component.destroyed = true);
            }
        }

        /// <summary>
        /// Copies the component's game object with its child objects; references inside the copy
        /// are pointed at the copies.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            var gameObject = original as GameObject ?? ((Component) (Object) original).gameObject;
            gameObject.Copy(copies);
            foreach (var copy in copies.Values)
            {
                for (var type = copy.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                         BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(copy) is Object value && copies.TryGetValue(value, out var replacement))
                        {
                            field.SetValue(copy, replacement);
                        }
                    }
                }
            }
            return (T) copies[original];
        }

        internal Object Clone() => (Object) MemberwiseClone();
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }
}
