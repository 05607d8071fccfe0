// Stand-in for the Unity engine: Input, fed by the host (EngineHost.SetKey/SetMouseButton/
// mousePosition); a press shows as "down" in the frame after it was fed.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Escape = 27, B = 98, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109, N = 110, O = 111, Q = 113,
        UpArrow = 273, DownArrow = 274, LeftShift = 304, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_NextDown = new HashSet<KeyCode>(), s_NextUp = new HashSet<KeyCode>();
        static readonly Gyroscope s_Gyro = new Gyroscope();

        public static Vector3 mousePosition { get; internal set; }
        public static Gyroscope gyro { get { return s_Gyro; } }
        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        // "Mouse X"/"Mouse Y": the pointer's movement over the last frame, at Unity's default sensitivity 0.1.
        public static float GetAxis(string axisName)
        {
            var d = s_FrameMouse - s_LastMouse;
            // Any other axis name gives 0 here, including the Horizontal and Vertical axes that
            // Unity defines by default; Unity throws for a name that is not set up.
            return axisName == "Mouse X" ? d.x * 0.1f : axisName == "Mouse Y" ? d.y * 0.1f : 0;
        }
        static Vector3 s_LastMouse, s_FrameMouse;

        internal static void Feed(KeyCode key, bool pressed)
        {
            if (pressed ? s_Held.Add(key) : s_Held.Remove(key)) (pressed ? s_NextDown : s_NextUp).Add(key);
        }
        internal static void NextFrame()
        {
            s_Down = s_NextDown; s_Up = s_NextUp;
            s_LastMouse = s_FrameMouse; s_FrameMouse = mousePosition;
            s_NextDown = new HashSet<KeyCode>(); s_NextUp = new HashSet<KeyCode>();
        }
        internal static void Reset() { s_Held.Clear(); s_NextDown.Clear(); s_NextUp.Clear(); NextFrame(); mousePosition = s_LastMouse = s_FrameMouse = Vector3.zero; }
    }

    public class Gyroscope
    {
        internal Gyroscope() { }
        public bool enabled { get; set; }
        /// <summary>
        /// Always identity in this stub, whether or not enabled is set; Unity reports the device's
        /// orientation.
        /// </summary>
        public Quaternion attitude { get { return Quaternion.identity; } }
    }
}
