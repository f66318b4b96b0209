// Stand-in for TextMesh Pro's text component (TMPro): holds what it is given. Not TextMesh Pro.
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        Center
    }

    public class TextMeshPro : Component
    {
        public string text;
        public float fontSize;
        public TextAlignmentOptions alignment;
        public Color32 color;
    }
}
