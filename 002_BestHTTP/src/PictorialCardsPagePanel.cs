/*
 * Shows the album's filtered cards as swipeable pages of 10. UpdateUI asks PictorialUI for the
 * filtered cards, sorts them by the listed keys, returns to the first page and gives the pages to
 * ScrollFlow. OnPageChange then sets the arrow buttons and the page label. A filter-change message
 * redraws the list and is the only path that shows the no-result tip.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

public class PictorialCardsPagePanel : UISinglePanel
{
    public UIScrollFlow ScrollFlow;

    public Button LeftBtn;

    public Button RightBtn;

    public Text PageText;

    private bool isScreenTip;

    public const int PageCardCount = 10;

    private List<Card> _cards;

    private PictorialUI _pictorialUI;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_CARD.MSG_PICTORIAL_CARD_SCREEN_CHANGE.ToString(), this.OnScreenChange);
    }
    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_CARD.MSG_PICTORIAL_CARD_SCREEN_CHANGE.ToString(), this.OnScreenChange);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        _pictorialUI = _baseUI as PictorialUI;
        ScrollFlow.PageView.OnPageChanged += OnPageChange;
        LeftBtn.onClick.AddListener(Invoke_Left);
        RightBtn.onClick.AddListener(Invoke_Right);
    }

    public override void Init()
    {
        base.Init();
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        _cards = _pictorialUI.GetCardsByFilter();
        CardUtil.CustomSort(_cards, "color,grade_rev,cost_rev,cpoint,upgrade_rev,type,kind,group,id");
        // Jumps to page 0 without animation, since the old page index may not exist in the new
        // list.
        ScrollFlow.PageView.pageTo(0, false);
        ScrollFlow.SetData(ToolUtils.Split<Card>(_cards, PageCardCount));
        OnPageChange(ScrollFlow.PageView.CurPageIndex);


        if (_cards.Count <= 0 && isScreenTip)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip_2, TextUtil.Search_No_Result, null);
        }
    }

    private void OnPageChange(int index)
    {
        bool left = index > 0;
        // With 3 pages, index 0 hides Left and shows Right. Index 2 shows Left and hides Right,
        // because 2 < 2 is false, and the label gets NumFormat1(3, 3).
        bool right = index < ScrollFlow.PageView.pageCount - 1;
        LeftBtn.gameObject.SetActive(left);
        RightBtn.gameObject.SetActive(right);
        PageText.text = TextUtil.NumFormat1(index + 1, ScrollFlow.PageView.pageCount);
    }

    private void OnScreenChange()
    {
        // The flag is true only during this UpdateUI, so opening the panel with no cards shows no
        // tip.
        isScreenTip = true;
        UpdateUI();
        isScreenTip = false;
    }

    /// <summary>
    /// 上一页
    /// </summary>
    private void Invoke_Left()
    {
        ScrollFlow.PageView.pageTo(ScrollFlow.PageView.CurPageIndex - 1,true);
    }

    /// <summary>
    /// 下一页
    /// </summary>
    private void Invoke_Right()
    {
        ScrollFlow.PageView.pageTo(ScrollFlow.PageView.CurPageIndex + 1, true);
    }
}
