// Stands in for TextMesh Pro (TMPro: TextMeshProUGUI, TextMeshPro, TMP_FontAsset,
// TextAlignmentOptions). Nothing is drawn here: a text component is a UI graphic that holds its
// text, colour, font, size and alignment like the engine's Text, and measures its preferred size
// with the engine's TextMetrics, as the engine's Text does.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions { Left, Center }

    /// <summary>A font made for TextMesh Pro.</summary>
    public class TMP_FontAsset : ScriptableObject { }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] string m_text = "";
        [SerializeField] TMP_FontAsset m_fontAsset;
        [SerializeField] float m_fontSize = 36f;
        [SerializeField] TextAlignmentOptions m_textAlignment = TextAlignmentOptions.Left;
        [SerializeField] bool m_isRichText = true;

        public virtual string text { get { return m_text; } set { if (m_text != (value ?? "")) { m_text = value ?? ""; SetVerticesDirty(); } } }
        public TMP_FontAsset font { get { return m_fontAsset; } set { m_fontAsset = value; } }
        public float fontSize { get { return m_fontSize; } set { m_fontSize = value; } }
        public TextAlignmentOptions alignment { get { return m_textAlignment; } set { m_textAlignment = value; } }

        public float preferredWidth { get { return TextMetrics.Width(m_text, m_isRichText, m_fontSize); } }
        public float preferredHeight { get { return TextMetrics.Lines(m_text, m_isRichText, m_fontSize, rectTransform) * m_fontSize; } }

        protected override void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
    }

    /// <summary>TextMesh Pro text on a UI canvas.</summary>
    public class TextMeshProUGUI : TMP_Text { }

    /// <summary>TextMesh Pro text placed in the world.</summary>
    public class TextMeshPro : TMP_Text { }
}
