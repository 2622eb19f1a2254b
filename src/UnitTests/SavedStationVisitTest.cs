/*
 * Checks that a station visit survives a round trip through its saved form. SetUp creates one
 * track and one station that holds that track under key 1. It then puts new global station and
 * node repositories in place and registers both objects in them. The test saves a visit, loads it
 * back and compares the loaded visit with the original.
 */
using Game;
using Game.Railroad;
using System.Collections.Generic;
using System;
using Game.Schedule;
using NUnit.Framework;
using UnityEngine;

namespace UnitTests
{
    public static class SavedStationVisitTest
    {
        private static Station station;
        private static Track track;

        [SetUp]
        public static void SetUp()
        {
            // CreateInstance<T> requires a ScriptableObject type, so Track and Station are created
            // here rather than with new.
            track = ScriptableObject.CreateInstance<Track>();
            track.SetName(1, 1);

            station = ScriptableObject.CreateInstance<Station>();
            station.Name = "station1";
            station.Tracks = new Dictionary<int, Track>()
            {
                { 1,  track},
            };

            // Assigning new static repositories means they hold only this station and track, not
            // objects left from earlier runs.
            GameController.StationRepository = new StationRepository();
            GameController.StationRepository.AddStation(station);

            GameController.NodeRepository = new NodeRepository();
            GameController.NodeRepository.AddNode(track);
        }

        [Test]
        public static void SaveStationVisit()
        {
            var stationVisit = new StationVisit(
                TimeSpan.Zero,
                TimeSpan.FromMinutes(1), 
                station,
                track,
                true,
                RailroadDirection.East
            );

            // The saved form is built from the live visit, and Load then produces the copy that is
            // compared.
            var savedStationVisit = new StationVisit.SavedStationVisit(stationVisit);
            var savedLoadedStationVisit = savedStationVisit.Load();

            // The test's result depends on this comparison of the original visit with the loaded
            // one.
            InstanceComparer<StationVisit>.Compare(stationVisit, savedLoadedStationVisit);
        }
    }
}
