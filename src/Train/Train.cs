using System.Collections.Generic;
using System.Linq;
using Game.Railroad;
using Game.Schedule;

namespace Game.Train
{
    /// <summary>
    /// A train on the board, running to its schedule.
    /// </summary>
    public class Train
    {
        public readonly ScheduledTrain Schedule;
        public readonly List<StopReason> StopReasons = new List<StopReason>();
        public readonly List<Node> OccupiedNodes = new List<Node>();
        public bool AdHoc;
        public Node Head;

        /// <summary>
        /// In metres per second.
        /// </summary>
        public float CurrentSpeed;

        public Train(ScheduledTrain schedule)
        {
            Schedule = schedule;
        }

        /// <summary>
        /// The first of the schedule's remaining visits, or null when none remain.
        /// </summary>
        public StationVisit NextStation()
        {
            return Schedule.Visits.FirstOrDefault();
        }
    }
}
