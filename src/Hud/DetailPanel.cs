/*
 * Shows either a station, through the StationInfo panel, or a train's line of text. Both Show
 * methods call Hide first, so showing one clears the other.
 */
using TMPro;
using UnityEngine;

namespace Game.Hud
{
    /// <summary>
    /// Shows the details of one station or one train at a time.
    /// </summary>
    public class DetailPanel : MonoBehaviour
    {
        public StationInfo.StationInfo StationInfo;
        public TextMeshProUGUI TrainText;

        public void ShowStation(Railroad.Station station)
        {
            Hide();
            StationInfo.Station = station;
            StationInfo.gameObject.SetActive(true);
        }

        public void ShowTrain(Train.Train train)
        {
            Hide();
            var nextStation = train.NextStation();
            // For example "R 101 to Castle", or just "R 101" when the train has no next station.
            TrainText.text = nextStation == null
                ? train.Schedule.ReportingNumber
                : $"{train.Schedule.ReportingNumber} to {nextStation.Station.Name}";
            TrainText.gameObject.SetActive(true);
        }

        public void Hide()
        {
            StationInfo.Reset();
            TrainText.gameObject.SetActive(false);
        }
    }
}
