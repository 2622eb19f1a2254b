/*
 * Shows a titled message that pauses game time until the player presses Continue or, if it is
 * shown, Skip. The public ShowModalDialog overloads set up the buttons and callbacks. The private
 * overload then optionally hides the detail panel, pauses time and activates the dialog.
 * ContinueClicked and SkipClicked hide the dialog and resume time, then run the stored callback
 * once.
 */
using System;
using Game.Time;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Hud
{
    public class ModalDialog : MonoBehaviour
    {
        public GameController GameController;
        public TimeController TimeController;

        public TextMeshProUGUI TitleText;
        public TextMeshProUGUI ContentText;

        public Button SkipButton;
        public TextMeshProUGUI SkipButtonText;
        public TextMeshProUGUI ContinueButtonText;
        public Action ContinueAction;
        public Action SkipAction;

        private void Awake()
        {
            Disable();
        }

        public void Enable(string title, string txt)
        {
            gameObject.SetActive(true);
            TitleText.text = title;
            ContentText.text = txt;
        }

        public void Disable()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Reports the object's own active flag, regardless of whether its parents are active.
        /// </summary>
        public bool IsEnabled()
        {
            return gameObject.activeSelf;
        }

        /// <summary>
        /// The short form shows only a Continue button labelled "Continue", and it hides the detail
        /// panel.
        /// </summary>
        public void ShowModalDialog(string title, string text, Action continueAction)
        {
            ContinueButtonText.text = "Continue";
            ContinueAction = continueAction;
            SkipButton.gameObject.SetActive(false);

            ShowModalDialog(title, text, true);
        }

        public void ShowModalDialog(string title, string text, string continueText, Action continueAction, string skipText, Action skipAction, bool hideModal)
        {
            ContinueButtonText.text = continueText;
            ContinueAction = continueAction;
            
            // A null or empty skipText hides the Skip button.
            var showSkipButton = !string.IsNullOrEmpty(skipText);
            SkipButton.gameObject.SetActive(showSkipButton);
            if (showSkipButton)
            {
                SkipButtonText.text = skipText;
                SkipAction = skipAction;
            }
            
            ShowModalDialog(title, text, hideModal);
        }

        private void ShowModalDialog(string title, string text, bool hideModal)
        {
            if (hideModal)
            {
                GameController.HideDetailPanel();
            }
            // Time stays paused until one of the two buttons is clicked.
            TimeController.PauseTime();
            Enable(title, text);
        } 

        /// <summary>
        /// Passes null as the continue action, so Continue only closes the dialog and resumes time.
        /// </summary>
        public void ShowModalDialog(string title, string text)
        {
            ShowModalDialog(title, text, null);
        }

        public void ContinueClicked()
        {
            Debug.Log("Modal Continue clicked");
            Disable();
            TimeController.ResumeTime();
            // Disable and ResumeTime run first so a callback that opens another dialog is not
            // hidden right after and keeps time paused.
            if (ContinueAction != null)
            {
                var continueAction = ContinueAction;
                // Cleared before running, so an action that opens the next dialog keeps that
                // dialog's ContinueAction.
                ContinueAction = null;
                continueAction();
            }
        }

        public void SkipClicked()
        {
            Debug.Log("Modal Skip clicked");
            Disable();
            TimeController.ResumeTime();
            // Follows the same order as ContinueClicked, for the same reasons.
            if (SkipAction != null)
            {
                var skipAction = SkipAction;
                SkipAction = null;
                skipAction();
            }
        }
    }
}
