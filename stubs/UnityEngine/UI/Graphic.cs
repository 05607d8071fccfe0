// Stand-in for the Unity engine: UI graphics (Graphic, Text, Image, RawImage, masks, mesh
// effects). Nothing is drawn; a graphic keeps its values, and a dirty graphic rebuilds its mesh
// once a frame (OnPopulateMesh, then the mesh modifiers) as the canvas update would.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

[assembly: InternalsVisibleTo("Plugins")]

namespace UnityEngine.UI
{
    public interface IMeshModifier { void ModifyMesh(VertexHelper verts); }

    public abstract class Graphic : UIBehaviour
    {
        static readonly HashSet<Graphic> s_Dirty = new HashSet<Graphic>();
        static bool s_Registered;

        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;
        [SerializeField] Material m_Material;

        public virtual Color color { get { return m_Color; } set { m_Color = value; SetVerticesDirty(); } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        /// <summary>
        /// Gives null when no material is set; Unity's Graphic falls back to its default material.
        /// </summary>
        public virtual Material material { get { return m_Material; } set { m_Material = value; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
        protected bool useLegacyMeshGeneration { get; set; }

        [System.NonSerialized] Events.UnityAction m_OnDirtyVertsCallback;
        public void RegisterDirtyVerticesCallback(Events.UnityAction action) { m_OnDirtyVertsCallback += action; }
        public Rect GetPixelAdjustedRect() { return rectTransform != null ? rectTransform.rect : new Rect(); }

        public virtual void SetAllDirty() { SetVerticesDirty(); }
        public virtual void SetVerticesDirty()
        {
            if (m_OnDirtyVertsCallback != null) m_OnDirtyVertsCallback();
            s_Dirty.Add(this);
            if (s_Registered) return;
            s_Registered = true;
            PlayerLoop.s_FrameTasks.Add(Rebuild);
        }
        /// <summary>
        /// Sets the alpha at once and ignores the duration; Unity fades over the given time.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.SetAlpha(alpha); }

        void OnEnable() { SetAllDirty(); }

        static bool Rebuild()
        {
            var list = new List<Graphic>(s_Dirty);
            s_Dirty.Clear();
            foreach (var g in list)
            {
                if (g == null || !g.IsActive()) continue;
                using (var vh = new VertexHelper())
                {
                    g.OnPopulateMesh(vh);
                    foreach (var m in g.GetComponents<IMeshModifier>())
                        if (!(m is Behaviour b) || b.isActiveAndEnabled) m.ModifyMesh(vh);
                }
            }
            return true;
        }
        internal static void Clear() { s_Dirty.Clear(); s_Registered = false; }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            var r = rectTransform != null ? rectTransform.rect : new Rect();
            Color32 c = color;
            vh.Clear();
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(0, 0));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(0, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(1, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(1, 0));
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] Font m_Font;
        [SerializeField] int m_FontSize = 14;
        [SerializeField] TextAnchor m_Alignment;
        [SerializeField] bool m_RichText = true;
        [SerializeField] float m_LineSpacing = 1;

        public virtual string text { get { return m_Text; } set { if (m_Text != (value ?? "")) { m_Text = value ?? ""; SetVerticesDirty(); } } }
        public Font font { get { return m_Font; } set { m_Font = value; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }

        public virtual float preferredWidth { get { return TextMetrics.Width(m_Text, m_RichText, m_FontSize); } }
        public virtual float preferredHeight { get { return TextMetrics.Lines(m_Text, m_RichText, m_FontSize, rectTransform) * m_FontSize * m_LineSpacing; } }
        /// <summary>
        /// Text builds an empty mesh here, so mesh modifiers on it see no vertices; Unity adds a
        /// quad for each visible glyph.
        /// </summary>
        protected override void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
    }

    // Text measured as a fixed-pitch font: half the font size a Latin character, the full size a
    // wide (CJK) one; lines break at '\n' and, when wrapping, at the rect's width. TextMesh Pro's
    // stand-in (assembly Plugins) measures with it too.
    internal static class TextMetrics
    {
        static string[] Split(string text, bool rich) { return (rich ? Regex.Replace(text, "<[^>]+>", "") : text).Split('\n'); }
        static float LineWidth(string line, float size) { float w = 0; foreach (var ch in line) w += ch < 0x2E80 ? size * 0.5f : size; return w; }
        internal static float Width(string text, bool rich, float size)
        {
            float w = 0; foreach (var l in Split(text, rich)) w = Mathf.Max(w, LineWidth(l, size)); return w;
        }
        internal static int Lines(string text, bool rich, float size, RectTransform rect)
        {
            float width = rect != null ? rect.rect.width : 0;
            int n = 0; foreach (var l in Split(text, rich)) n += width > 0 ? Mathf.Max(1, Mathf.CeilToInt(LineWidth(l, size) / width)) : 1; return n;
        }
    }

    /// <summary>
    /// Draws Graphic's single quad whatever its type or sprite; Unity slices a sliced sprite into
    /// nine parts and maps the sprite's UVs.
    /// </summary>
    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced }

        [SerializeField] Sprite m_Sprite;
        [SerializeField] Type m_Type;
        [SerializeField] float m_FillAmount = 1;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; SetAllDirty(); } }
        public Type type { get { return m_Type; } set { m_Type = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public virtual void SetNativeSize()
        {
            // Uses the sprite's pixel size as it is; Unity also scales it by the sprite's pixels
            // per unit against the canvas's reference pixels per unit.
            if (m_Sprite != null && rectTransform != null) rectTransform.sizeDelta = m_Sprite.rect.size;
        }
    }

    public class RawImage : MaskableGraphic { }

    /// <summary>
    /// Empty, so nothing under it is clipped; Unity's mask clips its children to its shape.
    /// </summary>
    public class Mask : UIBehaviour { }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }
        public abstract void ModifyMesh(VertexHelper vh);
        void OnEnable() { if (graphic != null) graphic.SetVerticesDirty(); }
    }

    public class VertexHelper : System.IDisposable
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<int> m_Indices = new List<int>();

        public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0) { m_Verts.Add(new UIVertex { position = position, color = color, uv0 = uv0, normal = Vector3.back, tangent = new Vector4(1, 0, 0, -1) }); }
        public void AddTriangle(int idx0, int idx1, int idx2) { m_Indices.Add(idx0); m_Indices.Add(idx1); m_Indices.Add(idx2); }
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            foreach (var v in verts) { m_Indices.Add(m_Verts.Count); m_Verts.Add(v); }
        }
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (var i in m_Indices) stream.Add(m_Verts[i]);
        }
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position, normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector2 uv0;
    }

    public sealed class CanvasRenderer : Component
    {
        /// <summary>
        /// Drops the value; Unity's renderer keeps the alpha and uses it when drawing.
        /// </summary>
        public void SetAlpha(float alpha) { }
    }
}
