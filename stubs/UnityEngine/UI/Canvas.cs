// Stand-in for the Unity engine: canvases and UI layout. Canvases keep their settings; layout
// groups and fitters keep theirs, and a rebuild places the active children of a group one after
// another (a row or a grid) and sizes fitted text to its preferred size.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public float planeDistance { get; set; } = 100;
        public bool pixelPerfect { get; set; }
        public bool overridePixelPerfect { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
    }

    [System.Serializable]
    public class RectOffset
    {
        [SerializeField] int m_Left, m_Right, m_Top, m_Bottom;
        public int left { get { return m_Left; } set { m_Left = value; } }
        public int right { get { return m_Right; } set { m_Right = value; } }
        public int top { get { return m_Top; } set { m_Top = value; } }
        public int bottom { get { return m_Bottom; } set { m_Bottom = value; } }
        public int horizontal { get { return m_Left + m_Right; } }
    }

    // Screen points map to a rect through its camera; with no camera (an overlay canvas) the
    // screen point is the world point.
    public static class RectTransformUtility
    {
        static Vector3 World(Vector2 screen, Camera cam, float z) { return cam == null ? new Vector3(screen.x, screen.y, z) : cam.ScreenToWorldPoint(new Vector3(screen.x, screen.y, z)); }
        /// <summary>
        /// Always returns true, unlike Unity, which returns false when the ray from the screen
        /// point misses the rect's plane.
        /// </summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = World(screenPoint, cam, rect.position.z);
            return true;
        }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(World(screenPoint, cam, rect.position.z));
            return true;
        }
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 p; ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out p);
            return rect.rect.Contains(p);
        }
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint); }
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize }
        public enum ScreenMatchMode { MatchWidthOrHeight }
        [SerializeField] ScaleMode m_UiScaleMode;
        [SerializeField] Vector2 m_ReferenceResolution = new Vector2(800, 600);
        [SerializeField] ScreenMatchMode m_ScreenMatchMode;
        [SerializeField] float m_MatchWidthOrHeight;
        public ScaleMode uiScaleMode { get { return m_UiScaleMode; } set { m_UiScaleMode = value; } }
        public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }
        public ScreenMatchMode screenMatchMode { get { return m_ScreenMatchMode; } set { m_ScreenMatchMode = value; } }
        public float matchWidthOrHeight { get { return m_MatchWidthOrHeight; } set { m_MatchWidthOrHeight = value; } }
    }

    /// <summary>
    /// Empty in this stub, so it finds no graphics under a pointer; Unity's raycaster tests the
    /// canvas's graphics.
    /// </summary>
    public class GraphicRaycaster : UIBehaviour
    {
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
        protected RectTransform rectTransform { get { return transform as RectTransform; } }
        /// <summary>
        /// Every active RectTransform child counts here; Unity also leaves out children whose
        /// layout element asks to be ignored.
        /// </summary>
        protected List<RectTransform> rectChildren
        {
            get
            {
                var l = new List<RectTransform>();
                foreach (Transform t in transform)
                    if (t.gameObject.activeInHierarchy && t is RectTransform rt) l.Add(rt);
                return l;
            }
        }
        internal abstract void Arrange();
        // Places a child by its top-left corner, measured from the group's top-left corner.
        protected void Place(RectTransform child, float x, float y)
        {
            var r = rectTransform.rect; var s = child.rect.size;
            child.anchoredPosition = new Vector2(r.xMin + x + s.x * child.pivot.x, r.yMax - y - s.y * (1 - child.pivot.y));
        }
    }

    public class HorizontalLayoutGroup : LayoutGroup
    {
        [SerializeField] float m_Spacing;
        /// <summary>
        /// Keeps each child's size and lines them up from the top-left; Unity's group also applies
        /// child alignment and may resize children it controls or expands.
        /// </summary>
        internal override void Arrange()
        {
            float x = m_Padding.left;
            foreach (var c in rectChildren) { Place(c, x, m_Padding.top); x += c.rect.width + m_Spacing; }
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        [SerializeField] Vector2 m_CellSize = new Vector2(100, 100);
        [SerializeField] Vector2 m_Spacing;
        [SerializeField] Constraint m_Constraint;
        [SerializeField] int m_ConstraintCount = 2;
        public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
        public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
        public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Mathf.Max(1, value); } }
        internal int Columns
        {
            get
            {
                int n = rectChildren.Count;
                if (m_Constraint == Constraint.FixedColumnCount) return m_ConstraintCount;
                if (m_Constraint == Constraint.FixedRowCount) return Mathf.Max(1, Mathf.CeilToInt(n / (float)m_ConstraintCount));
                float w = rectTransform.rect.width - m_Padding.horizontal + m_Spacing.x;
                return Mathf.Max(1, Mathf.FloorToInt(w / (m_CellSize.x + m_Spacing.x)));
            }
        }
        internal override void Arrange()
        {
            int cols = Columns, i = 0;
            foreach (var c in rectChildren)
            {
                c.sizeDelta = m_CellSize;
                Place(c, m_Padding.left + i % cols * (m_CellSize.x + m_Spacing.x), m_Padding.top + i / cols * (m_CellSize.y + m_Spacing.y));
                i++;
            }
        }
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, PreferredSize = 2 }
        [SerializeField] FitMode m_HorizontalFit;
        [SerializeField] FitMode m_VerticalFit;

        /// <summary>
        /// Fits both axes in this one call; Unity fits only the vertical axis here and the
        /// horizontal one in SetLayoutHorizontal.
        /// </summary>
        public void SetLayoutVertical() { Fit(); }

        // Text fits its preferred size; a layout group fits the extent of its placed children.
        internal void Fit()
        {
            var rt = (RectTransform)transform;
            var text = GetComponent<Text>();
            var group = GetComponent<LayoutGroup>();
            var s = rt.sizeDelta;
            for (int axis = 0; axis < 2; axis++)
            {
                if ((axis == 0 ? m_HorizontalFit : m_VerticalFit) == FitMode.Unconstrained) continue;
                if (text != null) s[axis] = axis == 0 ? text.preferredWidth : text.preferredHeight;
                else if (group != null)
                {
                    float extent = 0;
                    foreach (Transform t in transform)
                        if (t.gameObject.activeInHierarchy && t is RectTransform c)
                            extent = Mathf.Max(extent, axis == 0 ? c.anchoredPosition.x - rt.rect.xMin + c.rect.size.x * (1 - c.pivot.x) : rt.rect.yMax - c.anchoredPosition.y + c.rect.size.y * c.pivot.y);
                    s[axis] = extent + (axis == 0 ? group.padding.right : group.padding.bottom);
                }
            }
            rt.sizeDelta = s;
        }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            foreach (Transform c in layoutRoot)
                if (c is RectTransform rt && c.gameObject.activeInHierarchy) ForceRebuildLayoutImmediate(rt);
            var g = layoutRoot.GetComponent<LayoutGroup>();
            if (g != null && g.isActiveAndEnabled) g.Arrange();
            var f = layoutRoot.GetComponent<ContentSizeFitter>();
            if (f != null && f.isActiveAndEnabled) f.Fit();
        }
        /// <summary>
        /// Rebuilds at once in this stub; Unity only queues the rect and rebuilds it at the next
        /// canvas update.
        /// </summary>
        public static void MarkLayoutForRebuild(RectTransform rect) { ForceRebuildLayoutImmediate(rect); }
    }
}
