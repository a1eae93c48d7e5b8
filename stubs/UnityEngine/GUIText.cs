// Stand-in for the Unity engine: GUIElement and GUIText (screen text data, nothing is drawn).
namespace UnityEngine
{
    public class GUIElement : Behaviour {}

    public sealed class GUIText : GUIElement {}
}
