// Stand-in for UnityEngine's Input (engine not available here): no finger and no mouse button is down;
// a key press can be given for one frame with Engine.PressKey, the pointer placed with Engine.MousePosition.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
        static int pressedFrame = -1;

        internal static Vector3 pointer;

        internal static void QueueKey(KeyCode key)
        {
            queued.Add(key);
        }

        // At a frame's start: keys queued before it are down during this frame only.
        internal static void BeginFrame()
        {
            pressed.Clear();
            pressed.UnionWith(queued);
            queued.Clear();
            pressedFrame = Clock.frameCount;
        }

        static bool Down(KeyCode key)
        {
            return pressedFrame == Clock.frameCount && pressed.Contains(key);
        }

        public static bool multiTouchEnabled { get; set; } = true;
        public static Touch[] touches { get { return new Touch[0]; } }

        public static Vector3 mousePosition
        {
            get { return pointer; }
        }

        public static bool GetKeyDown(KeyCode key) { return Down(key); }
        public static bool GetKey(KeyCode key) { return Down(key); }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27
    }
}
