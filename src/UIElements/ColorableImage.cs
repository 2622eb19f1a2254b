using UnityEngine;
using UnityEngine.UI;

namespace UIElements
{
    /// <summary>
    /// An image that switches between the button colours of the palette.
    /// </summary>
    public class ColorableImage : Colorable
    {
        private readonly Image image;
        private readonly Colors colors;

        public ColorableImage(Image image, Colors colors)
        {
            this.image = image;
            this.colors = colors;
        }

        public Color CurrentColor
        {
            get => image.color;
            set => image.color = value;
        }

        public Color DefaultColor => colors.ButtonDefault;

        public Color AlternativeColor => colors.ButtonBlink;
    }
}
