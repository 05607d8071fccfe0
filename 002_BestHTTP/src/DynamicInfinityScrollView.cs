/*
 * Recycles a fixed pool of cell objects inside a ScrollRect, so a list of any length shows only
 * the cells that overlap the mask. SetDataProvider runs the whole pipeline: one-time setup sizes
 * the pool, cached items are unbound, a DynamicRect is built for each data index in content space,
 * the content is resized, and UpdateRender binds free items to visible rects. Every scroll event
 * runs UpdateRender again, which frees items whose rect has left the mask and gives them to newly
 * visible indices. Rects use a y that grows downward from the content's top-left corner, which
 * matches the top-left anchors given to each clone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/***
 *任意大小Item的无限滑动列表
 *Item建议设置锚点
 * */

public class DynamicInfinityScrollView : MonoBehaviour
{
    public ScrollRect ScrollRect;
    public Mask Mask;
    public DynamicInfinityType Type;//滑动类型
    public Vector2 CellSize;//大小
    public Vector2 SpacingSize;//间距
    public int ContainCount;//一行最多几个
    public GameObject CellPrefab;//子体Render，使用此类必须继承DynamicInfinityItem
    public bool DragOnePage;//滑动一面才会出现滚动
    /// <summary>
    /// Pool size: cells per row or column, times the rows or columns needed to cover the mask plus
    /// one. It is set once in _SetUp.
    /// </summary>
    protected int mRendererCount;//显示上限
    Vector2 mMaskSize;
    /// <summary>
    /// Visible window in the same downward-y content space as the DynamicRects. Its size is the
    /// mask size, and UpdateRender moves its offset to follow the content position.
    /// </summary>
    Rect mRectMask;
    Vector2 mCellPivot;
    protected RectTransform mContent;
    /// <summary>
    /// Pool of instantiated cells. An item whose DRect is null is free for reuse.
    /// </summary>
    public List<DynamicInfinityItem> mList_items;
    /// <summary>
    /// Layout rect for each data index, keyed by that index and rebuilt on every SetDataProvider.
    /// </summary>
    Dictionary<int, DynamicRect> mDict_dRect;
    protected IList mDataProviders;
    bool mHasInit;
    /// <summary>
    /// Scroll tween started by LocateRenderItemAtIndex, or null when none is running.
    /// </summary>
    protected Coroutine m_Coroutine;

    void _SetUp()
    {
        // Runs only once until Clear resets mHasInit, so the mask size, pool size and cell pivot
        // are read on the first call only.
        if (mHasInit) return;
        mContent = ScrollRect.content;
        RectTransform maskRect = Mask.transform as RectTransform;
        mMaskSize = new Vector2(maskRect.rect.width, maskRect.rect.height);
        ScrollRect.onValueChanged.AddListener(OnScrollChange);
        // Clamping to at least 1 keeps the row and column divisions below from dividing by zero.
        ContainCount = Mathf.Max(1, ContainCount);
        // The extra row covers a partly visible row at each edge. For example, mask height 500
        // with cell 100 and spacing 20 gives ceil(500/120)+1 = 6 rows, and ContainCount 3 makes
        // that 18 cells.
        if (Type == DynamicInfinityType.Vertical)
            mRendererCount = ContainCount * (Mathf.CeilToInt(mMaskSize.y / GetBlockSizeY()) + 1);
        else
            mRendererCount = ContainCount * (Mathf.CeilToInt(mMaskSize.x / GetBlockSizeX()) + 1);
        CellPrefab.SetActive(false);
        mCellPivot = (CellPrefab.transform as RectTransform).pivot;
        mHasInit = true;
    }

    void _CacheAndHideItems(int count)
    {
        if (mList_items == null)
            mList_items = new List<DynamicInfinityItem>();

        // Never creates more cells than the pool size, and existing items are reused, not
        // destroyed.
        count = Mathf.Min(count, mRendererCount);
        for (int i = 0; i < count; i++)
        {
            DynamicInfinityItem render = null;
            if (i < mList_items.Count)
            {
                render = mList_items[i];
            }
            else
            {
                //克隆
                GameObject child = GameObject.Instantiate(CellPrefab);
                child.transform.SetParent(mContent);
                child.transform.localRotation = Quaternion.identity; ;
                child.transform.localScale = Vector3.one;
                child.layer = this.gameObject.layer;
                RectTransform rect = child.GetComponent<RectTransform>();
                //左上
                rect.anchorMin = new Vector2(0, 1);
                rect.anchorMax = new Vector2(0, 1);
                render = child.GetComponent<DynamicInfinityItem>();
                if (render == null) throw new Exception("Render must extend DynamicInfinityItem");
                mList_items.Add(render);
            }
        }

        //先隐藏
        for (int i = 0, imax = mList_items.Count; i < imax; ++i)
        {
            DynamicInfinityItem item = mList_items[i];
            // Unbinding every item, including those past count, drops references to the old rects
            // so UpdateRender treats the whole pool as free.
            item.DRect = null;
        }
    }

    void _UpdateDynmicRects(int count)
    {//生成矩阵列表

        mDict_dRect = new Dictionary<int, DynamicRect>();
        for (int i = 0; i < count; ++i)
        {
            int row;
            int col = 0;
            // Vertical lists fill each row left to right before moving down; horizontal lists fill
            // each column top to bottom before moving right. With ContainCount 3, vertical index 7
            // is row 2, column 1, so its rect starts at x = blockX, y = 2 × blockY.
            if (Type == DynamicInfinityType.Vertical)
            {
                row = i / ContainCount;
                col = i % (ContainCount);
            }
            else
            {
                row = i % ContainCount;
                col = i / ContainCount;
            }
            // Rect y is measured downward from the content top, so it can be compared directly
            // with mRectMask.
            DynamicRect dRect = new DynamicRect(col * GetBlockSizeX(), row * GetBlockSizeY(), CellSize.x, CellSize.y, i);
            mDict_dRect[i] = dRect;
        }
    }

    void _SetListRenderSize(int count)
    {

        if (this.Type == DynamicInfinityType.Vertical)
        {
            // Height is rows times block height minus one trailing spacing. For example, 10 items
            // at 3 per row with cell 100 and spacing 20 give 4 × 120 − 20 = 460.
            mContent.sizeDelta = new Vector2(mContent.sizeDelta.x, Mathf.CeilToInt(count * 1.0f / ContainCount) * GetBlockSizeY() - SpacingSize.y);
            this.mRectMask = new Rect(0, 0, mMaskSize.x, mMaskSize.y);
            // Scrolling is turned on only when the content is larger than the mask, unless
            // DragOnePage forces it on.
            ScrollRect.vertical = (mHasInit && (DragOnePage || mContent.sizeDelta.y > mMaskSize.y));
            ScrollRect.horizontal = false;
        }
        else
        {
            // Horizontal counterpart: columns times block width, minus one spacing.
            mContent.sizeDelta = new Vector2(Mathf.CeilToInt(count * 1.0f / ContainCount) * GetBlockSizeX() - SpacingSize.x, mContent.sizeDelta.y);
            this.mRectMask = new Rect(0, 0, mMaskSize.x, mMaskSize.y);
            ScrollRect.horizontal = (mHasInit && (DragOnePage || mContent.sizeDelta.x > mMaskSize.x));
            ScrollRect.vertical = false;
        }
    }

    void _UpdateChildTransformPos(GameObject child, int index)
    {
        //计算位置
        int row;
        int col = 0;
        if (Type == DynamicInfinityType.Vertical)
        {
            row = index / ContainCount;
            col = index % (ContainCount);
        }
        else
        {
            row = index % ContainCount;
            col = index / ContainCount;
        }

        // Adds the pivot offset so the cell's top-left corner lands on its block origin. A 100×100
        // cell with pivot (0.5, 0.5) at row 1, column 2 with block 120 gets (2×120+50, −120−50) =
        // (290, −170).
        Vector2 vec2_anchor;
        vec2_anchor = new Vector2();
        //左上
        vec2_anchor.x = (col) * GetBlockSizeX() + CellSize.x * mCellPivot.x;
        vec2_anchor.y = -(row) * GetBlockSizeY() - CellSize.y * (1f - mCellPivot.y);
        (child.transform as RectTransform).anchoredPosition3D = new Vector3(vec2_anchor.x, vec2_anchor.y, 0);
    }

    protected float GetBlockSizeY()
    {
        return CellSize.y + SpacingSize.y;
    }

    protected float GetBlockSizeX()
    {
        return CellSize.x + SpacingSize.x;
    }

    /// <summary>
    /// Returns the first item with no rect bound, or null when every item is in use.
    /// </summary>
    DynamicInfinityItem GetNullDynmicItem()
    {
        for (int i = mList_items.Count, j = 0; j < i; j++)
        {
            DynamicInfinityItem chd = mList_items[j];
            if (chd.DRect == null)
            {
                return chd;
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the item already showing this index, matching by Index rather than by rect reference.
    /// </summary>
    DynamicInfinityItem GetDynmicItem(DynamicRect rect)
    {
        for (int i = mList_items.Count, j = 0; j < i; j++)
        {
            DynamicInfinityItem chd = mList_items[j];
            if (chd.DRect == null) continue;
            if (rect.Index == chd.DRect.Index)
            {
                return chd;
            }
        }
        return null;
    }

    protected void UpdateRender()
    {
        if (Type == DynamicInfinityType.Vertical)
        {
            // Scrolling a vertical list down raises content y, and that value is the window's
            // distance down the content.
            mRectMask.y = mContent.anchoredPosition.y;
        }
        else
        {
            // Scrolling right makes content x negative, so it is negated to give the window's
            // distance across.
            mRectMask.x = -mContent.anchoredPosition.x;
        }


        List<DynamicRect> list_inRect = new List<DynamicRect>();
        foreach (DynamicRect dRect in mDict_dRect.Values)
        {
            // Rect.Overlaps uses strict comparisons, so a cell that only touches the mask edge
            // does not count as visible.
            if (dRect.Overlaps(mRectMask))
            {
                list_inRect.Add(dRect);
            }
        }

        // Items are freed before any are assigned, so the pool has room for rects that just became
        // visible. Contains compares references, which matches because every rect comes from the
        // same dictionary.
        for (int i = mList_items.Count, j = 0; j < i; j++)
        {
            DynamicInfinityItem chd = mList_items[j];
            //有render数据，超出范围隐藏
            if (chd.DRect != null && !list_inRect.Contains(chd.DRect))
            {
                chd.DRect = null;
            }
        }
        foreach (DynamicRect dRect in list_inRect)
        {
            if (GetDynmicItem(dRect) == null)
            {
                //必须数据是空的
                DynamicInfinityItem item = GetNullDynmicItem();
                // When no free item remains, the rect stays unbound and a message is logged.
                if (item != null)
                {//排序调整
                    item.DRect = dRect;
                    _UpdateChildTransformPos(item.gameObject, dRect.Index);
                    // Set is called only in play mode and only for indices inside the data list;
                    // in edit mode cells are positioned but not filled.
                    if (Application.isPlaying && mDataProviders != null && dRect.Index < mDataProviders.Count)
                    {
                        item.Set(mDataProviders[dRect.Index]);
                    }
                }
                else
                {
                    //越界
                    RENMERIODebuger.LogALNOZO(this.GetType() + "/GetNullDynmicItem () == null");
                }
            }
        }
    }

    public virtual void LocateRenderItemAtTarget(object target, float delay)
    {
        // IndexOf returns −1 for an object not in the list, and the clamp in
        // LocateRenderItemAtIndex turns that into index 0.
        LocateRenderItemAtIndex(mDataProviders.IndexOf(target), delay);
    }

    public virtual void LocateRenderItemAtIndex(int index, float delay = 0f)
    {
        int count = mDataProviders != null ? mDataProviders.Count : 0;
        if (index < 0 || index > count - 1)
        {
            RENMERIODebuger.LogWarning("Locate Index Error " + index);
        }
        // An out-of-range index is logged, then clamped to the first or last item.
        index = Mathf.Min(index, count - 1);
        index = Mathf.Max(0, index);
        Vector2 vec2_content = mContent.anchoredPosition;
        Vector2 vec2_tag = vec2_content;
        if (mDict_dRect.ContainsKey(index))
        {
            DynamicRect dRect = mDict_dRect[index];
            if (Type == DynamicInfinityType.Vertical)
            {
                // A rect above the window is aligned with the window top; a rect below is aligned
                // with the window bottom. With window 300–800 and rect 900–1000, content y rises
                // by 200 and the window becomes 500–1000.
                if (dRect.Rect.yMin < mRectMask.yMin)
                {
                    vec2_tag = new Vector2(vec2_content.x, vec2_content.y + dRect.Rect.yMin - mRectMask.yMin);
                }
                else if (dRect.Rect.yMax > mRectMask.yMax)
                {
                    vec2_tag = new Vector2(vec2_content.x, vec2_content.y + dRect.Rect.yMax - mRectMask.yMax);
                }
            }
            else
            {
                if (dRect.Rect.xMin < mRectMask.xMin)
                {
                    // The window x is the negated content x, so the content moves opposite to the
                    // shift the window needs.
                    vec2_tag = new Vector2(vec2_content.x + mRectMask.xMin - dRect.Rect.xMin, vec2_content.y);
                }
                else if (dRect.Rect.xMax > mRectMask.xMax)
                {
                    vec2_tag = new Vector2(vec2_content.x + mRectMask.xMax - dRect.Rect.xMax, vec2_content.y);
                }
            }
        }
        // A new request cancels any tween still running.
        if (m_Coroutine != null)
        {
            StopCoroutine(m_Coroutine);
            m_Coroutine = null;
        }
        // Coroutines cannot start on an inactive object, so that case, a zero delay and a target
        // already reached all jump at once and refresh immediately.
        if (delay <= 0 || !this.gameObject.activeInHierarchy || vec2_content == vec2_tag)
        {
            mContent.anchoredPosition = vec2_tag;
            UpdateRender();
        }
        else
        {
            m_Coroutine = StartCoroutine(TweenMoveToPos(vec2_content, vec2_tag, delay));
        }
    }

    /// <summary>
    /// Moves the content linearly from pos to v2Pos over delay seconds, one step at the end of each
    /// frame, and snaps to the target on the last step.
    /// </summary>
    protected IEnumerator TweenMoveToPos(Vector2 pos, Vector2 v2Pos, float delay)
    {
        bool runing = true;
        float passedTime = 0f;
        while (runing)
        {
            yield return new WaitForEndOfFrame();
            passedTime += Time.deltaTime;
            Vector2 vCur;
            if (passedTime >= delay)
            {
                vCur = v2Pos;
                runing = false;
                StopCoroutine(m_Coroutine);
                m_Coroutine = null;
            }
            else
            {
                vCur = Vector2.Lerp(pos, v2Pos, passedTime / delay);
            }
            mContent.anchoredPosition = vCur;
            // Stops inertial scrolling, which would otherwise keep moving the content against the
            // tween.
            if (ScrollRect.inertia) ScrollRect.StopMovement();
        }
    }

    public void ResetUI()
    {
        if (!mHasInit) return;
        Vector3 pos = mContent.anchoredPosition3D;
        // Returns to the start of the scroll axis and keeps the position on the other axis.
        if (Type == DynamicInfinityType.Vertical)
            mContent.anchoredPosition3D = new Vector3(pos.x, 0, 0);
        else
            mContent.anchoredPosition3D = new Vector3(0, pos.y, 0);
        UpdateRender();
    }

    public void OnScrollChange(Vector2 vec)
    {
        UpdateRender();
    }

    /// <summary>
    /// Reports whether the content exceeds the mask along the scroll axis, ignoring DragOnePage.
    /// </summary>
    public bool IsDrag()
    {
        bool flag = false;
        if (Type == DynamicInfinityType.Horizontal)
        {
            flag = mContent.sizeDelta.x > mMaskSize.x;
        }
        else
        {
            flag = mContent.sizeDelta.y > mMaskSize.y;
        }
        return flag;
    }

    public void SetDataProvider(IList datas)
    {
        // Order matters: items are unbound from the old rects before the rect table is rebuilt,
        // and UpdateRender runs last, once the rects and the mask window exist.
        _SetUp();
        mDataProviders = datas;
        _CacheAndHideItems(datas.Count);
        _UpdateDynmicRects(datas.Count);
        _SetListRenderSize(datas.Count);
        UpdateRender();
    }

    [ContextMenu("查看面板布局")]
    public void Repostion()
    {
        // Editor preview: rebuilds the pool from scratch and lays out a full pool of placeholder
        // entries.
        Clear();
        _SetUp();
        SetDataProvider(new int[mRendererCount]);
    }

    [ContextMenu("Clear")]
    public void Clear()
    {
        // Resetting mHasInit makes the next _SetUp read the mask and pool size again.
        // DestroyImmediate also works in edit mode.
        mHasInit = false;
        if (mList_items != null)
        {
            for (int i = 0, j = mList_items.Count; i < j; i++) if (mList_items[i] != null) DestroyImmediate(mList_items[i].gameObject);
            mList_items.Clear();
        }
    }
}

/// <summary>
/// Cell rectangle in content space, with y growing downward, paired with the data index it
/// represents.
/// </summary>
public class DynamicRect
{
    Rect mRect;
    public int Index;

    public DynamicRect(float x, float y, float width, float height, int index)
    {
        this.Index = index;
        this.mRect = new Rect(x, y, width, height);
    }

    public Rect Rect
    {
        get { return mRect; }
    }

    public bool Overlaps(DynamicRect otherRect)
    {
        return this.mRect.Overlaps(otherRect.mRect);
    }

    public bool Overlaps(Rect otherRect)
    {
        return this.mRect.Overlaps(otherRect);
    }

    public override string ToString()
    {
        return string.Format("index:{0},x:{1},y:{2},w:{3},h:{4}", Index, mRect.x, mRect.y, mRect.width, mRect.height);
    }
}
