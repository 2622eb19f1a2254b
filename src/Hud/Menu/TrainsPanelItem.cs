/*
 * One row of the trains panel, showing either a running Train or a ScheduledTrain that is not yet
 * on the map. Each setter stores its object, clears the other and rewrites all three labels.
 * OnClick forwards whichever object is held to the panel given in Init.
 */
using JetBrains.Annotations;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Game.Hud.Menu
{
    public class TrainsPanelItem : MonoBehaviour
    {
        public TextMeshProUGUI ReportingNumber;
        public TextMeshProUGUI Destination;
        public TextMeshProUGUI Speed;

        private TrainsPanel trainsPanel;

        private Train.Train train;
        private Schedule.ScheduledTrain scheduledTrain;

        public void Init(TrainsPanel trainsPanel)
        {
            this.trainsPanel = trainsPanel;
        }

        public void SetTrain(Train.Train train)
        {
            this.train = train;
            this.scheduledTrain = null;
            ReportingNumber.text = train.Schedule.ReportingNumber;
            // CurrentSpeed times 3.6, rounded to a whole number: 20 gives "72 kmph".
            Speed.text = $"{train.CurrentSpeed * 3.6:0} kmph";
            if (train.NextStation() != null)
            {
                Destination.text = $"to {train.NextStation().Station.Name}";
            }
            else
            {
                Destination.text = string.Empty;
            }
        }

        public void SetScheduledTrain(Schedule.ScheduledTrain scheduledTrain)
        {
            this.scheduledTrain = scheduledTrain;
            // Clearing train makes OnClick route to the scheduled train.
            this.train = null;
            ReportingNumber.text = scheduledTrain.ReportingNumber;
            Speed.text = "0 kmph";
            if (scheduledTrain.FirstStation != null)
            {
                Destination.text = $"to {scheduledTrain.FirstStation.Name}";
            }
            else
            {
                Destination.text = string.Empty;
            }
        }

        /// <summary>
        /// Destroys the whole row; the panel drops its dictionary key right after.
        /// </summary>
        public void Clear()
        {
            Object.Destroy(gameObject);
        }

        [UsedImplicitly]
        public void OnClick()
        {
            if (train != null)
            {
                trainsPanel.OnClick(train);
            }
            else
            {
                trainsPanel.OnClick(scheduledTrain);
            }
        }
    }
}
