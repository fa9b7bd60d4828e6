// Stand-in for the Unity engine's Input (touches, mouse; no keyboard): no device; the start or a test sets the state
// with the public setters (SetTouches, SetMouse) and it holds until changed. The Down/Up queries answer true in
// the frame after the change was set, as the engine answers in the frame a press happens.
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public Touch(int fingerId, Vector2 position, TouchPhase phase) : this()
        {
            this.fingerId = fingerId; this.position = position; this.phase = phase;
        }
    }

    public static class Input
    {
        static Touch[] touchList = new Touch[0];
        static Vector3 mouse;
        static readonly bool[] buttons = new bool[3];
        static readonly bool[] buttonsBefore = new bool[3];
        static int buttonsFrame = -1;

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

        internal static void Reset()
        {
            touchList = new Touch[0];
            mouse = Vector3.zero;
            for (int i = 0; i < 3; i++) buttons[i] = buttonsBefore[i] = false;
            buttonsFrame = -1;
        }

        // The state before the last change, kept for the frame that follows the change (Down/Up are seen in that frame).
        static void SnapshotButtons()
        {
            if (buttonsFrame != Time.frameCount + 1) for (int i = 0; i < 3; i++) buttonsBefore[i] = buttons[i];
            buttonsFrame = Time.frameCount + 1;
        }
        static bool Before(int button) { return buttonsFrame == Time.frameCount ? buttonsBefore[button] : buttons[button]; }

        public static int touchCount { get { return touchList.Length; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static Touch GetTouch(int index) { return touchList[index]; }

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttons[button] && !Before(button); }
        public static bool GetMouseButtonUp(int button) { return !buttons[button] && Before(button); }

        /// <summary>No keyboard (nor back button) is pressed here.</summary>
        public static bool GetKeyDown(KeyCode key) { return false; }
    }
}
