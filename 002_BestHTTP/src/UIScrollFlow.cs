/*
 * Shows a horizontal, one-row scroll list by recycling a small pool of item views. SetData runs
 * SetUp once, then builds the pool sized to the mask width, then one DynamicRect per data entry,
 * then sizes the content, and finally lays out the visible cells. On every ScrollRect change, each
 * rect overlapping the visible mask is bound to a view: the view already holding that index, or
 * else a free one, which is then positioned and filled with its data entry. Views whose rect has
 * left the mask are freed first, so they can be reused in the same pass. Every decorator on the
 * GameObject draws each visible view, and the view nearest the viewport centre is moved to render
 * on top. Clear destroys the pool and resets the init flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIScrollFlow : MonoBehaviour
{
    public ScrollRect ScrollRect;
    public PageView PageView;
    public RectTransform Content;
    public Mask Mask;
    public GameObject Prefab;

    public Vector2 CellSize;
    public Vector2 SpacingSize;
    private ScrollFlowDecorator[] _decorators;
    public List<ScrollFlowItem> Items;

    private Vector2 mCenterPos;
    private Vector2 mMaskCenter;
    private Vector2 mMaskSize;
    private Rect mRectMask;
    /// <summary>
    /// Pool size is ceil(mask width / block width) + 1. For example, a 500 mask with a 100 cell and
    /// 20 spacing gives ceil(4.17) + 1 = 6 views.
    /// </summary>
    private int mRendererCount;
    /// <summary>
    /// Keyed by data index and rebuilt on each SetData.
    /// </summary>
    private Dictionary<int, DynamicRect> mDict_dRect;
    private IList mDataProviders;
    private bool _hasInit;

    private void SetUp()
    {
        // The guard keeps the scroll listener from being added again until Clear resets the flag.
        if (_hasInit)
            return;
        this._decorators = this.GetComponents<ScrollFlowDecorator>();
        this.Content = this.ScrollRect.content;
        this.mMaskSize = new Vector2(((RectTransform)this.Mask.transform).rect.width, ((RectTransform)this.Mask.transform).rect.height);
        this.mMaskCenter = this.mMaskSize * 0.5f;
        this.mRendererCount = Mathf.CeilToInt(this.mMaskSize.x / this.GetBlockSizeX()) + 1;
        // The template stays hidden in the scene; pool views are clones of it.
        this.Prefab.SetActive(false);
        this.ScrollRect.onValueChanged.AddListener(this.OnScrollChange);
        _hasInit = true;
    }

    private void CacheAndHideObjs(int count)
    {
        if (this.Items == null)
        {
            this.Items = new List<ScrollFlowItem>();
        }
        // The pool never grows past mRendererCount, however long the data is. Existing views are
        // reused and only the missing ones are instantiated.
        count = Mathf.Min(count, mRendererCount);
        for (int i = 0; i < count; ++i)
        {
            ScrollFlowItem render = null;

            if (i < this.Items.Count)
            {
                render = this.Items[i];
            }
            else
            {
                GameObject obj = GameObject.Instantiate(Prefab);
                obj.transform.SetParent(transform);
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = Vector3.one;
                obj.layer = gameObject.layer;
                RectTransform rectTransform = obj.GetComponent<RectTransform>();
                // With top-left anchors, the anchoredPosition set in SetItemPos is measured from
                // the top-left corner, which is why it uses a negative y.
                rectTransform.anchorMin = new Vector2(0, 1);
                rectTransform.anchorMax = new Vector2(0, 1);
                
                render = obj.GetComponent<ScrollFlowItem>();
                if (render == null)
                {
                    throw new Exception("Render must extend ScrollFlowItem");
                }
                this.Items.Add(render);
            }
            
        }

        // Unbinding every view makes the next UpdateRenender re-place each view and refill it from
        // the new data.
        for (int i = 0, imax = Items.Count; i < imax; ++i)
        {
            var render = Items[i];
            render.DRect = null;
        }
    }

    private void SetRenenderSize(int count)
    {
        var sz = ScrollRect.GetComponent<RectTransform>().sizeDelta;
        count = Mathf.Max(1, count);
        // Width is (count - 1) * block + the scroll view width, so the last cell can be scrolled
        // to where the first starts. For example, 10 items with a 120 block and a 500 view give
        // 1580.
        this.Content.sizeDelta = new Vector2((count - 1) * this.GetBlockSizeX() + sz.x, this.Content.sizeDelta.y);
        // The mask rect is kept in content space. Only its x is moved later, in UpdateRenender.
        this.mRectMask = new Rect(0, 0, this.mMaskSize.x, this.mMaskSize.y);
        if (this.PageView != null)
        {
            this.PageView.Init(count);
        }
    }

    private void UpdateDynmicRects(int count)
    {
        mDict_dRect = new Dictionary<int, DynamicRect>();
        List<float> list = new List<float>();
        for (int i = 0; i < count; ++i)
        {
            // This is the rect's left edge, chosen so cell i is centred in the mask once the
            // content has scrolled by i blocks. With a 500 mask, a 100 cell and a 120 block, cell
            // 0 starts at 200 and cell 2 at 440.
            var x = mMaskCenter.x - CellSize.x * 0.5f + i * this.GetBlockSizeX();
            var y = -mMaskCenter.y + CellSize.y * 0.5f;
            DynamicRect render = new DynamicRect(x, y, CellSize.x, CellSize.y, i);
            this.mDict_dRect[i] = render;
            list.Add(-this.GetBlockSizeX() * i);
        }
    }

    private void SetItemPos(GameObject obj, int index)
    {
        var rtran = (RectTransform)obj.transform;
        // The view is placed at the mask centre plus index blocks, measured from the top-left
        // anchor.
        var x = mMaskCenter.x + GetBlockSizeX() * index;
        var y = -mMaskCenter.y;
        rtran.anchoredPosition3D = new Vector3(x, y);
    }

    private ScrollFlowItem GetItem(DynamicRect rect)
    {
        for (int i = 0, imax = Items.Count; i < imax; ++i)
        {
            if (Items[i].DRect != null && Items[i].DRect.Index == rect.Index)
            {
                return Items[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns a view with no bound rect, or null when every view is in use.
    /// </summary>
    private ScrollFlowItem GetNullItem()
    {
        for (int i = 0, imax = Items.Count; i < imax; ++i)
        {
            if (Items[i].DRect == null)
            {
                return Items[i];
            }
        }
        return null;
    }

    #region calc pos
    protected float GetBlockSizeX()
    {
        return this.CellSize.x + this.SpacingSize.x;
    }

    protected float GetBlockSizeY()
    {
        return this.CellSize.y + this.SpacingSize.y;
    }

    private void UpdateRenender()
    {
        // Gives the viewport centre in content coordinates. Scrolling left makes
        // anchoredPosition.x negative, so the centre moves right.
        mCenterPos = mMaskCenter - Content.anchoredPosition;
        mRectMask.x = -Content.anchoredPosition.x;

        var items = new List<DynamicRect>();
        // 先计算屏幕内box
        foreach (var row in mDict_dRect.Values)
        {
            if(row.Overlaps(mRectMask))
            {
                items.Add(row);
            }
        }

        for (int i = 0, imax = Items.Count; i < imax; ++i)
        {
            // Views are freed before new rects are bound, so GetNullItem can hand them out in this
            // same pass.
            if (Items[i].DRect != null && !items.Contains(Items[i].DRect))
                Items[i].DRect = null;
        }
        
        ScrollFlowItem mostCeterItem = null;
        foreach (var item in items)
        {
            var render = GetItem(item);
            if (render == null)
            {
                // Only a newly visible rect gets positioned and filled. Views that stay visible
                // keep their content.
                render = GetNullItem();
                render.DRect = item;
                SetItemPos(render.gameObject, item.Index);
                // Data is only pushed in play mode and for indices inside the data. The layout
                // preview therefore places views without filling them.
                if (Application.isPlaying && mDataProviders != null && item.Index < mDataProviders.Count)
                {
                    render.Set(mDataProviders[item.Index]);
                }
            }
            if (render != null)
            {
                if (mostCeterItem == null)
                {
                    mostCeterItem = render;
                }
                else
                {
                    var p1 = (mostCeterItem.transform as RectTransform).anchoredPosition.x;
                    var p2 = (render.transform as RectTransform).anchoredPosition.x;
                    // The comparison uses horizontal distance from the viewport centre.
                    var d1 = Mathf.Abs(p1 - mCenterPos.x);
                    var d2 = Mathf.Abs(p2 - mCenterPos.x);
                    if (d2 < d1)
                    {
                        mostCeterItem = render;
                    }
                }
            }

            if (this._decorators != null)
            {
                foreach (var decorator in this._decorators)
                {
                    // Decorators run for every visible view on every scroll change, not only for
                    // newly bound ones.
                    decorator.Draw(render, mCenterPos.x, mRectMask.width);
                }
            }
        }

        if (mostCeterItem != null)
        {
            // The last sibling draws on top of the other views.
            mostCeterItem.transform.SetAsLastSibling();
        }
    }
    #endregion

    public virtual void LocateRenderItemAtIndex(int index)
    {
        if ((index < 0 || index > mDataProviders.Count - 1))
        {
            throw new System.Exception("Locate Index Error " + index);
        }
        index = Mathf.Clamp(index, 0, this.mDataProviders.Count);
        // Actual scrolling is delegated to PageView. Without one, the content does not move.
        if (this.PageView != null) this.PageView.pageTo (index, true);
    }

    #region public 
    public void OnScrollChange(Vector2 ve2)
    {
        UpdateRenender();
    }

    public void SetData(IList datas)
    {
        // SetUp must come first because the pool size and the rects depend on the mask size it
        // reads.
        SetUp();
        mDataProviders = datas;
        CacheAndHideObjs(datas.Count);
        UpdateDynmicRects(datas.Count);
        SetRenenderSize(datas.Count);
        UpdateRenender();
	}

    [ContextMenu("查看面板布局")]
    public void Repostion()
    {
        Clear();
        SetUp();
        // Lays out a pool-sized preview using default int data.
        this.SetData(new int[mRendererCount]);
    }

    [ContextMenu("Clear")]
    public void Clear()
    {
        // Resetting the flag makes the next SetData run SetUp again.
        _hasInit = false;
        if (Items != null)
        {
            for (int i = 0, imax = Items.Count; i < imax; ++i)
            {
                if (Items[i] != null)
                    DestroyImmediate(Items[i].gameObject);
            }
            Items.Clear();
        }
    }
    #endregion
}
