using System;
using System.Collections.Generic;
using System.Linq;
using Game.Railroad;
using UnityEngine;

namespace Game.Board
{
    /// <summary>
    /// The drawing of a track along its grid points.
    /// </summary>
    public class BoardTrack : BoardConnection
    {
        public Track Track;
        public List<Vector2> GridTrackPoints;

        protected override Node Node => Track;

        public float Length => GridTrackPoints.Zip(GridTrackPoints.Skip(1), (a, b) => (b - a).magnitude).Sum();

        /// <summary>
        /// The direction in which the track leaves the given end, in degrees counter-clockwise
        /// from board up, from 0 to under 360.
        /// </summary>
        public float Angle(Vector2 end)
        {
            var leaving = end == GridTrackPoints.First()
                ? GridTrackPoints[1] - GridTrackPoints[0]
                : GridTrackPoints[GridTrackPoints.Count - 2] - GridTrackPoints[GridTrackPoints.Count - 1];
            var angle = (float) (Math.Atan2(-leaving.x, leaving.y) * 180 / Math.PI);
            return angle < 0 ? angle + 360 : angle;
        }

        public override Bounds GetBounds()
        {
            var bounds = new Bounds(new Vector3(GridTrackPoints[0].x, GridTrackPoints[0].y, 0), Vector3.zero);
            GridTrackPoints.ForEach(point => bounds.Encapsulate(new Vector3(point.x, point.y, 0)));
            return bounds;
        }
    }
}
