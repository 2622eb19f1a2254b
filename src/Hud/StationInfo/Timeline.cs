/*
 * Each Update rebuilds the displayed list from the timetable for a one-hour window starting at the
 * controller's current time. It then writes one line per train with its arrival at this station.
 * With no station set, the list and the text are empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Schedule;
using Game.Time;
using TMPro;
using UnityEngine;

namespace Game.Hud.StationInfo
{
    /// <summary>
    /// Lists the station's trains from the current time on, earliest first.
    /// </summary>
    public class Timeline : MonoBehaviour
    {
        /// <summary>
        /// A query at 08:00 asks the timetable for trains from 08:00 to 09:00.
        /// </summary>
        private static readonly TimeSpan Window = TimeSpan.FromHours(1);

        public Timetable Timetable;
        public TimeController TimeController;
        public TextMeshProUGUI Text;

        /// <summary>
        /// Set each frame by the station info panel.
        /// </summary>
        [NonSerialized] public Game.Railroad.Station Station;

        private List<ScheduledTrain> displayedTrains = new List<ScheduledTrain>();

        /// <summary>
        /// The first train in the list, or null when nothing is displayed.
        /// </summary>
        public ScheduledTrain MostImportantDisplayedTrain => displayedTrains.FirstOrDefault();

        private void Update()
        {
            var now = TimeController.CurrentTime;
            displayedTrains = Station == null ? new List<ScheduledTrain>() : Timetable.ByStation(Station, now, now + Window);
            Text.text = string.Join("\n", displayedTrains.Select(train =>
                $"{train.ReportingNumber} {train.Visits.First(visit => visit.Station == Station).Arrival:hh\\:mm}"));
        }
    }
}
