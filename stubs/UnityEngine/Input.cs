// Stand-in for the Unity engine's Input (touches, mouse, keys): no device; the start or a test sets the state with
// the public setters (SetTouches, SetMouse, SetKey) and it holds until changed. The Down/Up queries answer true in
// the frame after the change was set, as the engine answers in the frame a press happens.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319, Mouse0 = 323, Mouse1 = 324 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public Touch(int fingerId, Vector2 position, TouchPhase phase) : this()
        {
            this.fingerId = fingerId; this.position = position; this.phase = phase; tapCount = 1;
        }
    }

    public static class Input
    {
        static Touch[] touchList = new Touch[0];
        static Vector3 mouse;
        static readonly bool[] buttons = new bool[3];
        static readonly bool[] buttonsBefore = new bool[3];
        static int buttonsFrame = -1;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
        static int keysFrame = -1;

        /// <summary>The touches of the next frames (phase Began on a new finger, Moved, Ended...), as the device reports them.</summary>
        public static void SetTouches(params Touch[] touches) { touchList = touches ?? new Touch[0]; }
        /// <summary>The mouse position and whether a button is held from the next frame on.</summary>
        public static void SetMouse(Vector3 position, int button, bool pressed)
        {
            mouse = position;
            SnapshotButtons();
            buttons[button] = pressed;
        }
        public static void SetMousePosition(Vector3 position) { mouse = position; }
        /// <summary>Whether a key is held from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            SnapshotKeys();
            if (pressed) keys.Add(key); else keys.Remove(key);
        }

        internal static void Reset()
        {
            touchList = new Touch[0];
            mouse = Vector3.zero;
            for (int i = 0; i < 3; i++) buttons[i] = buttonsBefore[i] = false;
            keys.Clear(); keysBefore.Clear();
            buttonsFrame = keysFrame = -1;
        }

        // The state before the last change, kept for the frame that follows the change (Down/Up are seen in that frame).
        static void SnapshotButtons()
        {
            if (buttonsFrame != Time.frameCount + 1) for (int i = 0; i < 3; i++) buttonsBefore[i] = buttons[i];
            buttonsFrame = Time.frameCount + 1;
        }
        static void SnapshotKeys()
        {
            if (keysFrame != Time.frameCount + 1) keysBefore = new HashSet<KeyCode>(keys);
            keysFrame = Time.frameCount + 1;
        }
        static bool Before(int button) { return buttonsFrame == Time.frameCount ? buttonsBefore[button] : buttons[button]; }
        static bool KeyBefore(KeyCode key) { return keysFrame == Time.frameCount ? keysBefore.Contains(key) : keys.Contains(key); }

        public static int touchCount { get { return touchList.Length; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static Touch GetTouch(int index) { return touchList[index]; }
        public static bool touchSupported { get { return true; } }
        public static bool multiTouchEnabled { get; set; }

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttons[button] && !Before(button); }
        public static bool GetMouseButtonUp(int button) { return !buttons[button] && Before(button); }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !KeyBefore(key); }
        public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && KeyBefore(key); }
        public static float GetAxis(string axisName) { return 0f; }
    }
}
