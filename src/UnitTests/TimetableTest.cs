/*
 * Tests the timetable. Trains are released in order of prepare time once the clock reaches it, and
 * a rewind marks trains as dispatched up to a time while trains added later with earlier times are
 * still released. It also covers lookups by contract and by station window, and a save that keeps
 * both the trains and the release cursor.
 */
using System;
using System.Collections.Generic;
using Game;
using Game.Contract;
using Game.Railroad;
using Game.Schedule;
using Game.Time;
using NUnit.Framework;
using UnityEngine;

namespace UnitTests
{
    public class TimetableTest
    {
        private Timetable timetable;

        /// <summary>
        /// Seconds count from 08:00 and may be negative, so At(-1) is 07:59:59 and At(600) is
        /// 08:10.
        /// </summary>
        private static TimeSpan At(int seconds) => new TimeSpan(8, 0, seconds);

        private ScheduledTrain Add(string number, int seconds, Station station = null, Contract contract = null)
        {
            // Each train has a single visit of one minute, so its prepare time is that visit's
            // arrival.
            var visit = new StationVisit(At(seconds), At(seconds + 60), station, null, true, RailroadDirection.East);
            var train = new ScheduledTrain(number, 100, new List<StationVisit> {visit}, null, false, contract);
            timetable.AddTrain(train);
            return train;
        }

        [SetUp]
        public void SetUp()
        {
            GameController.ScheduledTrainRepository = new ScheduledTrainRepository();
            timetable = new GameObject().AddComponent<Timetable>();
        }

        [Test]
        public void TrainIsReleasedToWaitAtItsPrepareTime()
        {
            var trains = new GameObject().AddComponent<TrainController>();
            trains.Timetable = timetable;
            trains.TimeController = new GameObject().AddComponent<TimeController>();
            // After ResetTime only "first" at 07:59:59 has been reached. "later" at 08:00:00 is
            // not released, even though it was added first.
            trains.TimeController.ResetTime();
            Add("later", 0);
            var first = Add("first", -1);

            trains.SendMessage("Update");
            Assert.That(trains.WaitingToEnter, Is.EqualTo(new[] {first}));
        }

        [Test]
        public void RewindReleasesWithoutReturning()
        {
            Add("first", 0);
            var second = Add("second", 600);
            var third = Add("third", 1200);

            // Rewinding to 08:10 counts first and second as dispatched without returning them.
            timetable.RewindToTime(At(600));
            Assert.That(timetable.LastDispatched, Is.SameAs(second));
            var added = Add("added", 300);
            // A train added after the rewind with a time before the cursor is still released next.
            Assert.That(timetable.NextToPrepare(At(600)), Is.SameAs(added));
            Assert.That(timetable.NextToPrepare(At(3600)), Is.SameAs(third));
            // Once every train has been released the timetable gives null.
            Assert.That(timetable.NextToPrepare(At(3600)), Is.Null);
        }

        [Test]
        public void TrainsAreFoundByContractAndByStationWindow()
        {
            var station = ScriptableObject.CreateInstance<Station>();
            var contract = new Contract("c");
            var early = Add("early", 0, station, contract);
            var late = Add("late", 1800, station);
            Add("elsewhere", 0);

            Assert.That(timetable.ByContract(contract), Is.EqualTo(new[] {early}));
            // Windows overlap inclusively with the 08:00 to 08:01 visit. 07:50 to 08:00 catches
            // early by its arrival, and 08:01 to 08:30 catches early by its departure and late by
            // its arrival.
            Assert.That(timetable.ByStation(station, At(-600), At(0)), Is.EqualTo(new[] {early}));
            Assert.That(timetable.ByStation(station, At(60), At(1800)), Is.EqualTo(new[] {early, late}));
        }

        [Test]
        public void SavedTimetableKeepsTrainsAndCursor()
        {
            var first = Add("first", 0);
            var second = Add("second", 600);
            // Releasing first moves the cursor, and the saved timetable carries that cursor to the
            // loaded one.
            timetable.NextToPrepare(At(0));
            var loaded = new GameObject().AddComponent<Timetable>();
            new Timetable.SavedTimetable(timetable).Load(loaded);
            Assert.That(loaded.LastDispatched, Is.SameAs(first));
            Assert.That(loaded.NextToPrepare(At(3600)), Is.SameAs(second));
        }
    }
}
