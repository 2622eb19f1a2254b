/*
 * Advances the in-game clock each frame by the real frame time scaled by a speed multiplier, and
 * pushes the time to a TimeInfo display. The clock stands still while paused or when the game is
 * not in Simulation mode. Speed changes are ignored while paused. Only the current time is saved
 * and loaded; pause state and speed are not.
 */
using System;
using UnityEngine;
using static Game.GameController;

namespace Game.Time
{
    public class TimeController : MonoBehaviour
    {
        public GameController GameController;
        public TimeInfo TimeInfo;

        private const int TimeNormalMultiplier = 1;
        private const int TimeFastMultiplier = 5;
        private const int TimeFasterMultiplier = 25;

        public TimeSpan CurrentTime { get; private set; }
        private bool paused;
        private int timeMultiplier = TimeNormalMultiplier;

        private int TimeMultiplier => paused || GameController.CurrentGameMode != GameMode.Simulation ? 0 : timeMultiplier;

        public float TimeDelta => TimeMultiplier * UnityEngine.Time.deltaTime;

        private void Update()
        {
            // Example: at the fast speed with a 0.02 s frame, TimeDelta is 0.1 s, which adds
            // 1,000,000 ticks; the cast to long drops any fraction of a tick.
            CurrentTime = CurrentTime.Add(TimeSpan.FromTicks((long) (TimeDelta * TimeSpan.TicksPerSecond)));
            // Drops whole days and fractions of a second for display; CurrentTime itself keeps
            // growing past 24 hours.
            TimeSpan totalTime = new TimeSpan(CurrentTime.Hours, CurrentTime.Minutes, CurrentTime.Seconds);
            TimeInfo.SetTime(totalTime);
        }

        public void ResetTime()
        {
            CurrentTime = new TimeSpan(7, 59, 59);
        }

        public void TimeNormal()
        {
            if (paused)
            {
                return;
            }
            timeMultiplier = TimeNormalMultiplier;
            TimeInfo.TimeNormal();
        }

        public void TimeFast()
        {
            if (paused)
            {
                return;
            }
            timeMultiplier = TimeFastMultiplier;
            TimeInfo.TimeFast();
        }

        public void TimeFaster()
        {
            if (paused)
            {
                return;
            }
            timeMultiplier = TimeFasterMultiplier;
            TimeInfo.TimeFaster();
        }

        public void PauseTime()
        {
            paused = true;
        }

        public void ResumeTime()
        {
            paused = false;
        }

        /// <summary>
        /// Steps normal, fast, faster, then back to normal.
        /// </summary>
        public void CycleTimeSpeed()
        {
            if (paused)
            {
                return;
            }

            if (timeMultiplier == TimeNormalMultiplier)
            {
                TimeFast();
            }
            else if (timeMultiplier == TimeFastMultiplier)
            {
                TimeFaster();
            }
            else
            {
                TimeNormal();
            }
        }

        /// <summary>
        /// Always moves to the following minute, even when the sum already falls on a minute:
        /// 8:05:00 gives 8:06:00, and 8:59:30 gives 9:00:00 because the TimeSpan constructor
        /// carries the 60 minutes over. Days in the sum are dropped.
        /// </summary>
        public static TimeSpan CeilToNextMinute(TimeSpan baze, TimeSpan offset)
        {
            var total = baze + offset;
            return new TimeSpan(total.Hours, total.Minutes + 1, 0);
        }

        [Serializable]
        public class SavedTimeController
        {
            private readonly TimeSpan currentTimeOfDay;

            public SavedTimeController(TimeController timeController)
            {
                currentTimeOfDay = timeController.CurrentTime;
            }

            public void Load(TimeController timeController)
            {
                timeController.CurrentTime = currentTimeOfDay;
            }
        }
    }
}
