/*
 * Shows one research entry and lets the player start it. SetResearchItem stores the entry, and
 * Update copies its text and points into the labels and slider every frame and picks the button
 * state. The click handler passes the entry's Research to the shared ResearchController.
 */
using JetBrains.Annotations;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Hud.Menu
{
    public class ResearchPanelItem : MonoBehaviour
    {
        public TextMeshProUGUI Title;
        public TextMeshProUGUI Description;
        public TextMeshProUGUI ProgressText;
        public Slider Slider;
        public Button ResearchButton;
        public TextMeshProUGUI ResearchButtonText;
        public ResearchController ResearchController;

        private ResearchController.ResearchItem item;

        public void SetResearchItem(ResearchController.ResearchItem researchItemValue)
        {
            item = researchItemValue;
        }

        private void Update()
        {
            // Nothing is drawn until SetResearchItem has supplied an entry.
            if (item == null)
            {
                return;
            }
            
            Title.text = item.Title;
            Description.text = item.Description;
            ProgressText.text = $"{item.Points} / {item.PointsNeeded}";
            Slider.minValue = 0;
            // The slider runs from 0 to PointsNeeded, so 30 of 120 points fills a quarter of it.
            Slider.maxValue = item.PointsNeeded;
            Slider.value = item.Points;
            // Finished takes priority over in progress. Only an entry that is neither can be
            // started, and only when the controller reports it available.
            if (item.IsFinished())
            {
                ResearchButton.enabled = false;
                ResearchButtonText.text = "Done";
            }
            else if (ResearchController.CurrentResearch == item)
            {
                ResearchButton.enabled = false;
                ResearchButtonText.text = "In progress";
            }
            else
            {
                ResearchButton.enabled = ResearchController.IsAvailable(item);
                ResearchButtonText.text = "Research";
            }
        }

        [UsedImplicitly]
        public void ReseachButtonClicked()
        {
            ResearchController.StartResearch(item.Research);
        }
    }
}
