// Stand-in for the Unity engine: the Android bridge, the social platform (no user signs in here)
// and immediate-mode GUI (nothing is drawn: each frame's OnGUI calls record the controls they
// draw, and a button the host pressed by its label answers true in the next frame's OnGUI). On
// this desktop host a Java object has nothing behind it (a static object field gives another such
// object) and calls do nothing. When the host plays an Android phone (EngineHost.Platform),
// UnityPlayer.currentActivity is the phone: its album and camera hand back a picture (a blank
// PNG) saved in the persistent-data folder, and tell the game its file name as the native side
// does, by UnitySendMessage("PlatformView", "OnGetPhoto", name); restartApplication ends the app
// (the host does not start it again).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string m_Class;
        public AndroidJavaObject(string className, params object[] args) { m_Class = className; }

        public void Call(string methodName, params object[] args)
        {
            if (Application.platform != RuntimePlatform.Android || m_Class != "currentActivity") return;
            if (methodName == "openAlbum") Picked("album.png");
            else if (methodName == "openCamera") Picked("camera.png");
            else if (methodName == "restartApplication") Application.Quit();
        }

        public T GetStatic<T>(string fieldName) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T); }

        public void Dispose() { }

        // An 8x8 white PNG: the picture the user chose or took.
        static readonly byte[] s_Picture = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAICAAAAADhZOFXAAAADklEQVR4nGP4DwUMlDEA98A/wbI0QbsAAAAASUVORK5CYII=");

        static void Picked(string fileName)
        {
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, fileName), s_Picture);
            UnitySendMessage("PlatformView", "OnGetPhoto", fileName);
        }

        // The native side's message to a game object: the named public or private method of its
        // components, with one string argument.
        static void UnitySendMessage(string objectName, string methodName, string message)
        {
            var go = GameObject.Find(objectName);
            if (go == null) { Debug.LogError("UnitySendMessage: no object " + objectName); return; }
            foreach (var c in go.m_Components.ToArray())
            {
                var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
                if (m != null) m.Invoke(c, new object[] { message });
            }
        }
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
