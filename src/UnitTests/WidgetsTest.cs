/*
 * Tests three HUD widgets one at a time, each built with Add and Text from StationInfoTest and
 * driven by calling its handler directly with an empty PointerEventData, with no event system
 * involved.
 */
using Game;
using Game.Hud;
using Game.Hud.Menu;
using NUnit.Framework;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static UnitTests.StationInfoTest;

namespace UnitTests
{
    public static class WidgetsTest
    {
        [Test]
        public static void SliderClickFlipsValue()
        {
            var change = Add<SliderClickChange>();
            change.Slider = Add<Slider>();
            change.Slider.value = 0.25f;

            // A press turns 0.25 into 0.75 on the slider's default range of 0 to 1.
            change.OnPointerDown(new PointerEventData());
            Assert.That(change.Slider.value, Is.EqualTo(0.75f));
        }

        [Test]
        public static void TextChangesOnHoverOnlyWhileNotInteractable()
        {
            var change = Add<TextChangeButton>();
            change.Button = Add<Button>();
            change.Text = Text();
            change.Text.text = "Buy";
            var pointer = new PointerEventData();

            // Hovering an interactable button keeps "Buy"; hovering a disabled one shows "Change
            // it", and leaving restores "Buy" even if the button was enabled in between.
            change.OnPointerEnter(pointer);
            Assert.That(change.Text.text, Is.EqualTo("Buy"));
            change.OnPointerExit(pointer);
            change.Button.interactable = false;
            change.OnPointerEnter(pointer);
            Assert.That(change.Text.text, Is.EqualTo("Change it"));
            change.Button.interactable = true;
            change.OnPointerExit(pointer);
            Assert.That(change.Text.text, Is.EqualTo("Buy"));
            // Entering while interactable changes nothing, so disabling the button before leaving
            // still ends on "Buy".
            change.OnPointerEnter(pointer);
            change.Button.interactable = false;
            change.OnPointerExit(pointer);
            Assert.That(change.Text.text, Is.EqualTo("Buy"));
        }

        [Test]
        public static void TimetableInfoShowsTrainsLeft()
        {
            var info = Add<TimetableInfo>();
            info.Text = Text();

            // The count follows the fixed "Trains to dispatch:" label.
            info.SetRemainingTrains(3);
            Assert.That(info.Text.text, Is.EqualTo("Trains to dispatch: 3"));
        }
    }
}
