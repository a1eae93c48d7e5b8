// Stand-in for the Unity engine: Input (mouse, keys, axes, touches set by the host), KeyCode, Touch, TouchPhase.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308
    }

    public sealed class Input
    {
        internal const float MouseSensitivity = 0.1f;
        internal static Vector3 mouse;
        internal static Vector2 mouseDelta;
        internal static readonly bool[] buttons = new bool[3], buttonsDown = new bool[3], buttonsUp = new bool[3];
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Touch[] touchList = new Touch[0];

        public static bool eatKeyPressOnTextFieldFocus { get; set; } = true;
        public static Vector3 mousePosition { get { return mouse; } }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }

        public static Touch GetTouch(int index) { return touchList[index]; }
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttonsDown[button]; }
        public static bool GetMouseButtonUp(int button) { return buttonsUp[button]; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        public static float GetAxis(string axisName)
        {
            float v;
            if (axes.TryGetValue(axisName, out v)) return v;
            if (axisName == "Mouse X") return mouseDelta.x * MouseSensitivity;
            if (axisName == "Mouse Y") return mouseDelta.y * MouseSensitivity;
            // An axis that was not set gives 0 in this stub, and Horizontal or Vertical are never
            // read from the keys, unlike Unity, which throws for an axis that is not set up and
            // drives those axes from the keyboard.
            return 0f;
        }

        /// <summary>Called by the frame loop at the very end of each frame: clears the per-frame edges and mouse delta.</summary>
        internal static void AdvanceFrame()
        {
            for (int i = 0; i < buttons.Length; i++) buttonsDown[i] = buttonsUp[i] = false;
            mouseDelta = new Vector2(0f, 0f);
        }

        internal static void ResetState()
        {
            AdvanceFrame();
            mouse = new Vector3(0f, 0f, 0f);
            for (int i = 0; i < buttons.Length; i++) buttons[i] = false;
            keys.Clear();
            axes.Clear();
            touchList = new Touch[0];
            eatKeyPressOnTextFieldFocus = true;
        }
    }
}
