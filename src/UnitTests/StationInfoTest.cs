/*
 * Shared helpers for UI tests build components on fresh game objects, a game in a chosen mode,
 * stations, one-visit trains and a detail panel with station info. The test here checks the
 * station name, the timeline of coming trains and the auto-accept toggle, which can only be
 * changed while routing.
 */
using System;
using System.Collections.Generic;
using Game;
using Game.Hud;
using Game.Hud.StationInfo;
using Game.Railroad;
using Game.Schedule;
using Game.Time;
using NUnit.Framework;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace UnitTests
{
    public static class StationInfoTest
    {
        /// <summary>
        /// Each call makes a new game object, so components built by separate calls never share
        /// one.
        /// </summary>
        internal static T Add<T>() where T : Component => new GameObject().AddComponent<T>();

        internal static TextMeshProUGUI Text() => Add<TextMeshProUGUI>();

        internal static GameController NewGame(GameController.GameMode mode)
        {
            var game = Add<GameController>();
            // Awake is sent by hand, as no scene starts the object.
            game.SendMessage("Awake");
            game.CurrentGameMode = mode;
            return game;
        }

        internal static Station NewStation(string name)
        {
            var station = ScriptableObject.CreateInstance<Station>();
            station.Name = name;
            return station;
        }

        /// <summary>
        /// The train arrives and leaves at the same minute after midnight, so minute 490 is 08:10.
        /// It has no track and no vehicles.
        /// </summary>
        internal static ScheduledTrain NewTrain(string number, Station station, int minute)
        {
            var time = TimeSpan.FromMinutes(minute);
            var visit = new StationVisit(time, time, station, null, true, RailroadDirection.East);
            return new ScheduledTrain(number, 100, new List<StationVisit> {visit}, null, false, null);
        }

        internal static DetailPanel Detail()
        {
            var panel = Add<DetailPanel>();
            var info = panel.StationInfo = Add<StationInfo>();
            info.gameObject.AddComponent<RectTransform>();
            info.StationName = Text();
            info.AutoAcceptToggle = Add<Toggle>();
            info.Timeline = Add<Timeline>();
            info.Timeline.Text = Text();
            panel.TrainText = Text();
            return panel;
        }

        [Test]
        public static void ShowsStationTimelineAndToggle()
        {
            // A fresh static train repository is set before any train is added.
            GameController.ScheduledTrainRepository = new ScheduledTrainRepository();
            var game = NewGame(GameController.GameMode.Simulation);
            var panel = Detail();
            var info = panel.StationInfo;
            var timeline = info.Timeline;
            var toggle = info.AutoAcceptToggle;
            timeline.TimeController = Add<TimeController>();
            timeline.TimeController.ResetTime();
            timeline.Timetable = Add<Timetable>();
            var station = NewStation("S");
            station.AutoAccept = true;
            var early = NewTrain("E", station, 490);
            timeline.Timetable.SetTrains(new[] {NewTrain("L", station, 510), early, NewTrain("F", station, 600)});

            panel.ShowStation(station);
            info.SendMessage("Update");
            timeline.SendMessage("Update");
            // In simulation mode the toggle shows the station's AutoAccept but cannot be changed.
            Assert.That(info.gameObject.activeSelf && toggle.isOn && !toggle.interactable);
            // The timeline lists E at 08:10 and L at 08:30 in time order, although L was given
            // first, and it leaves out F at 10:00.
            Assert.That($"{info.StationName.text}: {timeline.Text.text}", Is.EqualTo("Station S: E 08:10\nL 08:30"));
            // The earliest listed train is taken as the most important one.
            Assert.That(info.MostImportantDisplayedTrain, Is.SameAs(early));
            // Switching to routing makes the toggle editable on the next Update, and the change
            // handler then copies its off state to the station.
            game.CurrentGameMode = GameController.GameMode.Routing;
            info.SendMessage("Update");
            toggle.isOn = false;
            info.AutoAcceptContractsChanged();
            Assert.That(toggle.interactable && !station.AutoAccept);

            panel.Hide();
            // Hide deactivates the info and clears its station.
            Assert.That(!info.gameObject.activeSelf && info.Station == null);
        }
    }
}
