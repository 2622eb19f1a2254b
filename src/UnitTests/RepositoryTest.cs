/*
 * Tests the repositories for scheduled trains and stations. It covers a save and load of the train
 * repository that keeps every field and the links between trains, and the handling of duplicate
 * names. It also covers station lookup by name, by level character and in insertion order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game;
using Game.Contract;
using Game.Railroad;
using Game.Schedule;
using Game.Train;
using NUnit.Framework;
using UnityEngine;

namespace UnitTests
{
    public class RepositoryTest
    {
        /// <summary>
        /// Stations are ScriptableObjects, so they are made with CreateInstance rather than new.
        /// </summary>
        private static Station MakeStation(string name, char levelChar)
        {
            var station = ScriptableObject.CreateInstance<Station>();
            station.Name = name;
            station.LevelChar = levelChar;
            return station;
        }

        private static ScheduledTrain MakeTrain(string number) =>
            new ScheduledTrain(number, 50, new List<StationVisit>(), new List<Vehicle>(), false, null);

        [Test]
        public void ScheduledTrainsAreSavedAndLoadedWithTheirLinks()
        {
            var station = MakeStation("S", 's');
            // The station and track go into the static repositories before saving, because loading
            // a visit looks both up by name.
            var track = TrackTest.MakeTrack(0, 0, 1, 0);
            (GameController.StationRepository = new StationRepository()).AddStation(station);
            (GameController.NodeRepository = new NodeRepository()).AddNode(track);
            // Load is given this controller, and the loaded train's contract must then equal the
            // one added here.
            var contracts = new GameObject().AddComponent<ContractController>();
            var contract = new Contract("c");
            contracts.Contracts.Add(contract);
            var visit = new StationVisit(TimeSpan.Zero, TimeSpan.Zero, station, track, true, RailroadDirection.West);
            var first = new ScheduledTrain("A", 90, new List<StationVisit> {visit}, new List<Vehicle> {new CargoCar()}, true, contract)
                {Origin = "X", Destination = "Y", Disposed = true, KeepAtTerminus = true};
            // The two trains link to each other both ways, and a save that keeps only names must
            // restore both links after loading.
            var second = first.ConvertsTo = MakeTrain("B");
            second.ConvertsFrom = first;
            var trains = GameController.ScheduledTrainRepository = new ScheduledTrainRepository();
            trains.SetTrains(new[] {first, second});

            // Saves the repository and loads it back into the same repository. The lookups below
            // therefore find rebuilt instances, as the SameAs check confirms.
            new ScheduledTrainRepository.SavedScheduledTrainRepository(trains).Load(trains, contracts);
            var a = trains.GetTrainByName("A");
            var b = trains.GetTrainByName("B");
            Assert.That(a, Is.Not.SameAs(first));
            Assert.That(new object[] {a.MaxSpeed, a.IsPrototype, a.Origin, a.Destination, a.Disposed, a.KeepAtTerminus, a.Contract},
                Is.EqualTo(new object[] {90f, true, "X", "Y", true, true, contract}));
            // StationVisit defines no equality of its own, so its fields are compared one by one
            // through reflection.
            InstanceComparer<StationVisit>.Compare(visit, a.Visits.Single());
            Assert.That(a.Vehicles.Single(), Is.TypeOf<CargoCar>());
            // B was built with no conversion target, so its ConvertsTo must stay null after
            // loading.
            Assert.That(new[] {a.ConvertsTo, b.ConvertsFrom, b.ConvertsTo}, Is.EqualTo(new[] {b, a, null}));
        }

        [Test]
        public void DuplicateTrainIsSkippedByAddAndRefusedBySet()
        {
            var trains = new ScheduledTrainRepository();
            var train = MakeTrain("A");
            trains.AddTrain(train);
            // A second train with a number already held is ignored by AddTrain, so the first
            // instance stays.
            trains.AddTrain(MakeTrain("A"));
            Assert.That(trains.GetTrainByName("A"), Is.SameAs(train));
            // SetTrains with a number the repository already holds throws ArgumentException
            // instead of skipping it.
            Assert.That(() => trains.SetTrains(new[] {MakeTrain("A")}), Throws.ArgumentException);
            // An unknown train number gives null, whereas an unknown station name throws.
            Assert.That(trains.GetTrainByName("B"), Is.Null);
        }

        [Test]
        public void StationsAreFoundByNameAndLevelChar()
        {
            var a = MakeStation("A", 'a');
            var b = MakeStation("B", 'b');
            var stations = new StationRepository();
            stations.SetStations(new Dictionary<string, Station> {{"A", a}});
            stations.AddStation(b);
            Assert.That(stations.GetStationByName("B"), Is.SameAs(b));
            Assert.That(stations.GetStationByRef('a'), Is.SameAs(a));
            Assert.That(stations.GetFirst(), Is.SameAs(a));
            // Keys come back in insertion order: A from SetStations, then B from AddStation. This
            // is also why GetFirst gives A.
            Assert.That(stations.GetStationMap().Keys, Is.EqualTo(new[] {"A", "B"}));
            Assert.That(stations.GetStationsCount(), Is.EqualTo(2));
            stations.Clear();
            Assert.That(stations.GetStationsCount(), Is.Zero);
            // After Clear, lookup by level character throws KeyNotFoundException, so the character
            // index is emptied too.
            Assert.That(() => stations.GetStationByRef('a'), Throws.TypeOf<KeyNotFoundException>());
        }

        [Test]
        public void DuplicateStationNameThrowsAndUnknownIsNotFound()
        {
            var stations = new StationRepository();
            stations.AddStation(MakeStation("A", 'a'));
            Assert.That(() => stations.AddStation(MakeStation("A", 'b')), Throws.ArgumentException);
            Assert.That(() => stations.GetStationByName("Z"), Throws.TypeOf<KeyNotFoundException>());
        }
    }
}
