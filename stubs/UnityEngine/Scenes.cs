// Stand-in for the Unity engine: SceneManagement. Scenes have names; loading a scene gives an
// empty scene of that name; asynchronous operations finish over frames.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes are shared records in SceneData; SceneManager adds and closes them, switches the
    /// active scene and raises activeSceneChanged, and queues asynchronous loads and unloads as
    /// frame tasks.
    /// </summary>
    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene>
    {
        internal readonly SceneData m_Data;
        internal Scene(SceneData d) { m_Data = d; }
        public string name { get { return m_Data == null ? null : m_Data.name; } }
        public int handle { get { return m_Data == null ? 0 : m_Data.handle; } }
        public bool IsValid() { return m_Data != null && m_Data.isLoaded; }
        public static bool operator ==(Scene a, Scene b) { return a.m_Data == b.m_Data; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Data != b.m_Data; }
        public bool Equals(Scene o) { return m_Data == o.m_Data; }
        public override bool Equals(object o) { return o is Scene s && Equals(s); }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() { return new Scene(SceneData.Active); }
        public static Scene GetSceneByName(string name)
        {
            foreach (var s in SceneData.Loaded) if (s.name == name) return new Scene(s);
            return new Scene(null);
        }
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.IsValid()) throw new ArgumentException("SceneManager.SetActiveScene failed; scene '" + scene.name + "' is not valid");
            var old = SceneData.Active;
            SceneData.Active = scene.m_Data;
            if (old != scene.m_Data && activeSceneChanged != null) activeSceneChanged(new Scene(old), scene);
            return true;
        }

        internal static SceneData Open(string name, LoadSceneMode mode)
        {
            var old = SceneData.Active;
            var d = new SceneData(name);
            SceneData.Loaded.Add(d);
            if (mode == LoadSceneMode.Single)
            {
                foreach (var s in SceneData.Loaded.ToArray()) if (s != d) Close(s);
                SceneData.Active = d;
                if (activeSceneChanged != null) activeSceneChanged(new Scene(old), new Scene(d));
            }
            return d;
        }

        internal static void ClearEvents() { activeSceneChanged = null; }

        static void Close(SceneData s)
        {
            foreach (var go in s.Roots()) PlayerLoop.DestroyNow(go);
            s.isLoaded = false;
            SceneData.Loaded.Remove(s);
            if (SceneData.Active == s) SceneData.Active = SceneData.Loaded.Count > 0 ? SceneData.Loaded[0] : null;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation(false);
            int frames = 0;
            PlayerLoop.s_FrameTasks.Add(() =>
            {
                // A load takes two frames and reports 0.45 then 0.9; with allowSceneActivation
                // false it waits at 0.9 until that is set true.
                op.m_Progress = Math.Min(0.9f, ++frames * 0.45f);
                if (frames < 2 || !op.allowSceneActivation) return true;
                Open(sceneName, mode);
                op.m_Progress = 1; op.m_Done = true;
                return false;
            });
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) { return UnloadSceneAsync(GetSceneByName(sceneName)); }
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.IsValid()) throw new ArgumentException("Scene to unload is invalid");
            var op = new AsyncOperation(false);
            PlayerLoop.s_FrameTasks.Add(() => { Close(scene.m_Data); op.m_Progress = 1; op.m_Done = true; return false; });
            return op;
        }
    }
}
