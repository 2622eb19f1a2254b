/*
 * Shows queued score messages one at a time, each fading out over five seconds. Update takes the
 * next message when none is shown, sizes the panel to its text and starts the clock. Fade then
 * lowers the alpha until the message expires. When the queue is empty the panel is hidden, and a
 * click while a message is showing opens its train in the detail panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using TMPro;
using UnityEngine;

namespace Game.Hud
{
    [RequireComponent(typeof(CanvasGroup))]
    public class ScoreMessagePanel : MonoBehaviour
    {
        public TextMeshProUGUI ScoreMessage;
        public DetailPanel DetailPanel;

        /// <summary>
        /// Measured in real time, which Time.timeScale does not affect.
        /// </summary>
        float animationStarted;
        Message displayedMessage;

        readonly Queue<Message> messagesToDisplay = new Queue<Message>();

        void Awake()
        {
        }

        void Update()
        {
            if (displayedMessage == null)
            {
                if (messagesToDisplay.Any())
                {
                    displayedMessage = messagesToDisplay.Dequeue();
                    ScoreMessage.text = displayedMessage.Text;
                    // Rebuilding the mesh now makes textBounds reflect the new text. A text 150
                    // units wide gives a panel 170 wide, with 10 units of padding on each side.
                    ScoreMessage.ForceMeshUpdate();
                    GetComponent<RectTransform>()
                        .SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,
                            ScoreMessage.textBounds.extents.x * 2f + 20f);
                    animationStarted = UnityEngine.Time.realtimeSinceStartup;
                }
                else
                {
                    Hide();
                }
            }
            else
            {
                Fade();
            }
        }

        void Fade()
        {
            const float time = 5.0f;
            var current = UnityEngine.Time.realtimeSinceStartup - animationStarted;
            // After five seconds the message is dropped, and on the next frame Update shows the
            // next queued message or hides the panel.
            if (current > time)
            {
                displayedMessage = null;
            }

            var group = GetComponent<CanvasGroup>();
            // Alpha falls linearly: 2.5 seconds in, it is 0.5.
            group.alpha = 1 - current / time;
            group.blocksRaycasts = true;
            group.interactable = true;
        }

        void Hide()
        {
            var group = GetComponent<CanvasGroup>();
            group.alpha = 0;
            group.blocksRaycasts = false;
            group.interactable = false;
        }

        public void EnqueueMessage(Train.Train train, string message)
        {
            messagesToDisplay.Enqueue(new Message(train, message));
        }

        /// <summary>
        /// Only waiting messages are dropped; a message already on screen finishes its fade.
        /// </summary>
        public void ClearMessages()
        {
            messagesToDisplay.Clear();
        }

        [UsedImplicitly]
        public void OpenTrainDetail()
        {
            // Called from the UI; does nothing between messages, while displayedMessage is null.
            if (displayedMessage?.Train == null)
            {
                return;
            }
            DetailPanel.ShowTrain(displayedMessage.Train);
        }

        class Message
        {
            public readonly Train.Train Train;
            [NotNull] public readonly String Text;

            public Message([NotNull] Train.Train train, [NotNull] String text)
            {
                if (text == null) throw new ArgumentNullException("text");
                Train = train;
                Text = text;
            }
        }
    }    
}
