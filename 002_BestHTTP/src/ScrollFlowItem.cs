/*
 * Cell base for the flow view: it looks for its UIScrollFlow on itself and its parents on first
 * use, caches it, and offers Refresh, an empty hook each decorator calls after drawing.
 */
using UnityEngine;

public class ScrollFlowItem : DynamicBaseItem
{
    UIScrollFlow _scrollFlow = null;
    public UIScrollFlow ScrollFlow
    {
        get
        {
            // A null result is not cached, so the search repeats on every access until one is
            // found.
            if (_scrollFlow == null)
            {
                _scrollFlow = GetComponentInParent<UIScrollFlow>();
            }
            return _scrollFlow;
        }
    }

    public virtual void Refresh(ScrollFlowDecorator decorator, float val)
    {

    }
}
