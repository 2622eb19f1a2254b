/*
 * Keeps three lists of train rows in sync with the TrainController: trains held at a semaphore,
 * scheduled trains waiting to enter, and trains at the station of their first visit. Each frame,
 * Update runs those queries through CheckOrCreate, which reuses rows keyed by reporting number,
 * and then destroys rows whose train has left a list. Rows report clicks through OnClick, and
 * SecondClickDetector marks each as a first or second click. A first click opens the detail panel,
 * and a second also moves the camera.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Schedule;
using TMPro;
using UnityEngine;
using Game.Railroad;

namespace Game.Hud.Menu
{
    public class TrainsPanel : MonoBehaviour
    {
        public TrainController TrainController;
        public CameraController CameraController;
        public DetailPanel DetailPanel;

        /// <summary>
        /// Prefab cloned for each new row.
        /// </summary>
        public TrainsPanelItem TrainsPanelItem;

        /// <summary>
        /// Each ZeroText is shown only while its list is empty, and each Content object parents
        /// that list's rows.
        /// </summary>
        public TextMeshProUGUI AtSemaphoreZeroText;
        public GameObject AtSemaphoreContent;
        public TextMeshProUGUI WaitingToEnterZeroText;
        public GameObject WaitingToEnterContent;
        public TextMeshProUGUI JustArrivedZeroText;
        public GameObject JustArrivedContent;

        readonly SecondClickDetector secondClickDetector;

        /// <summary>
        /// Rows for each list, keyed by reporting number, so a train that is in two lists gets a
        /// row in each.
        /// </summary>
        readonly Dictionary<string, TrainsPanelItem> atSemaphoreTrains = new Dictionary<string, TrainsPanelItem>();
        readonly Dictionary<string, TrainsPanelItem> waitingToEnterTrains = new Dictionary<string, TrainsPanelItem>();
        readonly Dictionary<string, TrainsPanelItem> justArrivedTrains = new Dictionary<string, TrainsPanelItem>();


        /// <summary>
        /// Starts as every shown key with its list; keys still here after the three passes belong
        /// to trains no longer in that list and get destroyed.
        /// </summary>
        readonly List<(Dictionary<string, TrainsPanelItem> ShownTrains, string ReportingNumber)> nonUpdatedTrains = new List<(Dictionary<string, TrainsPanelItem>, string)>();

        public TrainsPanel()
        {
            secondClickDetector = new SecondClickDetector(this);
        }

        private void Update()
        {
            // Every shown row starts as a candidate for removal, and each train still in its list
            // takes its own pair out below. The pair holds the dictionary itself, so the same
            // number in two lists stays two separate entries.
            nonUpdatedTrains.Clear();
            nonUpdatedTrains.AddRange(atSemaphoreTrains.Keys.Select(key => (atSemaphoreTrains, key)));
            nonUpdatedTrains.AddRange(justArrivedTrains.Keys.Select(key => (justArrivedTrains, key)));
            nonUpdatedTrains.AddRange(waitingToEnterTrains.Keys.Select(key => (waitingToEnterTrains, key)));
            TrainsAtSemaphore.ForEach((train) =>
            {
                CheckOrCreate(train, atSemaphoreTrains, AtSemaphoreContent);
                nonUpdatedTrains.Remove((atSemaphoreTrains, train.Schedule.ReportingNumber));
            });
            WaitingToEnter.ForEach(train =>
            {
                CheckOrCreate(train, waitingToEnterTrains, WaitingToEnterContent);
                nonUpdatedTrains.Remove((waitingToEnterTrains, train.ReportingNumber));
            });
            JustArrivedTrains.ForEach(train =>
            {
                CheckOrCreate(train, justArrivedTrains, JustArrivedContent);
                nonUpdatedTrains.Remove((justArrivedTrains, train.Schedule.ReportingNumber));
            });

            AtSemaphoreZeroText.gameObject.SetActive(!TrainsAtSemaphore.Any());
            WaitingToEnterZeroText.gameObject.SetActive(!WaitingToEnter.Any());
            JustArrivedZeroText.gameObject.SetActive(!JustArrivedTrains.Any());

            // Removal goes through this list rather than the dictionaries, which cannot be changed
            // while they are being enumerated. Example: row 123 was at the semaphore last frame,
            // but the train has moved on. Its pair is left here, so its object is destroyed and
            // its key dropped. If the train comes back, CheckOrCreate builds a fresh row.
            nonUpdatedTrains.ForEach(shown =>
            {
                shown.ShownTrains[shown.ReportingNumber].Clear();
                shown.ShownTrains.Remove(shown.ReportingNumber);
            });
        }

        /// <summary>
        /// A new item gets its train at once.
        /// </summary>
        private void CheckOrCreate(Train.Train train, Dictionary<string, TrainsPanelItem> shownTrains, GameObject contentPanel)
        {
            // An existing row is refreshed in place, so it keeps its position under the content
            // panel.
            if (shownTrains.ContainsKey(train.Schedule.ReportingNumber))
            {
                shownTrains[train.Schedule.ReportingNumber].SetTrain(train);
            }
            else
            {
                var obj = Instantiate(TrainsPanelItem);
                obj.Init(this);
                obj.SetTrain(train);
                // Passing false makes the row follow the content panel's layout instead of keeping
                // its world position.
                obj.transform.SetParent(contentPanel.transform, false);
                shownTrains.Add(train.Schedule.ReportingNumber, obj);
            }
        }

        /// <summary>
        /// Same as above for trains not yet on the map.
        /// </summary>
        private void CheckOrCreate(ScheduledTrain train, Dictionary<string, TrainsPanelItem> shownTrains, GameObject contentPanel)
        {
            if (shownTrains.ContainsKey(train.ReportingNumber))
            {
                shownTrains[train.ReportingNumber].SetScheduledTrain(train);
            }
            else
            {
                var obj = Instantiate(TrainsPanelItem);
                obj.Init(this);
                obj.SetScheduledTrain(train);
                obj.transform.SetParent(contentPanel.transform, false);
                shownTrains.Add(train.ReportingNumber, obj);
            }
        }

        /// <summary>
        /// Only trains stopped for a semaphore that still have a next station and are not AdHoc.
        /// </summary>
        IEnumerable<Train.Train> TrainsAtSemaphore => TrainController.Trains.Where(train => train.StopReasons.Contains(Train.StopReason.Semaphore) && train.NextStation() != null && !train.AdHoc);

        /// <summary>
        /// One train per first station. GroupBy keeps source order, so each group shows the first
        /// train listed for that station.
        /// </summary>
        IEnumerable<ScheduledTrain> WaitingToEnter => TrainController.WaitingToEnter.GroupBy(train => train.FirstStation).Select(Enumerable.First);

        /// <summary>
        /// Trains with no visits are skipped before First is called.
        /// </summary>
        IEnumerable<Train.Train> JustArrivedTrains =>
            TrainController.Trains
                .Where(train => (train.Schedule.Visits.Any())
                                && train.Head is Track track
                                && track.Station == train.Schedule.Visits.First().Station);

        public void OnClick(Train.Train train)
        {
            secondClickDetector.ButtonClicked(train);
        }

        public void OnClick(ScheduledTrain scheduledTrain)
        {
            secondClickDetector.ButtonClicked(scheduledTrain);
        }

        /// <summary>
        /// Ordinal 1 only shows the train in the detail panel. Ordinal 2 also focuses the camera on
        /// every node the train occupies.
        /// </summary>
        private void TrainClicked(Train.Train train, int clickOrdinal)
        {
            DetailPanel.ShowTrain(train);
            if (clickOrdinal > 1)
            {
                CameraController.FocusCameraToObjects(train.OccupiedNodes);
            }
        }

        private void TrainClicked(ScheduledTrain train, int clickOrdinal)
        {
            DetailPanel.ShowStation(train.FirstStation);
            if (clickOrdinal > 1)
            {
                CameraController.FocusCameraToObjects(train.FirstStation.Tracks.Values.OfType<Node>().ToList());
            }
        }

        /// <summary>
        /// Tells a first click on an entry apart from a repeated click on the same entry.
        /// </summary>
        class SecondClickDetector
        {
            readonly TrainsPanel trainsPanel;

            const float DOUBLE_CLICK_INTERVAL = 0.5f;

            object lastClicked;
            float lastClick;

            public SecondClickDetector(TrainsPanel trainsPanel)
            {
                this.trainsPanel = trainsPanel;
            }

            /// <summary>
            /// Compares by reference. Clicking A gives ordinal 1, and clicking A again gives 2 and
            /// forgets A, so a third click is 1 again. Clicking B in between restarts at 1 for B.
            /// Whichever cast succeeds picks the handler.
            /// </summary>
            public void ButtonClicked(object clicked)
            {
                var train = clicked as Train.Train;
                var scheduledTrain = clicked as ScheduledTrain;

                if (lastClicked == null || lastClicked != clicked)
                {
                    if (train != null)
                    {
                        trainsPanel.TrainClicked(train, 1);
                    }
                    if (scheduledTrain != null)
                    {
                        trainsPanel.TrainClicked(scheduledTrain, 1);
                    }
                    lastClicked = clicked;
                    return;
                }

                if (train != null)
                {
                    trainsPanel.TrainClicked(train, 2);
                }
                if (scheduledTrain != null)
                {
                    trainsPanel.TrainClicked(scheduledTrain, 2);
                }
                lastClicked = null;
            }
        }
    }    
}
