// Stand-in for the Unity engine: the Android bridge (this host is not Android, so a Java object
// has nothing behind it and calls do nothing), the social platform (no user signs in here) and
// immediate-mode GUI (nothing is drawn: each frame's OnGUI calls record the controls they draw,
// and a button the host pressed by its label answers true in the next frame's OnGUI).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class Social
    {
        sealed class LocalUser : SocialPlatforms.ILocalUser
        {
            public string id { get { return "0"; } }
            public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
        }
        static readonly LocalUser s_User = new LocalUser();
        public static SocialPlatforms.ILocalUser localUser { get { return s_User; } }
    }

    public enum EventType { }

    public sealed class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    public sealed class GUIStyle
    {
        public GUIStyleState normal { get; } = new GUIStyleState();
        public int fontSize { get; set; }
    }

    public static class GUI
    {
        static List<string> s_Drawing = new List<string>();
        internal static List<string> s_Drawn = new List<string>();
        internal static string s_Pressed;

        internal static void BeginFrame() { s_Drawing = new List<string>(); }
        internal static void EndFrame() { s_Drawn = s_Drawing; s_Pressed = null; }
        internal static void Clear() { s_Drawing = new List<string>(); EndFrame(); }

        public static void Label(Rect position, string text, GUIStyle style) { s_Drawing.Add("label    " + text); }

        public static bool Button(Rect position, string text)
        {
            s_Drawing.Add("button   " + text);
            if (s_Pressed != text) return false;
            s_Pressed = null;
            return true;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        void Authenticate(Action<bool> callback);
    }
}
