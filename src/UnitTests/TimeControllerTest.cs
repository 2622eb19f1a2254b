/*
 * Tests the game clock. It runs only in simulation mode and only when not paused, and it advances
 * by frame time times the chosen speed. It cycles through three speeds, each marked by its own
 * icon, and keeps its time through a save and load.
 */
using System;
using Game;
using Game.Time;
using NUnit.Framework;
using UnityEngine.UI;
using static UnitTests.StationInfoTest;

namespace UnitTests
{
    public static class TimeControllerTest
    {
        [TearDown]
        public static void TearDown() => UnityEngine.Time.deltaTime = 0;

        [Test]
        public static void TicksInSimulationAtChosenSpeed()
        {
            var clock = Add<TimeController>();
            var game = clock.GameController = NewGame(GameController.GameMode.Routing);
            var info = clock.TimeInfo = Add<TimeInfo>();
            info.timeNormal = Add<Image>();
            info.timeFast = Add<Image>();
            info.timeFaster = Add<Image>();
            info.timeText = Text();
            info.SendMessage("Awake");
            clock.ResetTime();
            // Every frame now lasts one second, so each tick advances by the speed factor.
            UnityEngine.Time.deltaTime = 1;

            string Tick()
            {
                clock.SendMessage("Update");
                return $"{info.timeText.text} {info.timeNormal.sprite.name} {info.timeFast.sprite.name} {info.timeFaster.sprite.name}";
            }

            // Routing mode keeps the clock still at its reset time, and the first icon marks
            // normal speed.
            Assert.That(Tick(), Is.EqualTo("07:59:59 button-active button button"));
            game.CurrentGameMode = GameController.GameMode.Simulation;
            clock.PauseTime();
            // TimeFast has no effect while paused: after resuming, the tick adds one second at
            // normal speed.
            clock.TimeFast();
            Assert.That(Tick(), Is.EqualTo("07:59:59 button-active button button"));
            clock.ResumeTime();
            Assert.That(Tick(), Is.EqualTo("08:00:00 button-active button button"));
            clock.CycleTimeSpeed();
            // Traced from the ticks, normal adds 1 s, fast adds 5 s and faster adds 25 s, and a
            // third cycle returns to normal.
            Assert.That(Tick(), Is.EqualTo("08:00:05 button button-active button"));
            clock.CycleTimeSpeed();
            Assert.That(Tick(), Is.EqualTo("08:00:30 button button button-active"));
            clock.CycleTimeSpeed();
            Assert.That(Tick(), Is.EqualTo("08:00:31 button-active button button"));
            // The save is taken before the reset, so loading restores 08:00:31.
            var saved = new TimeController.SavedTimeController(clock);
            clock.ResetTime();
            saved.Load(clock);
            Assert.That(clock.CurrentTime, Is.EqualTo(new TimeSpan(8, 0, 31)));
        }

        [Test]
        public static void CeilToNextMinuteRoundsUp()
        {
            // From 08:10:00 with 30 seconds the result is 08:11:00.
            var time = TimeController.CeilToNextMinute(new TimeSpan(8, 10, 0), TimeSpan.FromSeconds(30));
            Assert.That(time, Is.EqualTo(new TimeSpan(8, 11, 0)));
        }
    }
}
