/*
 * Keeps a container RectTransform sized around a TextMeshPro text. Awake records how much larger
 * the container is than the text in each axis and hooks the text's dirty-vertices callback. Each
 * time the text's vertices change, UpdateSize resizes the container to the text's current or
 * preferred size plus those offsets.
 */
using UnityEngine;
using TMPro;

public class LinkContentSize : MonoBehaviour
{
    public RectTransform RectTrans;
    public TextMeshProUGUI Text;

    public bool PreferredWidth;
    public bool PreferredHieght;

    private float _offsetWidth;
    private float _offsetHeight;

    private void Awake()
    {
        if (RectTrans == null)
        {
            RectTrans = GetComponent<RectTransform>();
        }
        // If either reference is missing, no offsets are recorded and no callback is registered,
        // so the container is never resized.
        if (RectTrans != null && Text != null)
        {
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
        float val1 = PreferredHieght ? Text.preferredHeight + _offsetHeight : Text.rectTransform.sizeDelta.y + _offsetHeight;
        // Preferred width is used only when the text's preferred height fits inside its current
        // height. Otherwise the current width plus offset is kept.
        float val3 = PreferredWidth && Text.preferredHeight <= Text.rectTransform.sizeDelta.y ? Text.preferredWidth + _offsetWidth : Text.rectTransform.sizeDelta.x + _offsetWidth;
        RectTrans.sizeDelta = new Vector2(val3, val1);
    }
}
