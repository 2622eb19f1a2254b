// Stand-in for the Unity API: components, behaviours and transforms.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Positions only move: a world position is the parent's position plus the local one.
    /// </summary>
    public class Transform : Component
    {
        internal List<Transform> Children = new List<Transform>();
        private Transform parent;

        public Vector3 localPosition { get; set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => Children.Count;

        public Transform GetChild(int index) => Children[index];

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var worldPosition = position;
            parent?.Children.Remove(this);
            parent = newParent;
            parent?.Children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
            }
        }

        internal void Reset()
        {
            Children = new List<Transform>();
            parent = null;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta { get; set; }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // Writes the size straight into sizeDelta; Unity subtracts the parent's anchored span,
            // so the two agree only when the anchors meet at a point.
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool blocksRaycasts { get; set; } = true;
        public bool interactable { get; set; } = true;
    }
}
