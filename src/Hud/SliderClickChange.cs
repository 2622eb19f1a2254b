/*
 * A press flips the slider to one minus its value: 0 becomes 1, and 0.25 becomes 0.75.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Hud
{
    public class SliderClickChange : MonoBehaviour, IPointerDownHandler
    {
        public Slider Slider;

        public void OnPointerDown(PointerEventData eventData)
        {
            Slider.value = 1 - Slider.value;
        }    
    }
}
