/*
 * Holds one timetable train. Its reporting number, speed, visits, vehicles and prototype flag are
 * fixed when it is built. Its origin, destination, contract, conversion links and flags can change
 * later. A nested save form keeps only the reporting number, and on load it looks the train up
 * again by that number in the game's scheduled train repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Railroad;
using Game.Train;

namespace Game.Schedule
{
    /// <summary>
    /// A train of the timetable: its reporting number, its station visits in order and its
    /// vehicles.
    /// </summary>
    public class ScheduledTrain
    {
        public string ReportingNumber { get; }
        public float MaxSpeed { get; }
        public List<StationVisit> Visits { get; }
        public List<Vehicle> Vehicles { get; }
        public bool IsPrototype { get; }

        public string Origin { get; set; }
        public string Destination { get; set; }
        public Contract.Contract Contract { get; set; }
        /// <summary>
        /// ConvertsTo and ConvertsFrom are set separately. Nothing here keeps them in step, so the
        /// repository test links both directions by hand.
        /// </summary>
        public ScheduledTrain ConvertsTo { get; set; }
        public ScheduledTrain ConvertsFrom { get; set; }
        public bool Disposed { get; set; }
        public bool KeepAtTerminus { get; set; }

        public ScheduledTrain(string reportingNumber, float maxSpeed, List<StationVisit> visits, List<Vehicle> vehicles,
            bool isPrototype, Contract.Contract contract)
        {
            ReportingNumber = reportingNumber;
            MaxSpeed = maxSpeed;
            Visits = visits;
            Vehicles = vehicles;
            IsPrototype = isPrototype;
            Contract = contract;
        }

        /// <summary>
        /// The train is prepared for the arrival at its first visit.
        /// </summary>
        public TimeSpan PrepareTime => Visits.FirstOrDefault()?.Arrival ?? TimeSpan.Zero;

        /// <summary>
        /// Null when the train has no visits, since FirstOrDefault gives null and the
        /// null-conditional passes it on.
        /// </summary>
        public Station FirstStation => Visits.FirstOrDefault()?.Station;

        [Serializable]
        public class SavedScheduledTrainReference
        {
            private readonly string reportingNumber;

            public SavedScheduledTrainReference(ScheduledTrain scheduledTrain)
            {
                reportingNumber = scheduledTrain.ReportingNumber;
            }

            /// <summary>
            /// Resolves through the static ScheduledTrainRepository, so that repository must
            /// already hold the train. For an unknown number it gives null, as the repository test
            /// shows.
            /// </summary>
            public ScheduledTrain Load()
            {
                return GameController.ScheduledTrainRepository.GetTrainByName(reportingNumber);
            }
        }
    }
}
