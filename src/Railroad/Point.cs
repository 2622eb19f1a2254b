using System.Collections.Generic;
using UnityEngine;

namespace Game.Railroad
{
    /// <summary>
    /// A node at a grid point where connections meet.
    /// </summary>
    public abstract class Point : Node
    {
        public readonly List<Connection> Connections = new List<Connection>();

        public abstract Vector2 GridPoint { get; }

        /// <summary>
        /// The connections a train coming from the given one may go on to.
        /// </summary>
        public abstract HashSet<Connection> GetDirections(Connection from);

        public abstract Connection GetNextInPath(Connection from);

        public virtual void AddConnection(Connection connection)
        {
            Connections.Add(connection);
        }
    }
}
