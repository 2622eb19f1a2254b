/*
 * Signal point at one grid point, facing one Direction, with zero length. InitSemaphore stores the
 * point and names the node from it, for example 10:0. It passes the name on to BoardSemaphore if
 * that is already assigned. A train arriving from one connection may go on along any other.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Board;
using UnityEngine;

namespace Game.Railroad
{
    /// <summary>
    /// A signal between two connections, facing one direction; routes start from it.
    /// </summary>
    public class Semaphore : Point
    {
        public enum SemaphoreType
        {
            None,
            Main,
            Shunting
        }

        public BoardSemaphore BoardSemaphore;
        public SemaphoreType Type;
        public RailroadDirection Direction;

        /// <summary>
        /// Zero until InitSemaphore sets it.
        /// </summary>
        private Vector2 gridPoint;

        public bool Locked { get; set; }

        /// <summary>
        /// A locked semaphore does not act.
        /// </summary>
        public bool IsActing => !Locked;

        public override float Length => 0;

        public override Vector2 GridPoint => gridPoint;

        public void InitSemaphore(Vector2 gridPoint)
        {
            this.gridPoint = gridPoint;
            SetName(gridPoint.x, gridPoint.y);
        }

        public override Highlightable GetBoardNode()
        {
            return BoardSemaphore;
        }

        public override HashSet<Connection> GetDirections(Connection from)
        {
            // At a semaphore joining 0–10 and 10–20, coming from 0–10 yields only 10–20.
            return new HashSet<Connection>(Connections.Where(connection => connection != from));
        }

        public override Connection GetNextInPath(Connection from)
        {
            // The first other connection in the order added, or null when there is none.
            return Connections.FirstOrDefault(connection => connection != from);
        }
    }
}
