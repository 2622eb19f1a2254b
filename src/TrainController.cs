using System.Collections.Generic;
using Game.Schedule;
using Game.Time;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Holds the trains on the board and the scheduled trains that the timetable has released but
    /// that have not entered it yet.
    /// </summary>
    public class TrainController : MonoBehaviour
    {
        public Timetable Timetable;
        public TimeController TimeController;

        public readonly List<Train.Train> Trains = new List<Train.Train>();
        public readonly List<ScheduledTrain> WaitingToEnter = new List<ScheduledTrain>();

        private void Update()
        {
            ScheduledTrain scheduledTrain;
            while ((scheduledTrain = Timetable.NextToPrepare(TimeController.CurrentTime)) != null)
            {
                WaitingToEnter.Add(scheduledTrain);
            }
        }
    }
}
