// Stand-in for the Unity engine: immediate-mode GUI that records what is drawn and takes the host's input.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUI
    {
        internal static readonly List<string> drawn = new List<string>();
        internal static readonly List<string> pressed = new List<string>();
        internal static string typed;

        public static void Box(Rect position, string text) { drawn.Add("Box: " + text); }

        public static bool Button(Rect position, string text)
        {
            drawn.Add("Button: " + text);
            return pressed.Remove(text);
        }

        public static string TextField(Rect position, string text) { return Edit("TextField: ", text); }

        public static string TextArea(Rect position, string text) { return Edit("TextArea: ", text); }

        public static void SetNextControlName(string name) {}

        public static void FocusControl(string name) {}

        static string Edit(string kind, string text)
        {
            if (typed != null) { text = typed; typed = null; }
            drawn.Add(kind + text);
            return text;
        }

        /// <summary>Called by the frame loop right before the OnGUI messages: clears what the last pass drew.</summary>
        internal static void BeginFrame()
        {
            drawn.Clear();
        }

        internal static void ResetState()
        {
            BeginFrame();
            pressed.Clear();
            typed = null;
        }
    }
}
