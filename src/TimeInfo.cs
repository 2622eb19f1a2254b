/*
 * Shows the game clock as text and marks which of three speed buttons is active by swapping their
 * sprites.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class TimeInfo : MonoBehaviour
    {
        public Image timeNormal;
        public Image timeFast;
        public Image timeFaster;
        public TextMeshProUGUI timeText;

        private TimeSpan startOfTime;
        private Sprite activeSprite;
        private Sprite buttonSprite;

        private void Awake()
        {
            activeSprite = Resources.Load<Sprite>("Sprites/button-active");
            buttonSprite = Resources.Load<Sprite>("Sprites/button");
            // Highlights the normal-speed button at start, but only when the button images are
            // assigned.
            if (timeNormal != null)
                TimeNormal();
        }

        /// <summary>
        /// A time under one day becomes a time on the first day of DateTime, so HH shows 00 to 23.
        /// </summary>
        public void SetTime(TimeSpan currentTimeOfDay)
        {
            // Records the first nonzero time it is given; while it stays zero, the next call sets
            // it again.
            if (startOfTime.CompareTo(TimeSpan.Zero) == 0)
                startOfTime = currentTimeOfDay;
            // Ticks turned into a DateTime so the time can be formatted.
            timeText.text = $"{new DateTime(currentTimeOfDay.Ticks):HH:mm:ss}";
        }

        public void TimeNormal()
        {
            timeNormal.sprite = activeSprite;
            timeFast.sprite = buttonSprite;
            timeFaster.sprite = buttonSprite;
        }

        public void TimeFast()
        {
            timeNormal.sprite = buttonSprite;
            timeFast.sprite = activeSprite;
            timeFaster.sprite = buttonSprite;
        }

        public void TimeFaster()
        {
            timeNormal.sprite = buttonSprite;
            timeFast.sprite = buttonSprite;
            timeFaster.sprite = activeSprite;
        }
    }
}
