/*
 * Shows the name and auto-accept toggle of the Station set on it, and passes that station to its
 * Timeline every frame. The toggle writes back to the station and can be changed only in Routing
 * mode. Reset clears the station and hides the panel.
 */
using System;
using JetBrains.Annotations;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Hud.StationInfo
{
    [RequireComponent(typeof(CanvasGroup))]
    public class StationInfo : MonoBehaviour
    {
        [NonSerialized] public Game.Railroad.Station Station;

        public TextMeshProUGUI StationName;
        public Toggle AutoAcceptToggle;

        public Timeline Timeline;

        private Game.Railroad.Station displayedStation;

        public void Update()
        {
            Timeline.Station = Station;

            if (Station == null)
            {
                return;
            }

            // The name and toggle are written only when a different station is set, not every
            // frame.
            if (Station != displayedStation)
            {
                StationName.text = "Station " + Station.Name;
                AutoAcceptToggle.isOn = Station.AutoAccept;
                displayedStation = Station;
            }
            
            var editable = GameController.Current.CurrentGameMode == GameController.GameMode.Routing;
            AutoAcceptToggle.interactable = editable;
        }

        public Game.Schedule.ScheduledTrain MostImportantDisplayedTrain { get { return Timeline.MostImportantDisplayedTrain; } }

        public void Reset()
        {
            Station = null;
            displayedStation = null;
            var rect = GetComponent<RectTransform>();
            // Only x returns to 0; y and z are kept.
            rect.localPosition = new Vector3(0, rect.localPosition.y, rect.localPosition.z);
            gameObject.SetActive(false);
        }

        [UsedImplicitly]
        public void AutoAcceptContractsChanged()
        {
            Station.AutoAccept = AutoAcceptToggle.isOn;
        }
    }
}
