// Stand-in for the Unity engine: Resources (files under EngineHost.ResourcesPath: text files give
// a TextAsset, .prefab files a GameObject via PrefabLoader, .anim files an AnimationClip (one line
// in the clip syntax of PrefabLoader.cs: "NAME LENGTH [Method@seconds ...]"), art has no file and
// gives null),
// AssetBundle (below), AsyncOperation and WWW (file:// and http with System.Net, finished on a
// worker thread, read on the main thread).
//
// ASSET BUNDLE FORMAT. A bundle file (e.g. config/config.unity3d) is a zip archive of files in
// the Resources formats: text files (.xml, .txt, .json, ... as Resources reads them) give a
// TextAsset, .prefab files (the format at the top of PrefabLoader.cs) a GameObject. An asset's
// name is its file name without the extension; GetAllAssetNames gives the entries' paths in lower
// case, as Unity gives them. A missing file loads as null; a file that is not such an archive too,
// with an error logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Resources and asset bundles turn each file into an object once and keep it; their
    /// asynchronous requests are already done when returned, and WWW finishes on a worker thread.
    /// </summary>
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; this.name = name; }
        public string text { get { return Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'); } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        internal static readonly string[] s_TextExt = { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static string FindFile(string path)
        {
            var full = Path.Combine(EngineHost.ResourcesPath, path.Replace('\\', '/'));
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(full), loose = null;
            foreach (var f in Directory.GetFiles(dir))
            {
                if (f.EndsWith(".meta")) continue;
                var n = Path.GetFileNameWithoutExtension(f);
                if (n == name) return f;
                if (loose == null && string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) loose = f;
            }
            return loose;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            var file = FindFile(path);
            if (file == null) return null;
            Object o;
            if (!s_Cache.TryGetValue(file, out o) || o == null)
            {
                var ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext == ".prefab") o = PrefabLoader.Load(file);
                else if (ext == ".anim") o = PrefabLoader.Clip(File.ReadAllText(file).Trim());
                else if (Array.IndexOf(s_TextExt, ext) >= 0) o = new TextAsset(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file));
                else return null;
                s_Cache[file] = o;
            }
            if (systemTypeInstance.IsInstanceOfType(o)) return o;
            var go = o as GameObject;
            return go != null && typeof(Component).IsAssignableFrom(systemTypeInstance) ? go.GetComponent(systemTypeInstance) : null;
        }
        /// <summary>
        /// Does nothing: the asset stays in the cache and Load returns the same object again, while
        /// Unity unloads it.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// Returns an operation that is already done; Unity's runs over frames and frees
        /// unreferenced assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(true); }
        internal static void Clear() { s_Cache.Clear(); }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        internal float m_Progress;
        internal AsyncOperation(bool done) { m_Done = done; m_Progress = done ? 1 : 0; }
        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Progress; } }
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        readonly AssetBundle m_Bundle;
        internal AssetBundleCreateRequest(AssetBundle bundle) : base(true) { m_Bundle = bundle; }
        public AssetBundle assetBundle { get { return m_Bundle; } }
    }

    public sealed class AssetBundle : Object
    {
        // The entries' paths, as in the archive, and their bytes; an asset is made once, on load.
        readonly List<KeyValuePair<string, byte[]>> m_Entries = new List<KeyValuePair<string, byte[]>>();
        readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();
        AssetBundle() { }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path)) return null;
            var bundle = new AssetBundle { name = Path.GetFileNameWithoutExtension(path) };
            try
            {
                using (var zip = new ZipArchive(File.OpenRead(path), ZipArchiveMode.Read))
                    foreach (var e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/")) continue;
                        var ms = new MemoryStream();
                        using (var s = e.Open()) s.CopyTo(ms);
                        bundle.m_Entries.Add(new KeyValuePair<string, byte[]>(e.FullName, ms.ToArray()));
                    }
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException)
            {
                Debug.LogError("AssetBundle: not a bundle file: " + path);
                return null;
            }
            return bundle;
        }
        /// <summary>
        /// Loads the whole bundle at once and returns a finished request; Unity's request completes
        /// over later frames.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest(LoadFromFile(path)); }

        Object Asset(KeyValuePair<string, byte[]> entry)
        {
            Object o;
            if (!m_Assets.TryGetValue(entry.Key, out o))
            {
                var ext = Path.GetExtension(entry.Key).ToLowerInvariant();
                var name = Path.GetFileNameWithoutExtension(entry.Key);
                if (ext == ".prefab") o = PrefabLoader.Load(Path.GetFileName(entry.Key), Encoding.UTF8.GetString(entry.Value).TrimStart('\uFEFF').Replace("\r\n", "\n").Split('\n'));
                else if (Array.IndexOf(Resources.s_TextExt, ext) >= 0) o = new TextAsset(entry.Value, name);
                m_Assets[entry.Key] = o;
            }
            return o;
        }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public Object LoadAsset(string name, Type type)
        {
            foreach (var e in m_Entries)
                if (string.Equals(e.Key, name, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileNameWithoutExtension(e.Key), name, StringComparison.OrdinalIgnoreCase))
                {
                    var o = Asset(e);
                    if (type.IsInstanceOfType(o)) return o;
                    var go = o as GameObject;
                    if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                }
            return null;
        }
        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
        public Object[] LoadAllAssets()
        {
            var all = new List<Object>();
            foreach (var e in m_Entries) { var o = Asset(e); if (o != null) all.Add(o); }
            return all.ToArray();
        }
        public string[] GetAllAssetNames() { return m_Entries.ConvertAll(e => e.Key.ToLowerInvariant()).ToArray(); }
        /// <summary>
        /// Does nothing here; Unity frees the bundle and, when the argument is true, destroys
        /// assets loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        readonly List<Tuple<string, byte[], string, string>> m_Files = new List<Tuple<string, byte[], string, string>>();
        const string Boundary = "----UnityWWWFormBoundary";
        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { m_Files.Add(Tuple.Create(fieldName, contents, fileName, mimeType)); }
        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", m_Files.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=" + Boundary } }; }
        }
        public byte[] data
        {
            get
            {
                var b = new StringBuilder();
                if (m_Files.Count == 0)
                {
                    foreach (var f in m_Fields) b.Append(b.Length == 0 ? "" : "&").Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
                    return Encoding.UTF8.GetBytes(b.ToString());
                }
                var ms = new MemoryStream();
                Action<string> w = s => { var x = Encoding.UTF8.GetBytes(s); ms.Write(x, 0, x.Length); };
                foreach (var f in m_Fields) w("--" + Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
                foreach (var f in m_Files)
                {
                    w("--" + Boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Item1 + "\"; filename=\"" + f.Item3 + "\"\r\nContent-Type: " + f.Item4 + "\r\n\r\n");
                    ms.Write(f.Item2, 0, f.Item2.Length); w("\r\n");
                }
                w("--" + Boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }

    public class WWW : IDisposable
    {
        volatile bool m_Done;
        byte[] m_Bytes;
        string m_Error;
        public readonly string url;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        WWW(string url, byte[] post, Dictionary<string, string> headers)
        {
            this.url = url;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    if (url.StartsWith("file://")) m_Bytes = File.ReadAllBytes(new Uri(url).LocalPath);
                    else using (var wc = new WebClient())
                    {
                        if (headers != null) foreach (var h in headers) wc.Headers[h.Key] = h.Value;
                        m_Bytes = post == null ? wc.DownloadData(url) : wc.UploadData(url, post);
                    }
                }
                catch (Exception e) { m_Error = e.Message; }
                m_Done = true;
            });
        }
        public bool isDone { get { return m_Done; } }
        /// <summary>
        /// Jumps from 0 to 1 when done; Unity reports fractional progress while downloading.
        /// </summary>
        public float progress { get { return m_Done ? 1 : 0; } }
        public string error { get { return m_Done ? m_Error : null; } }
        public byte[] bytes { get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
        /// <summary>
        /// A clip with a name and no sound data; Unity decodes the downloaded audio.
        /// </summary>
        public AudioClip GetAudioClip() { return m_Bytes == null ? null : new AudioClip { name = Path.GetFileNameWithoutExtension(url) }; }
        /// <summary>
        /// Does not abort a running download; Unity's Dispose aborts it.
        /// </summary>
        public void Dispose() { }
    }
}
