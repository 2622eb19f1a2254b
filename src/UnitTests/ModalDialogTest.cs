/*
 * Checks that an open modal dialog stops game time and hides the detail panel's train text. It
 * also checks that the continue and skip buttons open the chained dialog, and that on the last
 * dialog they close it and let time run again.
 */
using Game;
using Game.Hud;
using Game.Time;
using NUnit.Framework;
using UnityEngine.UI;
using static UnitTests.StationInfoTest;

namespace UnitTests
{
    public static class ModalDialogTest
    {
        /// <summary>
        /// Resets the delta time that the test sets to 1, so later tests start from zero.
        /// </summary>
        [TearDown]
        public static void TearDown() => UnityEngine.Time.deltaTime = 0;

        [Test]
        public static void ShowPausesAndButtonsResumeOrOpenTheNext()
        {
            var dialog = Add<ModalDialog>();
            var game = dialog.GameController = NewGame(GameController.GameMode.Simulation);
            game.DetailPanel = Detail();
            var clock = dialog.TimeController = Add<TimeController>();
            clock.GameController = game;
            dialog.TitleText = Text();
            dialog.ContentText = dialog.SkipButtonText = dialog.ContinueButtonText = Text();
            dialog.SkipButton = Add<Button>();
            dialog.SendMessage("Awake");
            UnityEngine.Time.deltaTime = 1;
            var ran = "";

            // The continue callback opens a second dialog, and only the second dialog's callback
            // appends to ran.
            dialog.ShowModalDialog("1", "a", () => dialog.ShowModalDialog("2", "b", () => ran += "next"));
            Assert.That(dialog.IsEnabled() && !game.DetailPanel.TrainText.gameObject.activeSelf);
            Assert.That(clock.TimeDelta, Is.Zero);
            dialog.ContinueClicked();
            Assert.That(dialog.TitleText.text, Is.EqualTo("2"));
            Assert.That(clock.TimeDelta, Is.Zero);
            dialog.ContinueClicked();
            Assert.That(!dialog.IsEnabled() && clock.TimeDelta == 1);

            // The skip callback passed here runs on SkipClicked and opens dialog 4. Dialog 4's own
            // skip callback appends "skip".
            dialog.ShowModalDialog("3", "c", "Go", null, "Skip",
                () => dialog.ShowModalDialog("4", "d", "Go", null, "Skip", () => ran += "skip", false), false);
            Assert.That(dialog.SkipButton.gameObject.activeSelf);
            dialog.SkipClicked();
            // After the first skip the chained dialog is open, so time stays stopped.
            Assert.That(dialog.IsEnabled() && clock.TimeDelta == 0);
            dialog.SkipClicked();
            // Each chain's last callback ran exactly once, in order.
            Assert.That(ran, Is.EqualTo("nextskip"));
            Assert.That(!dialog.IsEnabled() && clock.TimeDelta == 1);
        }
    }
}
