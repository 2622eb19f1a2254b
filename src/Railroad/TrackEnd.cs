/*
 * Marks a dead end on the grid: a point with zero length and no board node that offers no onward
 * directions and no next connection, so routing stops there.
 */
using System.Collections.Generic;
using Game.Board;
using UnityEngine;

namespace Game.Railroad
{
    public class TrackEnd : Point
    {
        private Vector2 gridPoint;

        public override float Length => 0;

        public override Vector2 GridPoint => gridPoint;

        /// <summary>
        /// Sets the fixed grid position first, because the name is built from its coordinates.
        /// </summary>
        public void InitTrackEnd(Vector2 gridPoint)
        {
            this.gridPoint = gridPoint;
            SetName(gridPoint.x, gridPoint.y);
        }

        public override HashSet<Connection> GetDirections(Connection from)
        {
            // No directions allowed for dead ends
            return new HashSet<Connection> { };
        }

        public override Highlightable GetBoardNode()
        {
            return null;
        }

        public override Connection GetNextInPath(Connection from)
        {
            return null;
        }

        public override void AddConnection(Connection connection)
        {
            base.AddConnection(connection);
        }
    }
}
