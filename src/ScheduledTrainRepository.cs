/*
 * Keeps scheduled trains in memory, looked up by reporting number, and saves and restores them.
 * Timetable passes its trains here as it receives them, and other code finds a train by name.
 * Saving turns each train into a full record whose conversion links are stored as references.
 * Loading rebuilds every train and adds it to the repository first, and only then restores those
 * links, so each train can be found by its reporting number when its links are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Contract;
using Game.Railroad;
using Game.Schedule;
using Game.Train;
using JetBrains.Annotations;
using UnityEngine;

namespace Game
{
    public class ScheduledTrainRepository
    {
        /// <summary>
        /// Keyed by ReportingNumber, so two trains with the same number can't both be stored.
        /// </summary>
        private readonly Dictionary<string, ScheduledTrain> trains = new Dictionary<string, ScheduledTrain>();

        /// <summary>
        /// Adds to whatever is already stored rather than replacing it; Dictionary.Add throws
        /// ArgumentException if a reporting number is already present, whether from an earlier call
        /// or twice within this one.
        /// </summary>
        public void SetTrains(IEnumerable<ScheduledTrain> scheduledTrains)
        {
            foreach (var scheduledTrain in scheduledTrains)
            {
                Debug.Log("Adding scheduled train: " + scheduledTrain.ReportingNumber);
                trains.Add(scheduledTrain.ReportingNumber, scheduledTrain);
            }
        }

        [CanBeNull]
        public ScheduledTrain GetTrainByName(string trainName)
        {
            if (!trains.ContainsKey(trainName))
            {
                Debug.LogWarning("Train: " + trainName + " not found in ScheduledTrainRepository.");
                return null;
            }
            return trains[trainName];
        }

        /// <summary>
        /// Unlike SetTrains, a duplicate reporting number is skipped with a warning and the train
        /// already stored is kept.
        /// </summary>
        public void AddTrain(ScheduledTrain scheduledTrain)
        {
            if (trains.ContainsKey(scheduledTrain.ReportingNumber))
            {
                Debug.LogWarning("Train " + scheduledTrain.ReportingNumber + " arelady in the repository.");
                return;
            }
            trains.Add(scheduledTrain.ReportingNumber, scheduledTrain);
        }

        public void Clear()
        {
            trains.Clear();
        }

        [Serializable]
        public class SavedScheduledTrainFull
        {
            private readonly string reportingNumber;
            private readonly float maxSpeed;
            private readonly List<StationVisit.SavedStationVisit> visits;
            private readonly string origin;
            private readonly string destination;
            private readonly List<Vehicle.SavedVehicle> vehicles;
            private readonly ScheduledTrain.SavedScheduledTrainReference convertsTo;
            private readonly ScheduledTrain.SavedScheduledTrainReference convertsFrom;
            private readonly bool prototype;
            private readonly Contract.Contract.SavedContractReference contract;
            private readonly bool disposed;
            private readonly bool keepAtTerminus;
            [NonSerialized] private readonly ScheduledTrain original;
        
            public SavedScheduledTrainFull(ScheduledTrain scheduledTrain)
            {
                reportingNumber = scheduledTrain.ReportingNumber;
                maxSpeed = scheduledTrain.MaxSpeed;
                visits = scheduledTrain.Visits.Select(visit => new StationVisit.SavedStationVisit(visit)).ToList();
                origin = scheduledTrain.Origin;
                destination = scheduledTrain.Destination;
                vehicles = scheduledTrain.Vehicles.Select(vehicle => new Vehicle.SavedVehicle(vehicle)).ToList();
                if (scheduledTrain.ConvertsTo != null)
                {
                    convertsTo = new ScheduledTrain.SavedScheduledTrainReference(scheduledTrain.ConvertsTo);
                }
                if (scheduledTrain.ConvertsFrom != null)
                {
                    convertsFrom = new ScheduledTrain.SavedScheduledTrainReference(scheduledTrain.ConvertsFrom);
                }
                prototype = scheduledTrain.IsPrototype;
                if (scheduledTrain.Contract != null)
                {
                    contract = new Contract.Contract.SavedContractReference(scheduledTrain.Contract);
                }
                disposed = scheduledTrain.Disposed;
                keepAtTerminus = scheduledTrain.KeepAtTerminus;
                original = scheduledTrain;
            }
        
            /// <summary>
            /// Rebuilds the train without its conversion links, which LoadConverts sets afterwards
            /// once the train is in a repository. A null saved contract gives a train with no
            /// contract.
            /// </summary>
            public ScheduledTrain Load(ContractController contractController)
            {
                var loadedVisits = visits.Select(savedVisit => savedVisit.Load()).ToList();
                var loadedVehicles = vehicles.Select(savedVehicle => savedVehicle.Load()).ToList();
                Contract.Contract loadedContract = contract?.Load(contractController);
                return new ScheduledTrain(reportingNumber, maxSpeed, loadedVisits, loadedVehicles, prototype, loadedContract)
                {
                    Origin = origin,
                    Destination = destination,
                    Contract = loadedContract,
                    Disposed = disposed,
                    KeepAtTerminus = keepAtTerminus
                };
            }

            /// <summary>
            /// Must run after the rebuilt train has been added to the repository, since it finds
            /// that train by reportingNumber; if the lookup fails, the links are left unset.
            /// </summary>
            public void LoadConverts(ScheduledTrainRepository scheduledTrainRepository)
            {
                // Trains with no links skip the lookup and its warning.
                if (convertsFrom == null && convertsTo == null)
                {
                    return;
                }

                ScheduledTrain scheduledTrain = scheduledTrainRepository.GetTrainByName(reportingNumber);
                if (scheduledTrain == null)
                {
                    return;
                }
                
                if (convertsFrom != null)
                {
                    scheduledTrain.ConvertsFrom = convertsFrom.Load();
                }
                if (convertsTo != null)
                {
                    scheduledTrain.ConvertsTo = convertsTo.Load();
                }
            }
        }
        
        [Serializable]
        public class SavedScheduledTrainRepository
        {
            private readonly List<SavedScheduledTrainFull> savedTrains;
        
            public SavedScheduledTrainRepository(ScheduledTrainRepository scheduledTrainRepository)
            {
                savedTrains = scheduledTrainRepository.trains.Values.Select(train =>
                {
                    Debug.Log("Saving scheduled train: " + train.ReportingNumber);
                    return new SavedScheduledTrainFull(train);
                }).ToList();
            }

            public void Load(ScheduledTrainRepository scheduledTrainRepository, ContractController contractController)
            {
                // Cleared first because SetTrains uses Dictionary.Add and would throw on any
                // reporting number still stored.
                scheduledTrainRepository.Clear();
                scheduledTrainRepository.SetTrains(savedTrains.Select(train => train.Load(contractController)).ToList());
                // Second pass: by now every train is in the repository, so each LoadConverts call
                // can find its own train.
                savedTrains.ForEach(train =>
                {
                    train.LoadConverts(scheduledTrainRepository);
                });
            }
        }
    }
}
