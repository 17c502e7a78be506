// Stand-in for TextMesh Pro (TMPro): the text it would draw.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : Component
    {
        public string text { get; private set; }
        public Color color { get; set; }
        public Color outlineColor { get; set; }
        public void SetText(string value) => text = value;
    }
}
