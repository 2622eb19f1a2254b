/*
 * Tests research. A panel item starts the first station-count step and shows its progress text,
 * slider and button state each frame. The menu button blinks while no research runs. Completion
 * raises an event and raises the researched value. Research also carries on after a save and load.
 */
using System.Linq;
using Game;
using Game.Hud.Menu;
using NUnit.Framework;
using UIElements;
using UnityEngine;
using UnityEngine.UI;
using static Game.ResearchController.Research;
using static UnitTests.StationInfoTest;

namespace UnitTests
{
    public static class ResearchControllerTest
    {
        /// <summary>
        /// Builds a controller with a button image and a default palette, then sends Awake by
        /// message, since no scene starts it.
        /// </summary>
        private static ResearchController Controller()
        {
            var controller = Add<ResearchController>();
            controller.ButtonImage = Add<Image>();
            controller.Colors = ScriptableObject.CreateInstance<Colors>();
            controller.SendMessage("Awake");
            return controller;
        }

        /// <summary>
        /// Puts back the real-time clock that the test sets.
        /// </summary>
        [TearDown]
        public static void TearDown() => Time.realtimeSinceStartup = 0;

        [Test]
        public static void PanelStartsResearchButtonBlinksWhileNone()
        {
            var controller = Controller();
            var colors = controller.Colors;
            var steps = controller.ResearchProgress[StationCount].ToList();
            var item = Add<ResearchPanelItem>();
            item.Title = item.Description = Text();
            item.ProgressText = Text();
            item.ResearchButtonText = Text();
            item.Slider = Add<Slider>();
            item.ResearchButton = Add<Button>();
            item.ResearchController = controller;
            item.SetResearchItem(steps[0]);
            object[] completed = null;
            EventManager.StartListening("ResearchComplete", args => completed = args);
            // 0.6 s lies in the second half-second, so a button that blinks by half seconds shows
            // its blink colour after the first frame.
            Time.realtimeSinceStartup = 0.6f;

            string Frame()
            {
                // Each frame updates the controller, the image and the item in that order, then
                // joins the item's visible state into one string.
                controller.SendMessage("Update");
                controller.ButtonImage.SendMessage("Update");
                item.SendMessage("Update");
                return $"{item.ProgressText.text} {item.Slider.value}/{item.Slider.maxValue} {item.ResearchButtonText.text} {item.ResearchButton.enabled}";
            }

            // Before starting the step shows 0 of 4 points and the button can be pressed, and the
            // menu button blinks because nothing is being researched.
            Assert.That(Frame(), Is.EqualTo("0 / 4 0/4 Research True"));
            Assert.That(controller.ButtonImage.color, Is.EqualTo(colors.ButtonBlink));
            Assert.That(controller.IsAvailable(steps[1]), Is.False);
            item.ReseachButtonClicked();
            // One Advance adds one point to the running step, giving 1 of 4, and the menu button
            // stops blinking while research runs.
            controller.Advance();
            Assert.That(Frame(), Is.EqualTo("1 / 4 1/4 In progress False"));
            Assert.That(controller.ButtonImage.color, Is.EqualTo(colors.ButtonDefault));
            Assert.That(controller.ResearchedValue(StationCount), Is.EqualTo(4));
            controller.CompleteResearch(StationCount);
            Assert.That(Frame(), Is.EqualTo("4 / 4 4/4 Done False"));
            Assert.That(controller.ButtonImage.color, Is.EqualTo(colors.ButtonBlink));
            Assert.That(completed, Is.EqualTo(new object[] {StationCount}));
            // The station count value goes from 4 before completion to 7 after it, and the next
            // step becomes available.
            Assert.That(controller.ResearchedValue(StationCount), Is.EqualTo(7));
            Assert.That(controller.IsAvailable(steps[1]));
        }

        [Test]
        public static void LoadedResearchGoesOnFromItsProgress()
        {
            var saved = Controller();
            saved.StartResearch(TrackSpeed);
            saved.Advance();
            saved.Advance();
            var loaded = Controller();
            // A fresh controller starts with zero points, so the load below must carry over the
            // two saved advances.
            Assert.That(loaded.ResearchProgress[TrackSpeed].First().Points, Is.Zero);

            new ResearchController.SavedResearchController(saved).Load(loaded);
            loaded.Advance();
            loaded.Advance();
            // After two advances before saving and two after loading, the track speed value is 70.
            Assert.That(loaded.ResearchedValue(TrackSpeed), Is.EqualTo(70));
        }
    }
}
