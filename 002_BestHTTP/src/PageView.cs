/*
 * Snaps a horizontal ScrollRect to evenly spaced page positions. Init divides the scrollable width
 * into pages and snaps to the current one. The drag handlers record where a drag began and, on
 * release, choose a target page from how far the content moved; Update then eases the content
 * toward that target. Page changes go to OnPageChanged and are mirrored on the optional
 * ToggleContainer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;

/// <summary>
/// ScrollRect的Content给一个gridView,RectMask2D作为区域裁剪
/// </summary>
public class PageView : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{

    ScrollRect scrollRect;

    /// <summary>
    /// Content x for each page: 0 for the first page, then gridWidth more negative for each page
    /// after it.
    /// </summary>
    List<float> posList = new List<float>();
    int currentPageIndex = -1;
    public int CurPageIndex { get { return currentPageIndex; } }

    //限制只能滑动一页
    [Header("只能滑动一页")]
    public bool LimitOnePage = false;
    public ToggleContainer ToggleContainer;

    float targethorizontal = 0;
    public Action<int> OnPageChanged;

    public int pageCount { get { return posList.Count; } }

    bool startMove;
    Vector2 startDragPos;
    float moveSpeed;
    float gridWidth = 0;
    /// <summary>
    /// Stays false while Init runs, so the first snap jumps instead of animating.
    /// </summary>
    bool init = false;

    public void Init(int itemCount)
    {
        init = false;
        if (scrollRect == null)
            scrollRect = transform.GetComponent<ScrollRect>();
        // Inertia is off so a released drag stops where it was let go, and the snap takes over.
        scrollRect.inertia = false;

        posList.Clear();
        if (itemCount > 0)
        {
            // For example, content 1500 wide in a 500 viewport with 3 pages gives w = 1000,
            // gridWidth 500 and positions 0, −500, −1000. A single page gets gridWidth 0.
            float w = scrollRect.content.rect.width - scrollRect.viewport.rect.width;
            gridWidth = itemCount > 1 ? w / (itemCount - 1) : 0;
            for (int i = 0; i < itemCount; i++)
            {
                if (i > 0)
                    posList.Add(-i * gridWidth);
                else
                    posList.Add(0);
            }
        }

        if (this.ToggleContainer != null)
            this.ToggleContainer.CreateItems(itemCount, (index) =>
            {
                pageTo(index);
            });

        // A zero-length simulated drag snaps, without animation, to the current page clamped into
        // range, or to page 0 the first time.
        OnBeginDrag(null);
        OnEndDrag(null);
        if (this.ToggleContainer != null)
            this.ToggleContainer.NotifyToggleOn(CurPageIndex);
        init = true;

    }

    void Update()
    {
        if (startMove)
        {
            // Eases with a 0.1 second smooth time and snaps once within 0.02; y and z are forced
            // to 0.
            float x = Mathf.SmoothDamp(scrollRect.content.anchoredPosition3D.x, targethorizontal, ref moveSpeed, 0.1f);
            scrollRect.content.anchoredPosition3D = new Vector3(x, 0, 0);
            if (Mathf.Abs(x - targethorizontal) < 0.02f)
            {
                scrollRect.content.anchoredPosition3D = new Vector3(targethorizontal, 0, 0);
                startMove = false;
            }
        }
    }

    /// <summary>
    /// An out-of-range index only logs a warning.
    /// </summary>
    public void pageTo(int index, bool tween = true)
    {
        if (index >= 0 && index < posList.Count)
        {
            if (tween)
            {
                targethorizontal = posList[index];
                SetPageIndex(index);
                moveSpeed = 0;
                startMove = true;
            }
            else
            {
                targethorizontal = posList[index];
                scrollRect.content.anchoredPosition3D = new Vector3(targethorizontal, 0, 0);
                // The position is written directly, and onValueChanged is invoked so listeners see
                // the jump at once.
                if (scrollRect.onValueChanged != null)
                    scrollRect.onValueChanged.Invoke(scrollRect.normalizedPosition);
                SetPageIndex(index);
                moveSpeed = 0;
                startMove = false;
            }
        }
        else
        {
            RENMERIODebuger.LogWarning("页码不存在");
        }
    }

    void SetPageIndex(int index)
    {
        // Listeners are notified only when the page actually changes.
        if (currentPageIndex != index)
        {
            currentPageIndex = index;
            if (this.ToggleContainer != null)
                this.ToggleContainer.NotifyToggleOn(currentPageIndex);
            if (OnPageChanged != null) OnPageChanged(index);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        startMove = false;
        startDragPos = scrollRect.content.anchoredPosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        float _currX = scrollRect.content.anchoredPosition.x;
        if (posList.Count > 0)
        {
            int index = 0;
            // Three cases, for gridWidth 500 on page 1 (x −500). Dropping at −780 moves 280, which
            // is at least 250, so the nearest position wins: page 2. Dropping at −560 moves 60,
            // between 50 and 250, so it steps one page in the drag direction: page 2. A move under
            // 50 stays on page 1.
            if (Mathf.Abs(_currX - startDragPos.x) >= gridWidth * 0.5f)
            {
                float min = 0;
                for (int i = 0; i < posList.Count; i++)
                {
                    float f = Mathf.Abs(posList[i] - _currX);
                    // On a tie the lower index is kept.
                    if (i == 0) min = f;
                    if (f < min)
                    {
                        index = i;
                        min = f;
                    }
                }
            }
            else if (Mathf.Abs(_currX - startDragPos.x) >= gridWidth * 0.1f)
            {
                if (_currX > startDragPos.x)
                {
                    index = currentPageIndex - 1;
                }
                else
                {
                    index = currentPageIndex + 1;
                }
            }
            else
            {
                index = Mathf.Clamp(currentPageIndex, 0, posList.Count - 1);
            }
            // Caps the change at one page either way from the current page.
            if (LimitOnePage)
            {
                int fromIndex = Mathf.Clamp(currentPageIndex, 0, posList.Count - 1);
                int shift = index - fromIndex;
                shift = Mathf.Clamp(shift, -1, 1);
                pageTo(fromIndex + shift, init);
            }
            else
            {
                pageTo(index, init);
            }
        }
    }
}
