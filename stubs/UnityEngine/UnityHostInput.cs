// Stand-in for the Unity engine: the host's setters for input, screen, platform, paths, GUI and application state.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        /// <summary>
        /// Unlike Unity's Application.persistentDataPath, which points to a per-user folder, the
        /// default here is a folder under the program's base directory.
        /// </summary>
        static string persistentDataPath, dataPath, playerPrefsFile;

        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.WindowsPlayer;

        public static string PersistentDataPath
        {
            get { return persistentDataPath ?? Path.Combine(AppContext.BaseDirectory, "PersistentData"); }
            set { persistentDataPath = value; }
        }

        public static string DataPath
        {
            get { return dataPath ?? Path.Combine(AppContext.BaseDirectory, "Data"); }
            set { dataPath = value; }
        }

        public static string PlayerPrefsFile
        {
            get { return playerPrefsFile ?? Path.Combine(PersistentDataPath, "PlayerPrefs.txt"); }
            set { playerPrefsFile = value; }
        }

        public static List<string> GuiDrawn { get { return GUI.drawn; } }
        public static List<string> OpenedUrls { get; } = new List<string>();
        public static bool QuitRequested { get; set; }

        public static void SetMousePosition(Vector3 position)
        {
            Input.mouseDelta = new Vector2(Input.mouseDelta.x + position.x - Input.mouse.x, Input.mouseDelta.y + position.y - Input.mouse.y);
            Input.mouse = position;
        }

        public static void SetMouseButton(int button, bool held)
        {
            if (Input.buttons[button] == held) return;
            Input.buttons[button] = held;
            if (held) Input.buttonsDown[button] = true; else Input.buttonsUp[button] = true;
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) Input.keys.Add(key); else Input.keys.Remove(key);
        }

        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

        public static void SetTouches(params Touch[] touches) { Input.touchList = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }

        public static void SetScreenSize(int width, int height) { Screen.w = width; Screen.h = height; }

        /// <summary>The next GUI.TextField/TextArea call returns this text.</summary>
        public static void TypeText(string text) { GUI.typed = text; }

        /// <summary>The next GUI.Button with this label returns true.</summary>
        public static void PressButton(string label) { GUI.pressed.Add(label); }

        internal static void ResetHostState()
        {
            Input.ResetState();
            GUI.ResetState();
            OpenedUrls.Clear();
            QuitRequested = false;
            Platform = RuntimePlatform.WindowsPlayer;
            SetScreenSize(1024, 768);
        }
    }
}
