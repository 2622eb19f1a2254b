/*
 * Models one track segment of the railroad and ties it to its board counterpart, which supplies
 * the grid points, length and angle used for naming, free-end lookup and heading. Neighbouring
 * points are stored in EndPoints by matching them to the first or last grid point, so index 0 is
 * the first end and index 1 the last. Entry needs the track and every conflicting track to be free
 * and active. The Shunting object follows the allocation state each time a train arrives or
 * leaves, and assigning a station deactivates the track and locks the semaphores at its ends.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Game.Board;
using UnityEngine;

namespace Game.Railroad
{
    public class Track : Connection
    {
        public BoardTrack BoardTrack;

        /// <summary>
        /// Tracks that cannot be entered while this one is occupied or inactive, and the reverse;
        /// CanEnter checks each of them.
        /// </summary>
        public readonly List<Track> ConflictingTracks = new List<Track>();

        public Station Station { get; private set; }

        public int StationNumber { get; private set; }

        public override BoardConnection BoardConnection => BoardTrack;

        public Shunting Shunting { get; private set; }

        public override float Length => BoardTrack.Length;

        public bool IsSinkTrack => EndPoints.OfType<Sink>().Any();

        /// <summary>
        /// Grid point of the end that has no neighbour yet, checking the first end before the last;
        /// it throws when both ends are connected.
        /// </summary>
        public Vector2 FreeEndGridPoint
        {
            get
            {
                if (EndPoints[0] == null)
                {
                    return BoardTrack.GridTrackPoints.First();
                }

                if (EndPoints[1] == null)
                {
                    return BoardTrack.GridTrackPoints.Last();
                }

                throw new InvalidOperationException("No free end");
            }
        }

        /// <summary>
        /// A null board track leaves the two-way link unset and skips naming.
        /// </summary>
        public void InitTrack(BoardTrack boardTrack)
        {
            BoardTrack = boardTrack;
            if (boardTrack != null)
            {
                boardTrack.Track = this;
                UpdateName();
            }
        }

        /// <summary>
        /// Names the track by its end points ordered left to right, or bottom to top when both
        /// share an x, so both directions give the same name; for example (5,2)→(3,2) becomes from
        /// (3,2) to (5,2).
        /// </summary>
        public void UpdateName()
        {
            if (BoardTrack.GridTrackPoints == null)
            {
                return;
            }

            Vector2 a = BoardTrack.GridTrackPoints.First();
            Vector2 b = BoardTrack.GridTrackPoints.Last();

            Vector2 from, to;

            if (a.x < b.x)
            {
                from = a;
                to = b;
            }
            else if (a.x > b.x)
            {
                from = b;
                to = a;
            }
            else
            {
                from = a.y < b.y ? a : b;
                to = a.y < b.y ? b : a;
            }

            SetName(from.x, from.y, to.x, to.y, BoardTrack.GridTrackPoints.Count);
        }

        public override Highlightable GetBoardNode()
        {
            return BoardTrack;
        }

        public override bool CanEnter(Node from)
        {
            return CanEnter() && ConflictingTracks.All(track => track.CanEnter());
        }

        private bool CanEnter()
        {
            return AllocationState == State.Free && Active;
        }

        protected override void AfterReceiveTrain(Train.Train train)
        {
            UpdateShunting();
        }

        protected override void AfterReleaseTrain(Train.Train train)
        {
            UpdateShunting();
        }

        /// <summary>
        /// Runs after every receive and release, so a Shunting object exists exactly while the
        /// allocation state is Shunting.
        /// </summary>
        public void UpdateShunting()
        {
            if (AllocationState == State.Shunting && Shunting == null)
            {
                Shunting = new Shunting(this);
            }

            if (AllocationState != State.Shunting && Shunting != null)
            {
                Shunting = null;
                // Trains still on the track drop their shunting stop reason once shunting ends.
                Trains.ForEach(train => train.StopReasons.Remove(Train.StopReason.Shunting));
            }
        }

        /// <summary>
        /// A station track starts inactive and its end semaphores are disabled and locked; Activate
        /// later re-enables the station sign.
        /// </summary>
        public void SetStation(Station station, int platformNumber)
        {
            StationNumber = platformNumber;
            Station = station;
            Active = false;
            EndPoints.OfType<Semaphore>().ForEach(semaphore =>
            {
                semaphore.Active = false;
                semaphore.Locked = true;
            });

            BoardTrack.Refresh();
        }

        protected override void Activate()
        {
            base.Activate();
            if (Station != null && Station.StationSign != null)
            {
                Station.StationSign.SignEnabled = true;
            }
        }

        public override void AddNeighbour(Point point)
        {
            if (point.GridPoint == BoardTrack.GridTrackPoints.First())
            {
                EndPoints[0] = point;
            }
            else if (point.GridPoint == BoardTrack.GridTrackPoints.Last())
            {
                EndPoints[1] = point;
            }
        }

        /// <summary>
        /// An angle in (0, 180] from the given point's side counts as West; 0 and everything else
        /// counts as East.
        /// </summary>
        public override RailroadDirection HeadingFrom(Point point)
        {
            float angle = BoardTrack.Angle(point.GridPoint);
            if (0 < angle && angle <= 180)
            {
                return RailroadDirection.West;
            }

            return RailroadDirection.East;
        }

        public void ResetMaxSpeed()
        {
            MaxSpeedIdx = 0;
        }
    }
}
