/*
 * Scales a cell uniformly by its position in the window: LeftScale at the left edge, CenterScale
 * at the centre, RightScale at the right.
 */
using UnityEngine;

public sealed class ScrollFlowScaleDecorator : ScrollFlowDecorator
{
    [Header("左边缩放")]
    public float LeftScale = 0.5f;
    [Header("中心缩放")]
    public float CenterScale = 1f;
    [Header("右边缩放")]
    public float RightScale = 0.5f;

    protected override void Draw(ScrollFlowItem item, float val)
    {
        float s = CenterScale;
        // With the default values, val 0.25 gives 0.75 and val 0.5 gives 1; values above 1 clamp
        // to RightScale.
        if (val <= 0.5f)
        {
            s = Mathf.Lerp(LeftScale, CenterScale, val * 2f);
        }
        else
        {
            s = Mathf.Lerp(CenterScale, RightScale, (val - 0.5f) * 2f);
        }
        item.transform.localScale = s * Vector3.one;
    }
}
