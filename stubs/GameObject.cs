// Stand-in for the Unity API: a game object holding its components, and the messages that the
// host (Unity, or here the example and the tests) sends to them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// A transform added this way, such as a RectTransform, replaces the object's transform.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            var component = Activator.CreateInstance<T>();
            component.gameObject = this;
            if (component is Transform newTransform)
            {
                Components.Remove(transform);
                transform = newTransform;
            }
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Calls the method of that name, public or not, on every component that has one.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var component in Components.ToList())
            {
                component.GetType()
                    .GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                        null, Type.EmptyTypes, null)
                    ?.Invoke(component, null);
            }
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) {activeSelf = activeSelf};
            copy.Components.Clear();
            copies[this] = copy;
            foreach (var component in Components)
            {
                var componentCopy = (Component) component.Clone();
                componentCopy.gameObject = copy;
                copy.Components.Add(componentCopy);
                copies[component] = componentCopy;
            }
            copy.transform = (Transform) copies[transform];
            copy.transform.Reset();
            transform.Children.ForEach(child => child.gameObject.Copy(copies).transform.SetParent(copy.transform, false));
            return copy;
        }
    }
}
