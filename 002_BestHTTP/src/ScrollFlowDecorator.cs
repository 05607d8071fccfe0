/*
 * Base for effects driven by a cell's horizontal position. The public Draw maps anchoredPosition.x
 * into a value relative to a window centred on centerPos, passes it to the subclass's Draw, then
 * to the item's Refresh.
 */
using UnityEngine;

public abstract class ScrollFlowDecorator : MonoBehaviour
{
    protected abstract void Draw(ScrollFlowItem item, float val);

    public void Draw(ScrollFlowItem item, float centerPos, float width)
    {
        RectTransform item_rt = item.transform as RectTransform;
        float item_x = item_rt.anchoredPosition.x;
        float item_left = centerPos - width * 0.5f;
        float val = 0;
        // With centerPos 0 and width 800 the left edge is −400, so x 200 gives 0.75. At or left of
        // the edge gives 0; right of the right edge gives more than 1.
        if (item_x <= item_left)
        {
            val = 0;
        }
        else if (item_x > item_left)
        {
            val = (item_x - item_left) / width;
        }
        else
        {
            val = 1;
        }
        Draw(item, val);

        item.Refresh(this, val);
    }
}
