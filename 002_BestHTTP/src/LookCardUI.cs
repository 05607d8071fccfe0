/*
 * Backpack card browser that owns the color, page and screen panels and drives them in a fixed
 * order. OnLoad makes this their manager and loads them, Init initializes them and refreshes, and
 * UpdateUI refreshes colors and pages. It also opens details for clicked cards, handles the break
 * button and resets the screen filter.
 */
using UnityEngine;

//背包UI(浏览卡牌)                      
public class LookCardUI : BaseUI, ICardHandle, IClick<Card, bool>
{
	public CardColorPanel CardColorPanel;
	public CardsPagePanel CardsPagePanel;
	public CardsScreenPanel CardsScreenPanel;
	public CardFilterView CardFilterView;
	public GameObject ScreenBtnObj;
	public GameObject ScreenResetBtnObj;

	public override void AddListener() {
		base.AddListener();
		CardColorPanel.AddListener();
		CardsPagePanel.AddListener();
		CardsScreenPanel.AddListener();
	}

	public override void ReleaseListner() {
		base.ReleaseListner();
		CardColorPanel.ReleaseListener();
		CardsPagePanel.ReleaseListener();
		CardsScreenPanel.ReleaseListener();
	}

	public override void Init() {
		base.Init();
		CardColorPanel.Init();
		CardsPagePanel.Init();
		CardsScreenPanel.Init();

		ScreenBtnObj.SetActive(true);
		ScreenResetBtnObj.SetActive(false);


		// Init ends with a refresh, so the pages are built from the filter's starting state.
		UpdateUI();
	}

	public override void OnLoad() {
		base.OnLoad();
		CardColorPanel.SetManager(this);
		CardsPagePanel.SetManager(this);
		CardsScreenPanel.SetManager(this);

		CardColorPanel.OnLoad();
		CardsPagePanel.OnLoad();
		CardsScreenPanel.OnLoad();
	}

	public override void UpdateUI() {
		base.UpdateUI();
		CardColorPanel.UpdateUI();
		CardsPagePanel.UpdateUI();
	}

	public void Invoke_Break()
    {
        // Opens the disassemble UI only when GetCardByGrade finds at least one Grade2 card among
        // the breakable cards; otherwise it shows a tip.
        if (ToolUtils.GetCardByGrade(Singleton<ProxyCard>.Instance.GetBreakCards(), Define.CardGradeType.Grade2).Count>0)
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.DisassembleUI);
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.NoCardBreak);
        }
    }

	public void Invoke_Screen() {
		CardsScreenPanel.OpenPanel(false);
	}
	public void Invoke_Screen_Reset() {
		// Passes true for grade, cost, job, keywords and sell, and false for color, has-cards and
		// diamond, then shows the screen button again.
		CardFilterView.ResetData(false, true, true, true, true, false, true, false);
		ScreenBtnObj.SetActive(true);
		ScreenResetBtnObj.SetActive(false);
	}

	public void OnClick(Card card, bool once)
    {
        if (CardUtil.IsEmpty(card))
        {
            return;
        }
		CardDetailUI.Open(card,false);
        // After the detail view opens, ProxyCard.RemoveNewCard is called with the card's id.
        Singleton<ProxyCard>.Instance.RemoveNewCard((uint)card.card.id);
    }
}
