// Stand-in for Unity's Input, KeyCode, Touch and TouchPhase. There is no device: the host sets the mouse position, buttons and
// keys for the frame they belong to (SetMouse, PressMouse, ReleaseMouse, PressKey), and Engine calls EndFrame after the frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static Vector3 s_MousePosition;
        private static readonly bool[] s_Held = new bool[3];
        private static readonly bool[] s_Down = new bool[3];
        private static readonly bool[] s_Up = new bool[3];
        private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition => s_MousePosition;

        public static bool GetMouseButton(int button) { return Valid(button) && s_Held[button]; }
        public static bool GetMouseButtonDown(int button) { return Valid(button) && s_Down[button]; }
        public static bool GetMouseButtonUp(int button) { return Valid(button) && s_Up[button]; }

        // A key the host presses is down (and held) for that one frame.
        public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return s_KeysDown.Contains(key); }

        // ---- host API ----

        /// <summary>Moves the mouse (finger) to a screen position in pixels, origin bottom left.</summary>
        public static void SetMouse(Vector3 screenPos) { s_MousePosition = screenPos; }

        /// <summary>Presses a mouse button: down this frame, held until ReleaseMouse.</summary>
        public static void PressMouse(int button)
        {
            if (!Valid(button)) return;
            s_Down[button] = true;
            s_Held[button] = true;
        }

        /// <summary>Releases a mouse button: up this frame.</summary>
        public static void ReleaseMouse(int button)
        {
            if (!Valid(button)) return;
            s_Up[button] = true;
            s_Held[button] = false;
        }

        /// <summary>Presses a key for the coming frame.</summary>
        public static void PressKey(KeyCode key) { s_KeysDown.Add(key); }

        /// <summary>Called by Engine after each frame: clears this frame's down/up flags and pressed keys.</summary>
        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++)
            {
                s_Down[i] = false;
                s_Up[i] = false;
            }
            s_KeysDown.Clear();
        }

        private static bool Valid(int button) { return button >= 0 && button < 3; }
    }
}
