// Stand-in for the Unity engine: Input. The host has no keyboard or mouse of its own (a tap goes
// straight to the object, see EngineHost.Click): no key or button is ever held and the pointer
// rests at the screen's corner.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27, B = 98, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109, N = 110, O = 111, Q = 113,
        UpArrow = 273, DownArrow = 274, LeftShift = 304
    }

    public static class Input
    {
        static readonly Gyroscope s_Gyro = new Gyroscope();

        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static Gyroscope gyro { get { return s_Gyro; } }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static float GetAxis(string axisName) { return 0; }
    }

    public class Gyroscope
    {
        internal Gyroscope() { }
        public bool enabled { get; set; }
        public Quaternion attitude { get { return Quaternion.identity; } }
    }
}
