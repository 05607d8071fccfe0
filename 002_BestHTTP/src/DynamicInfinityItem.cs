/*
 * Dynamic list item that finds its parent DynamicInfinityScrollView on first access and caches it,
 * searching again while none is found.
 */
using UnityEngine;

public sealed class DynamicInfinityItem : DynamicBaseItem
{
    private DynamicInfinityScrollView _infinityScroll;

    public DynamicInfinityScrollView InfinityScroll
    {
        get
        {
            if(_infinityScroll == null)
            {
                _infinityScroll = GetComponentInParent<DynamicInfinityScrollView>();
            }
            return _infinityScroll;
        }
    }
}
