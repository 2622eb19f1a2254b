/*
 * Tests the score messages. Messages go to a resume log and to a display queue, the panel shows
 * them one at a time and fades them by real time, and the shown train opens in the detail panel.
 */
using Game.Hud;
using NUnit.Framework;
using UnityEngine;
using static UnitTests.StationInfoTest;

namespace UnitTests
{
    public static class ScoreInfoTest
    {
        [TearDown]
        public static void TearDown() => Time.realtimeSinceStartup = 0;

        [Test]
        public static void ShowsMessagesInTurnFadingAndOpensTrain()
        {
            var score = Add<ScoreInfo>();
            var panel = score.ScoreMessagePanel = Add<ScoreMessagePanel>();
            var group = panel.gameObject.AddComponent<CanvasGroup>();
            panel.gameObject.AddComponent<RectTransform>();
            panel.ScoreMessage = Text();
            panel.DetailPanel = Detail();
            // DisplayAndAddMessage both logs and shows, AddMessage only logs, and DisplayMessage
            // only shows, so the resume holds just the first two texts.
            score.DisplayAndAddMessage(new Game.Train.Train(NewTrain("R1", NewStation("S"), 0)), "late");
            score.AddMessage(null, "logged");
            score.DisplayMessage(null, "shown");

            void Frame(float realTime)
            {
                Time.realtimeSinceStartup = realTime;
                panel.SendMessage("Update");
            }

            Assert.That(score.Resume, Is.EqualTo("late\nlogged"));
            Frame(1);
            Assert.That(panel.ScoreMessage.text, Is.EqualTo("late"));
            Frame(3.5f);
            // At 3.5 s of real time the panel is half faded.
            Assert.That(group.alpha, Is.EqualTo(0.5f));
            panel.OpenTrainDetail();
            // The detail panel shows the train of the message on screen, by its reporting number
            // and first station.
            Assert.That(panel.DetailPanel.TrainText.text, Is.EqualTo("R1 to S"));
            Frame(6.1f);
            Frame(6.1f);
            Assert.That(panel.ScoreMessage.text, Is.EqualTo("shown"));
            Frame(11.2f);
            Frame(11.2f);
            Assert.That(group.alpha == 0 && !group.blocksRaycasts);
        }
    }
}
