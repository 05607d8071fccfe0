/*
 * Keeps a container RectTransform sized to a Text: Awake records the margins between the two, and
 * each time the Text marks its vertices dirty the container becomes the text size plus those
 * margins, using preferred sizes where the flags ask.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIContentSize : MonoBehaviour
{
    public RectTransform RectTrans;
    public Text Text;
    /// <summary>
    /// 根据Text记录Contain宽度
    /// </summary>
    public bool PreferredWidth;
    /// <summary>
    /// 根据Text记录Contain高度
    /// </summary>
    public bool PreferredHieght;
    private float _offsetWidth;
    private float _offsetHeight;

    
    private void Awake()
    {
        if (RectTrans == null)
        {
            RectTrans = GetComponent<RectTransform>();
        }

        if (RectTrans != null && Text != null)
        {
            // Example: a 220-wide container around 200-wide text keeps a margin of 20.
            _offsetWidth = RectTrans.sizeDelta.x - Text.rectTransform.sizeDelta.x;
            _offsetHeight = RectTrans.sizeDelta.y - Text.rectTransform.sizeDelta.y;
            Text.RegisterDirtyVerticesCallback(RegisterDirtyVerticesCallback);
        }
    }

  
    private void RegisterDirtyVerticesCallback()
    {
        UpdateSize();
    }

    private void UpdateSize()
    {
        float height = PreferredHieght
            ? Text.preferredHeight + _offsetHeight
            : Text.rectTransform.sizeDelta.y + _offsetHeight;
        float width;
        // Preferred width is applied only while the preferred height still fits the text's current
        // height.
        if (PreferredWidth && Text.preferredHeight <= Text.rectTransform.sizeDelta.y)
        {
            width = Text.preferredWidth + _offsetWidth;
        }
        else
        {
            width = Text.rectTransform.sizeDelta.x + _offsetWidth;
        }

        RectTrans.sizeDelta = new Vector2(width, height);
    }
}
