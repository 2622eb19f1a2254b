/*
 * Swaps a label to ChangeText while the pointer hovers a button that is not interactable, and
 * restores the old label when the pointer leaves.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Hud.Menu
{
    public class TextChangeButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public TextMeshProUGUI Text;
        public Button Button;
        public string ChangeText = "Change it";
        
        private string previousText;
        
        public void OnPointerEnter(PointerEventData eventData)
        {
            if(Button.interactable)
            {
                return;
            }
            previousText = Text.text;
            Text.SetText(ChangeText);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // previousText is null unless OnPointerEnter swapped the text, so leaving an
            // interactable button changes nothing.
            if(previousText == null)
            {
                return;
            }
            Text.SetText(previousText);
            previousText = null;     
        }
    }
}
