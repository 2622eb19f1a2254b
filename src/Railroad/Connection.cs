using System.Collections.Generic;
using Game.Board;

namespace Game.Railroad
{
    /// <summary>
    /// A node between two points that trains run on and routes are allocated over.
    /// </summary>
    public abstract class Connection : Node
    {
        public enum State
        {
            Free,
            Allocated,
            Occupied,
            Shunting
        }

        /// <summary>
        /// The points at the two ends; an end is null while nothing is connected there.
        /// </summary>
        public readonly Point[] EndPoints = new Point[2];

        public readonly List<Train.Train> Trains = new List<Train.Train>();

        public abstract BoardConnection BoardConnection { get; }

        public State AllocationState { get; set; }

        public int MaxSpeedIdx { get; protected set; }

        public abstract void AddNeighbour(Point point);

        public abstract RailroadDirection HeadingFrom(Point point);

        /// <summary>
        /// A train on the connection occupies it, unless the connection is shunting.
        /// </summary>
        public void ReceiveTrain(Train.Train train)
        {
            Trains.Add(train);
            if (AllocationState != State.Shunting)
            {
                AllocationState = State.Occupied;
            }
            AfterReceiveTrain(train);
        }

        /// <summary>
        /// The last train leaving frees the connection, unless it is shunting.
        /// </summary>
        public void ReleaseTrain(Train.Train train)
        {
            Trains.Remove(train);
            if (Trains.Count == 0 && AllocationState != State.Shunting)
            {
                AllocationState = State.Free;
            }
            AfterReleaseTrain(train);
        }

        protected virtual void AfterReceiveTrain(Train.Train train)
        {
        }

        protected virtual void AfterReleaseTrain(Train.Train train)
        {
        }
    }
}
