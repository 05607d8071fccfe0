/*
 * Fades a cell's CanvasGroup alpha from MinAlpha at the window edges to MaxAlpha at the centre; a
 * cell without a CanvasGroup is left unchanged.
 */
using UnityEngine;

public sealed class ScrollFlowAlphaDecorator : ScrollFlowDecorator
{
    [Header("边缘透明度")]
    public float MinAlpha;
    [Header("中心透明度")]
    public float MaxAlpha = 1f;

    protected override void Draw(ScrollFlowItem item, float val)
    {
        var cg = item.GetComponent<CanvasGroup>();
        if (cg != null)
        {
            // Folds val into distance from the nearer edge: 0.75 becomes 0.25, doubled to 0.5,
            // which is halfway between the two alphas.
            val = val <= 0.5f ? val : 1f - val;
            cg.alpha = Mathf.Lerp(MinAlpha, MaxAlpha, val * 2f);
        }
    }
}
