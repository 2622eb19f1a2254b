/*
 * Runs the trains panel for single updates over hand-made controllers and checks that trains land
 * in the at-semaphore, waiting-to-enter and just-arrived lists, and that clicking a row twice
 * first shows details and then moves the camera. Add, Text, Detail, NewStation and NewTrain come
 * from StationInfoTest through the static using. Fields are filled before the first Update, and
 * the second Update reruns the sorting after the train's state changes.
 */
using Game;
using Game.Hud.Menu;
using Game.Railroad;
using Game.Train;
using NUnit.Framework;
using UnityEngine;
using static UnitTests.StationInfoTest;

namespace UnitTests
{
    public static class TrainsPanelTest
    {
        /// <summary>
        /// Fails unless the list holds exactly one row, then compares its reporting number,
        /// destination and speed, joined by spaces, with texts and returns that row for clicking.
        /// </summary>
        private static TrainsPanelItem Row(GameObject content, string texts)
        {
            Assert.That(content.transform.childCount, Is.EqualTo(1));
            var row = content.transform.GetChild(0).GetComponent<TrainsPanelItem>();
            Assert.That($"{row.ReportingNumber.text} {row.Destination.text} {row.Speed.text}", Is.EqualTo(texts));
            return row;
        }

        [Test]
        public static void ListsTrainsAndFocusesOnSecondClick()
        {
            var panel = Add<TrainsPanel>();
            var trains = panel.TrainController = Add<TrainController>();
            var camera = (panel.CameraController = Add<CameraController>()).transform;
            panel.DetailPanel = Detail();
            var prefab = panel.TrainsPanelItem = Add<TrainsPanelItem>();
            // The three texts become children of the item template, so they belong to its game
            // object.
            foreach (var text in new[] {prefab.ReportingNumber = Text(), prefab.Destination = Text(), prefab.Speed = Text()})
            {
                text.transform.SetParent(prefab.transform, false);
            }
            panel.AtSemaphoreZeroText = Text();
            panel.WaitingToEnterZeroText = Text();
            panel.JustArrivedZeroText = Text();
            panel.AtSemaphoreContent = new GameObject();
            panel.WaitingToEnterContent = new GameObject();
            panel.JustArrivedContent = new GameObject();
            var station = NewStation("S");
            // The platform runs from (10,0) to (12,2); its middle, (11,1), is where the camera
            // goes for the waiting train.
            var platform = station.Tracks[1] = TrackTest.MakeTrack(10, 0, 12, 2);
            platform.SetStation(station, 1);
            // A CurrentSpeed of 20 shows as 72 kmph, that is 20 × 3.6.
            var atSemaphore = new Train(NewTrain("A", station, 0)) {CurrentSpeed = 20};
            atSemaphore.StopReasons.Add(StopReason.Semaphore);
            atSemaphore.OccupiedNodes.Add(TrackTest.MakeTrack(0, 0, 2, 2));
            var arrived = new Train(NewTrain("J", station, 0)) {Head = platform};
            trains.Trains.AddRange(new[] {atSemaphore, arrived});
            // Only W gets a row in the waiting list, as Row demands exactly one; V differs from it
            // only in NewTrain's last argument.
            trains.WaitingToEnter.AddRange(new[] {NewTrain("W", station, 0), NewTrain("V", station, 5)});

            // SendMessage runs the panel's Update once by name, as no frame loop runs in a test.
            panel.SendMessage("Update");
            Row(panel.JustArrivedContent, "J to S 0 kmph");
            var row = Row(panel.AtSemaphoreContent, "A to S 72 kmph");
            // The first click fills the detail panel and leaves the camera at zero; a second click
            // on the same row moves it to (1,1,0), the middle of the track from (0,0) to (2,2).
            row.OnClick();
            Assert.That(panel.DetailPanel.TrainText.text, Is.EqualTo("A to S"));
            Assert.That(camera.position, Is.EqualTo(Vector3.zero));
            row.OnClick();
            Assert.That(camera.position, Is.EqualTo(new Vector3(1, 1, 0)));
            row = Row(panel.WaitingToEnterContent, "W to S 0 kmph");
            // For a waiting train the first click shows its station rather than the train.
            row.OnClick();
            Assert.That(panel.DetailPanel.StationInfo.Station, Is.SameAs(station));
            row.OnClick();
            Assert.That(camera.position, Is.EqualTo(new Vector3(11, 1, 0)));

            // With no stop reason and its head on the platform, A moves to the just-arrived list
            // on the next update, leaving the at-semaphore list empty while the waiting list still
            // holds W.
            atSemaphore.StopReasons.Clear();
            atSemaphore.Head = platform;
            panel.SendMessage("Update");
            Assert.That(panel.AtSemaphoreContent.transform.childCount, Is.Zero);
            Assert.That(panel.JustArrivedContent.transform.childCount, Is.EqualTo(2));
            Assert.That(panel.AtSemaphoreZeroText.gameObject.activeSelf && !panel.WaitingToEnterZeroText.gameObject.activeSelf);
        }
    }
}
