// Stand-in for the Unity API: TextMesh Pro's UI text, with bounds sized from the text.
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        private const float CharacterWidth = 10f;
        private const float LineHeight = 20f;

        public string text { get; set; }

        public Bounds textBounds { get; private set; }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }

        /// <summary>
        /// Fills the {0} placeholder with the number.
        /// </summary>
        public void SetText(string sourceText, float arg0)
        {
            text = sourceText.Replace("{0}", arg0.ToString(CultureInfo.InvariantCulture));
        }

        public void ForceMeshUpdate()
        {
            var lines = (text ?? string.Empty).Split('\n');
            textBounds = new Bounds(Vector3.zero,
                new Vector3(lines.Max(line => line.Length) * CharacterWidth, lines.Length * LineHeight, 0));
        }
    }
}
