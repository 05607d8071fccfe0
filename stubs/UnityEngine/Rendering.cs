// Stand-in for the Unity engine: cameras, renderers, materials, textures, sprites, fonts and the
// scene lighting settings. Nothing is drawn: these are plain objects that keep their values (a
// texture's pixels are all black, so a screenshot encodes as a black PNG of the screen's size).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>
    /// Unity's rendering types reduced to value holders: the camera maps points by its transform
    /// alone, and renderers and materials only store what is set on them.
    /// </summary>
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public enum FogMode { ExponentialSquared = 3 }
    public enum LightmapsMode { }
    public enum TextureFormat { RGB24 = 3 }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleCenter = 4 }

    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var go in PlayerLoop.LiveObjects())
                    if (go.tag == "MainCamera" && go.activeInHierarchy) { var c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
                return null;
            }
        }
        public float fieldOfView { get; set; } = 60;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000;
        public float orthographicSize { get; set; } = 5;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        // Screen space is the camera's view of its local x/y: the screen centre lies on the camera.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            // Unity projects through field of view or orthographic size and the viewport rect; all
            // are ignored here, so on an 800 x 600 screen a point one unit to the camera's local
            // right gives (401, 300).
            var l = transform.InverseTransformPoint(p);
            return new Vector3(l.x + Screen.width / 2f, l.y + Screen.height / 2f, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.TransformPoint(new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z)); }
        /// <summary>
        /// Every ray runs along the camera's forward axis; Unity's perspective rays spread out from
        /// the camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward); }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Unity's material getter first makes a renderer-owned copy; here material and
        /// sharedMaterial give one shared object.
        /// </summary>
        public Material material { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { m_Materials = new[] { value }; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials { get { return m_Materials; } set { m_Materials = value ?? new Material[0]; } }
        public int sortingOrder { get; set; }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; }
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
    }
    public sealed class MeshRenderer : Renderer { }
    public sealed class SkinnedMeshRenderer : Renderer { }
    public sealed class LineRenderer : Renderer
    {
        readonly List<Vector3> m_Positions = new List<Vector3>();
        public int positionCount { get { return m_Positions.Count; } set { while (m_Positions.Count < value) m_Positions.Add(Vector3.zero); if (m_Positions.Count > value) m_Positions.RemoveRange(value, m_Positions.Count - value); } }
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public void SetPositions(Vector3[] positions) { m_Positions.Clear(); m_Positions.AddRange(positions); }
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public Gradient colorGradient
        {
            get { return new Gradient { colorKeys = new[] { new GradientColorKey(startColor, 0), new GradientColorKey(endColor, 1) } }; }
            // Only the first and last key colours survive a set, so a three-key gradient reads
            // back with two keys; Unity keeps all keys.
            set { var k = value.colorKeys; if (k.Length > 0) { startColor = k[0].color; endColor = k[k.Length - 1].color; } }
        }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys { get; set; } = new GradientColorKey[0];
    }

    public enum RenderTextureFormat { }

    public sealed class Shader : Object
    {
        Shader() { }
        public bool isSupported { get { return true; } }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; foreach (var kv in source.m_Props) m_Props[kv.Key] = kv.Value; name = source.name; }
        public Shader shader { get; set; }
        T Get<T>(string n, T fallback) { object v; return m_Props.TryGetValue(n, out v) && v is T ? (T)v : fallback; }
        /// <summary>
        /// True only after a Set call for that name; Unity answers from the shader's declared
        /// properties, whether or not they were set.
        /// </summary>
        public bool HasProperty(string n) { return m_Props.ContainsKey(n); }
        public void SetFloat(string n, float v) { m_Props[n] = v; }
        public float GetFloat(string n) { return Get(n, 0f); }
        public void SetColor(string n, Color v) { m_Props[n] = v; }
        public Color GetColor(string n) { return Get(n, Color.white); }
        public void SetVector(string n, Vector4 v) { m_Props[n] = v; }
        public void SetTexture(string n, Texture v) { m_Props[n] = v; }
        public void SetTextureOffset(string n, Vector2 offset) { m_Props[n + "_ST.offset"] = offset; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        // Reads the size from a PNG header; other data keeps the texture as it is.
        public bool LoadImage(byte[] data)
        {
            // JPG data returns false here, while Unity also decodes JPG.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
        /// <summary>
        /// Copies nothing, unlike Unity, which reads from the active render target, so the texture
        /// stays black.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void Apply() { }
        // A PNG of width x height black RGB pixels: signature, IHDR, one zlib IDAT, IEND.
        public byte[] EncodeToPNG()
        {
            var raw = new byte[height * (1 + 3 * width)];   // each row: filter byte 0, then the pixels
            var idat = new MemoryStream();
            idat.WriteByte(0x78); idat.WriteByte(0x01);
            using (var z = new DeflateStream(idat, CompressionMode.Compress, true)) z.Write(raw, 0, raw.Length);
            uint a = 1, b = 0;
            foreach (var x in raw) { a = (a + x) % 65521; b = (b + a) % 65521; }
            Big(idat, b << 16 | a);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new MemoryStream();
            Big(ihdr, (uint)width); Big(ihdr, (uint)height);
            ihdr.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);   // 8 bits, RGB, deflate, no filter, no interlace
            Chunk(png, "IHDR", ihdr.ToArray());
            Chunk(png, "IDAT", idat.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Big(Stream s, uint v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var td = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) td[i] = (byte)type[i];
            data.CopyTo(td, 4);
            uint crc = 0xFFFFFFFF;
            foreach (var x in td) { crc ^= x; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
            Big(s, (uint)data.Length);
            s.Write(td, 0, td.Length);
            Big(s, ~crc);
        }
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
        public RenderTextureFormat format { get; set; }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer, format); }
        public static void ReleaseTemporary(RenderTexture temp) { }
        public void Release() { }
    }

    public sealed class Sprite : Object
    {
        Sprite() { }
        public Rect rect { get; private set; }
        public Texture2D texture { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }
    }

    public sealed class Font : Object
    {
        public Material material { get; set; }
    }

    [RequireComponent(typeof(MeshRenderer))]
    public sealed class TextMesh : Component
    {
        public Font font { get; set; }
        public TextAnchor anchor { get; set; }
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color fogColor { get; set; }
        public static float fogDensity { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300;
        public static Rendering.AmbientMode ambientMode { get; set; }
        public static Color ambientLight { get; set; }
        public static Color ambientSkyColor { get; set; }
        public static Color ambientEquatorColor { get; set; }
        public static Color ambientGroundColor { get; set; }
        public static float ambientIntensity { get; set; } = 1;
        public static Rendering.SphericalHarmonicsL2 ambientProbe { get; set; }
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
        public Texture2D lightmapDir { get; set; }
    }

    public sealed class LightProbes : Object { }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
        public static LightmapsMode lightmapsMode { get; set; }
        public static LightProbes lightProbes { get; set; }
    }

    public static class Graphics
    {
        /// <summary>
        /// Draws nothing, so dest keeps its contents; Unity copies source into dest, through mat
        /// when given.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { On = 1 }
    public enum AmbientMode { }
    public struct SphericalHarmonicsL2 { }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        /// <summary>
        /// Always null here; Unity returns a clone of the named sprite in the atlas.
        /// </summary>
        public Sprite GetSprite(string name) { return null; }
    }

    public static class SpriteAtlasManager
    {
        public static event Action<string, Action<SpriteAtlas>> atlasRequested;
    }
}

namespace UnityEngine.PostProcessing
{
    // The Post-processing Stack v1 camera component: nothing is rendered, a plain component.
    public sealed class PostProcessingBehaviour : MonoBehaviour { }
}
