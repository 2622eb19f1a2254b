// Stand-in for the Unity API: the UI components and pointer events that the game's HUD uses.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class Slider : Behaviour
    {
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        /// <summary>
        /// Stores any value as given; Unity's slider clamps it to minValue and maxValue and raises
        /// onValueChanged.
        /// </summary>
        public float value { get; set; }
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Toggle : Behaviour
    {
        public bool isOn { get; set; }
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
