// Stand-in for the Unity engine: GUIElement and GUIText (screen text data, nothing is drawn).
namespace UnityEngine
{
    public class GUIElement : Behaviour {}

    public sealed class GUIText : GUIElement
    {
        public string text { get; set; } = "";
        public Material material { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
