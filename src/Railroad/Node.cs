using Game.Board;
using UnityEngine;

namespace Game.Railroad
{
    /// <summary>
    /// A part of the railroad, named by its place on the grid.
    /// </summary>
    public abstract class Node : ScriptableObject
    {
        private bool active = true;

        public string Name { get; private set; }

        /// <summary>
        /// Activating a node runs Activate; deactivating only clears the flag.
        /// </summary>
        public bool Active
        {
            get => active;
            set
            {
                active = value;
                if (value)
                {
                    Activate();
                }
            }
        }

        public abstract float Length { get; }

        public abstract Highlightable GetBoardNode();

        public virtual bool CanEnter(Node from)
        {
            return Active;
        }

        public void SetName(float x, float y)
        {
            SetName($"{x}:{y}");
        }

        public void SetName(float x1, float y1, float x2, float y2, int count)
        {
            SetName($"{x1}:{y1}-{x2}:{y2}/{count}");
        }

        private void SetName(string nodeName)
        {
            Name = nodeName;
            name = nodeName;
            GetBoardNode()?.SetName(nodeName);
        }

        protected virtual void Activate()
        {
            GetBoardNode()?.Refresh();
        }
    }
}
