/*
 * Shows the filtered cards in pages. UpdateUI takes the list from the shared CardFilterView, sorts
 * it by SortStr, splits it into chunks of PageCardCount and hands them to the scroll flow,
 * starting again at the first page. Page changes update the arrow buttons and the page label. The
 * screen-change message triggers a refresh that may show a no-result tip.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*
 * 浏览卡牌
 */
public class CardsPagePanel : UISinglePanel, ICardPage {

	public UIScrollFlow ScrollFlow;
	public Button LeftBtn;
	public Button RightBtn;
	public Text PageText;
	[TextArea]
	public string SortStr;//排序表达式

    /// <summary>
    /// True only during the UpdateUI call made from OnScreenChange, so the empty-result tip appears
    /// after a screen change and not on plain refreshes.
    /// </summary>
    private bool isScreenTip;

    private List<Card> _cards;
	private CardFilterView _cardFilterView;

	[Header("一页显示卡牌数量")]
	public int PageCardCount = 6;//一页显示数量

	public override void AddListener() {
		base.AddListener();
		Messenger.AddListener(MSG_CARD.MSG_CARD_SCREEN_CHANGE.ToString(), OnScreenChange);
		Messenger.AddListener(MSG_CARD.MSG_CARD_REMOVE.ToString(), UpdateUI);
	}

	public override void ReleaseListener() {
		base.ReleaseListener();
		Messenger.RemoveListener(MSG_CARD.MSG_CARD_SCREEN_CHANGE.ToString(), OnScreenChange);
		Messenger.RemoveListener(MSG_CARD.MSG_CARD_REMOVE.ToString(), UpdateUI);
	}

	public override void OnLoad() {
		base.OnLoad();
		// Without the filter view, the page-change and button hooks are never set up.
		_cardFilterView = _baseUI.GetComponent<CardFilterView>();
		if (_cardFilterView == null) {
			RENMERIODebuger.LogError(this.GetType() + "/ OnLoad() / _cardFilterView == null");
			return;
		}

		ScrollFlow.PageView.OnPageChanged += OnPageChange;

		LeftBtn.onClick.AddListener(Invoke_Left);
		RightBtn.onClick.AddListener(Invoke_Right);
	}

	public override void UpdateUI() {
		base.UpdateUI();

		_cards = _cardFilterView.GetCardsByFilter();
        CardUtil.CustomSort(_cards, SortStr);

		// Jumps back to the first page without animation before the new pages replace the old
		// ones.
		ScrollFlow.PageView.pageTo(0, false);
		ScrollFlow.SetData(ToolUtils.Split<Card>(_cards, PageCardCount));
		OnPageChange(ScrollFlow.PageView.CurPageIndex);
        if (_cards.Count <= 0 && isScreenTip)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip_2, TextUtil.Search_No_Result);
        }
	}

	private void OnPageChange(int index) {
		bool isShowLeft = index > 0;
		// Example: with 3 pages, index 0 hides the left arrow and shows the right one, and index 2
		// hides the right one. The label gets the 1-based index and the page count.
		bool isShowRight = index < ScrollFlow.PageView.pageCount - 1;
		LeftBtn.gameObject.SetActive(isShowLeft);
		RightBtn.gameObject.SetActive(isShowRight);
		PageText.text = TextUtil.NumFormat1(index + 1, ScrollFlow.PageView.pageCount);
	}

	private void OnScreenChange() {
        //右上角放大镜图标点击会触发一次该函数 需要过滤掉
	    isScreenTip = true;
		UpdateUI();
        isScreenTip = false;
	}

	//手动触发。点击左右时，触发翻页
	private void Invoke_Left() {
		// The arrows are hidden at either end, so these steps stay within the page range when
		// pressed through the UI.
		ScrollFlow.PageView.pageTo(ScrollFlow.PageView.CurPageIndex - 1, true);
	}
	private void Invoke_Right() {
		ScrollFlow.PageView.pageTo(ScrollFlow.PageView.CurPageIndex + 1, true);
	}

	/// <summary>
	/// CardPageItem reads this through ICardPage to decide how many slots to create.
	/// </summary>
	public int GetPageCount()
	{
		return PageCardCount;
	}
}
