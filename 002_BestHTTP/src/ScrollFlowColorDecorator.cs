/*
 * Tints a cell from LeftColor through CenterColor to RightColor by its position in the window, and
 * passes IgnoreText on to ToolUtils.SetColor.
 */
using UnityEngine;

public sealed class ScrollFlowColorDecorator : ScrollFlowDecorator
{
    public Color LeftColor = Color.white;
    public Color CenterColor = Color.white;
    public Color RightColor = Color.white;
    [Header("过滤文本")]
    public bool IgnoreText = true;

    protected override void Draw(ScrollFlowItem item, float val)
    {
        Color c = CenterColor;

        // Each half of the range is stretched to 0–1, so val 0.25 gives the colour halfway between
        // LeftColor and CenterColor.
        if (val <= 0.5f)
        {
            c = Color.Lerp(LeftColor, CenterColor, val * 2f);
        }
        else
        {
            c = Color.Lerp(CenterColor, RightColor, (val - 0.5f) * 2f);
        }
        ToolUtils.SetColor(item.gameObject, c, IgnoreText);
    }
}
