/*
 * Sets a cell's local Euler angles by its position in the window, from LeftAngles through
 * CenterAngles to RightAngles.
 */
using UnityEngine;

public sealed class ScrollFlowRotateDecorator : ScrollFlowDecorator
{
    public Vector3 LeftAngles = Vector3.zero;
    public Vector3 CenterAngles = Vector3.zero;
    public Vector3 RightAngles = Vector3.zero;

    protected override void Draw(ScrollFlowItem item, float val)
    {
        Vector3 v = CenterAngles;
        // Each half of the range is rescaled to 0–1, so val 0.75 gives the angles halfway between
        // CenterAngles and RightAngles. Lerp clamps values past either end.
        if (val <= 0.5f)
        {
            v = Vector3.Lerp(LeftAngles, CenterAngles, val * 2f);
        }
        else
        {
            v = Vector3.Lerp(CenterAngles, RightAngles, (val - 0.5f) * 2f);
        }
        item.transform.localEulerAngles = v;
    }
}
