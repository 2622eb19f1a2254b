/*
 * Keeps a running list of score messages and forwards them to a ScoreMessagePanel for display. A
 * message can be recorded, shown, or both. Resume joins the recorded messages with newlines, and
 * ClearMessages empties both the list and the panel's queue.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

namespace Game.Hud
{
    public class ScoreInfo : MonoBehaviour
    {
        public TextMeshProUGUI ScoreText;
        public ScoreMessagePanel ScoreMessagePanel;

        private int score;
        private int lastTimeInSeconds;
        private readonly List<string> messages = new List<string>();

        /// <summary>
        /// Recorded messages in order, one per line, or an empty string when there are none.
        /// </summary>
        public string Resume
        {
            get { return string.Join("\n", messages.ToArray()); }
        }

        public string Text
        {
            set { ScoreText.text = value; }
        }

        void Awake()
        {
        }

        public void ClearMessages()
        {
            messages.Clear();
            ScoreMessagePanel.ClearMessages();
        }

        /// <summary>
        /// The CanvasGroup settings and the active flag change together, so the score is either
        /// visible and clickable or neither.
        /// </summary>
        public void Enable()
        {
            var group = GetComponent<CanvasGroup>();
            group.alpha = 1;
            group.blocksRaycasts = true;
            group.interactable = true;

            gameObject.SetActive(true);
        }

        public void Disable()
        {
            var group = GetComponent<CanvasGroup>();
            group.alpha = 0;
            group.blocksRaycasts = false;
            group.interactable = false;

            gameObject.SetActive(false);
        }

        public void DisplayAndAddMessage(Train.Train train, string message)
        {
            messages.Add(message);
            ScoreMessagePanel.EnqueueMessage(train, message);
        }

        /// <summary>
        /// Recorded for Resume only; the train is not stored.
        /// </summary>
        public void AddMessage(Train.Train train, string message)
        {
            messages.Add(message);
        }

        public void DisplayMessage(Train.Train train, string message)
        {
            ScoreMessagePanel.EnqueueMessage(train, message);
        }
    }
}
