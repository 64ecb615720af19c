// Stand-in for Unity's engine (UnityEngine.Input, Touch, TouchPhase, KeyCode): touches and keys as the host sets them
// (StubHost.SetTouch, ReleaseTouch, PressKey). The mouse follows the first touch, as on a phone.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape, F1, F2, F3, F4, F5, F6 }

    public struct Touch
    {
        internal int m_nFinger;

        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        static readonly List<Touch> s_touches = new List<Touch>();     // by finger
        static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
        static Vector3 s_mouse, s_mouseLast;

        public static int touchCount => s_touches.Count;
        public static Touch[] touches => s_touches.ToArray();
        public static Touch GetTouch(int index) => s_touches[index];

        public static Vector3 mousePosition => s_mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && touchCount > 0 && s_touches[0].phase == TouchPhase.Began;
        public static bool GetMouseButtonUp(int button) => button == 0 && touchCount > 0 && s_touches[0].phase == TouchPhase.Ended;
        public static bool GetMouseButton(int button) => button == 0 && touchCount > 0 && s_touches[0].phase != TouchPhase.Ended;

        // "Mouse X" / "Mouse Y": the pointer's move in this frame, in pixels times the axis sensitivity 0.1.
        public static float GetAxis(string axisName) => 0.1f * (axisName == "Mouse X" ? s_mouse.x - s_mouseLast.x : s_mouse.y - s_mouseLast.y);

        // True in the frame after the host pressed the key.
        public static bool GetKeyDown(KeyCode key) => s_keysDown.Contains(key);

        // A finger down at (x, y) (pixels from the bottom left): Began when new (until a frame saw it), then Moved or Stationary.
        internal static void SetTouch(int finger, float x, float y)
        {
            int i = s_touches.FindIndex(t => t.m_nFinger == finger);
            Touch touch = new Touch { m_nFinger = finger, position = new Vector2(x, y), phase = TouchPhase.Began };
            if (i < 0)
            {
                s_touches.Add(touch);
                s_touches.Sort((a, b) => a.m_nFinger.CompareTo(b.m_nFinger));
            }
            else
            {
                Touch old = s_touches[i];
                if (old.phase != TouchPhase.Began)
                    touch.phase = old.position.x == x && old.position.y == y ? TouchPhase.Stationary : TouchPhase.Moved;
                s_touches[i] = touch;
            }
            if (s_touches[0].m_nFinger == finger) s_mouse = new Vector3(x, y, 0f);
        }

        // The finger lifted: Ended for one frame, then gone.
        internal static void ReleaseTouch(int finger)
        {
            int i = s_touches.FindIndex(t => t.m_nFinger == finger);
            Touch touch = s_touches[i];
            touch.phase = TouchPhase.Ended;
            s_touches[i] = touch;
        }

        internal static void PressKey(KeyCode key) => s_keysDown.Add(key);

        // After a frame: keys are no longer down, lifted fingers are gone, the others stay still until moved.
        internal static void EndFrame()
        {
            s_keysDown.Clear();
            s_touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < s_touches.Count; i++)
            {
                Touch touch = s_touches[i];
                touch.phase = TouchPhase.Stationary;
                s_touches[i] = touch;
            }
            s_mouseLast = s_mouse;
        }

        internal static void Reset()
        {
            s_touches.Clear();
            s_keysDown.Clear();
            s_mouse = s_mouseLast = Vector3.zero;
        }
    }
}
