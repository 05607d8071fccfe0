/*
 * Scroll-flow item that shows card quality effects only at the flow's centre value. On each
 * colour-decorator refresh it shows the effect on every child OneCardItem when val is strictly
 * between MinVal and MaxVal, and hides it otherwise.
 */
using UnityEngine;

public class CardScrollFlowItem : ScrollFlowItem
{
    private OneCardItem[] _items;

    public float MinVal = 0.49f;
    public float MaxVal = 0.51f;

    public override void Refresh(ScrollFlowDecorator decorator, float val)
    {
        base.Refresh(decorator, val);
        if (decorator is ScrollFlowColorDecorator)
        {
            if (_items == null)
            {
                _items = GetComponentsInChildren<OneCardItem>(true);
            }
            if (_items != null && _items.Length > 0)
            {
                // With the defaults, 0.5 shows the effect while 0.49 or 0.52 hide it.
                bool isMax = val > MinVal && val < MaxVal;
                foreach (var item in _items)
                {
                    if (isMax)
                    {
                        item.RefreshCardQualityFx();
                    }
                    else
                    {
                        item.HideCardQualityFx();
                    }
                }
            }
        }
    }
}
