using System;
using System.Collections.Generic;
using System.Linq;
using Game.Contract;
using Game.Railroad;
using UnityEngine;

namespace Game.Schedule
{
    /// <summary>
    /// Holds the day's scheduled trains and a cursor to the last one released; trains up to and
    /// including the cursor have been dispatched, and the trains after it are sorted by prepare time.
    /// </summary>
    public class Timetable : MonoBehaviour
    {
        private List<ScheduledTrain> scheduledTrains = new List<ScheduledTrain>();
        private bool sorted;
        /// <summary>
        /// Index of the last released train; -1 means none yet. Sorting leaves the trains up to it
        /// in place, so it stays valid.
        /// </summary>
        private int dispatchedIdx = -1;

        public ScheduledTrain LastDispatched => dispatchedIdx < 0 ? null : scheduledTrains[dispatchedIdx];

        public void AddTrain(ScheduledTrain scheduledTrain)
        {
            scheduledTrains.Add(scheduledTrain);
            // Also registers the train in the shared repository, which skips it with a warning if
            // its reporting number is already there.
            GameController.ScheduledTrainRepository.AddTrain(scheduledTrain);
            this.sorted = false;
        }

        /// <summary>
        /// Releases every train due by timeOfDay without returning them, so the clock can jump
        /// ahead without dispatching the past.
        /// </summary>
        public void RewindToTime(TimeSpan timeOfDay)
        {
            ScheduledTrain scheduledTrain;
            do
            {
                scheduledTrain = this.NextToPrepare(timeOfDay);
            } while (scheduledTrain != null);
        }
        
        /// Returns null when all available trains have been dispatched
        /// or next train's prepare time is set for later
        public ScheduledTrain NextToPrepare(TimeSpan timeOfDay)
        {
            if (!scheduledTrains.Any())
            {
                return null;
            }

            EnsureSorted();
            
            // Cursor already on the last train: everything has been released.
            if (dispatchedIdx == scheduledTrains.Count - 1)
            {
                return null;
            }
            
            ScheduledTrain scheduledTrain = scheduledTrains[dispatchedIdx + 1];
            // A train whose prepare time equals timeOfDay is released; only strictly later ones
            // wait.
            if (scheduledTrain.PrepareTime.CompareTo(timeOfDay) > 0)
            {
                return null;
            }

            dispatchedIdx++;
            
            return scheduledTrain;
        }

        public List<ScheduledTrain> ByContract(Contract.Contract contract)
        {
            EnsureSorted();
            return scheduledTrains.Where(scheduledTrain => scheduledTrain.Contract == contract).ToList();
        }

        public void Clear()
        {
            this.scheduledTrains.Clear();
            this.dispatchedIdx = -1;
            this.sorted = false;
        }

        public void SetTrains(IEnumerable<ScheduledTrain> levelScheduledTrains)
        {
            // Materialises the input once, so a lazy sequence is not enumerated twice for the list
            // and the repository.
            var scheduledTrains = levelScheduledTrains as ScheduledTrain[] ?? levelScheduledTrains.ToArray();
            this.scheduledTrains = new List<ScheduledTrain>(scheduledTrains);

            // The repository throws on a duplicate reporting number, including one it already
            // holds from before, so clear it first when reloading a level.
            GameController.ScheduledTrainRepository.SetTrains(scheduledTrains);
            
            this.sorted = false;
            this.dispatchedIdx = -1;
        }

        public List<ScheduledTrain> ByStation(Station station, TimeSpan from, TimeSpan to)
        {
            EnsureSorted();
            return scheduledTrains
                .Where(train => train.Visits.Any(visit => visit.Matches(station, from, to))).ToList();
        }

        private void EnsureSorted()
        {
            if (sorted)
            {
                return;
            }
            
            // Only the trains after the cursor are sorted, so a train added with an earlier prepare
            // time is released next. List.Sort is unstable, so trains with equal prepare times may
            // swap order between sorts.
            scheduledTrains.Sort(dispatchedIdx + 1, scheduledTrains.Count - dispatchedIdx - 1,
                Comparer<ScheduledTrain>.Create((t1, t2) => t1.PrepareTime.CompareTo(t2.PrepareTime)));
            sorted = true;
        }
        
        [Serializable]
        public class SavedTimetable
        {
            private readonly int dispatchedIdx;
            private readonly List<ScheduledTrain.SavedScheduledTrainReference> scheduledTrains;
            private readonly bool sorted;
            
            public SavedTimetable(Timetable timetable)
            {
                dispatchedIdx = timetable.dispatchedIdx;
                sorted = timetable.sorted;
                // Only references are saved; the trains themselves are stored by the repository
                // and must be loaded before this is restored.
                scheduledTrains = timetable.scheduledTrains.Select(train => new ScheduledTrain.SavedScheduledTrainReference(train)).ToList();
            }

            public void Load(Timetable timetable)
            {
                timetable.dispatchedIdx = dispatchedIdx;
                // Restores the saved sorted flag together with the cursor, so the list is not
                // re-sorted and the cursor keeps pointing at the same train.
                timetable.sorted = sorted;
                timetable.scheduledTrains = scheduledTrains
                    .Select(reference => reference.Load()).ToList();
            }
        }
    }
}
