/*
 * Shows every tournament rank as a preview, three per page, in a paged scroll flow. UpdateUI gets
 * the previews from RankUtil, GetDatas splits them into pages, and the flow is reset to page 0.
 * The arrow buttons move one page at a time. Each page change updates the arrows, so the left
 * arrow is hidden on the first page and the right arrow on the last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankPreviewUI : BaseUI
{
    /// <summary>
    /// Page size, shared with the page item classes, which create this many slots.
    /// </summary>
    public const int PageCount = 3;

    public UIScrollFlow ScrollFlow;
    public GameObject LeftArrows;
    public GameObject RightArrows;

    private int PageIndex;

    public override void AddListener()
    {
        base.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }

    public override void Init()
    {
        base.Init();

        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // Subscribed in OnLoad so that the arrow state follows every page change, whether it comes
        // from a swipe or an arrow button.
        ScrollFlow.PageView.OnPageChanged += OnPageChange;
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        List<RankPreview> ranks = RankUtil.GetRanksPreview();
        SetPageItemDatas(ranks);
    }

    public void SetPageItemDatas(List<RankPreview> ranks)
    {
        Debug.LogError("长度：" + GetDatas(ranks).Count);
        // GetDatas runs twice: once for the logged page count and once for the data that is set.
        ScrollFlow.SetData(GetDatas(ranks));
        ScrollFlow.PageView.pageTo(0, true);
    }

    /// <summary>
    /// 将数据分成一页3个
    /// </summary>
    private List<List<RankPreview>> GetDatas(List<RankPreview> datas)
    {
        List<List<RankPreview>> list = new List<List<RankPreview>>();

        int index = 0;
        int len = datas.Count;
        for (int i = 0; i < len; i++)
        {
            // A new page starts at every multiple of PageCount. For example, 7 previews give pages
            // of sizes 3, 3 and 1, with indexes 0 to 2.
            if (i % PageCount == 0)
            {
                list.Add(new List<RankPreview>());
                index = i / PageCount;
            }
            list[index].Add(datas[i]);
        }

        return list;
    }

    /// <summary>
    /// 向左滑动
    /// </summary>
    public void Invoke_Left()
    {
        int index = ScrollFlow.PageView.CurPageIndex;
        ScrollFlow.PageView.pageTo(index - 1, true);
    }

    /// <summary>
    /// 向右滑动
    /// </summary>
    public void Invoke_Right()
    {
        int index = ScrollFlow.PageView.CurPageIndex;
        ScrollFlow.PageView.pageTo(index + 1, true);
    }

    private void _UpdateBtns()
    {
        int index = ScrollFlow.PageView.CurPageIndex;
        int pageCount = ScrollFlow.PageView.pageCount;

        // On a single page, index 0 with pageCount 1 hides both arrows.
        LeftArrows.gameObject.SetActive(index > 0);
        RightArrows.gameObject.SetActive(index < pageCount - 1);
    }

    private void OnPageChange(int page)
    {
        _UpdateBtns();
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        // Jumps back to the first page without animation, so reopening starts at the start.
        ScrollFlow.PageView.pageTo(0, false);
    }
}
