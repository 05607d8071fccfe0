/*
 * A popup that shows a given card list. Open rejects a null or empty list with a tooltip;
 * otherwise it opens the window and passes the cards on. SetData sorts the list in place by
 * SortStr and gives that same list to the card view and to the statistics panel. OnLoad creates
 * both panels under their roots.
 */
using System.Collections.Generic;
using System.Linq;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class CardsShowUI : BaseUI
{

    public GameObject CardsViewRoot;
    public GameObject CardsInfoRoot;

    private CardsViewPanel _cardViewPanel;
    private StageCardsInfoPanel _cardsInfo;

    #region 列表排序
    /// <summary>
    /// Comma-separated sort keys passed to CardUtil.CustomSort; they can be edited in the
    /// inspector.
    /// </summary>
    [TextArea]
    public string SortStr = "grade_rev,cost_rev,upgrade_rev,color,cpoint,type,kind,group,id";
    #endregion list排序
    public CardsShowUI()
    {
    }

    public static void Open(List<Card> cards)
    {
        if (cards == null || cards.Count <= 0)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.Card_Datas_Empty);
            return;
        }

        CardsShowUI cardShowUI = Singleton<UIManager>.Instance.OpenUI(UIType.CardsShowUI) as CardsShowUI;
        if(cardShowUI != null)
        cardShowUI.SetData(cards);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        _cardViewPanel = CardsViewPanel.Create(CardsViewRoot, 0);
        _cardsInfo = StageCardsInfoPanel.Create(CardsInfoRoot);
    }
    public override void Close(System.Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
        // The sub-panels close along with the window, and the stats panel drops its card list when
        // it closes.
        _cardViewPanel.ClosePanel(true);
        _cardsInfo.ClosePanel(true);
    }

    public void SetData(List<Card> cards)
    {
        CardUtil.CustomSort(cards, SortStr);
        if (Singleton<UIManager>.Instance.GetCurUI(UIType.ExpeditionUI) != null)
        {
            _cardViewPanel.SetStatus((int)CardsViewPanel.EDIT_STATUE.Normal2);
        }
        else
        {
            _cardViewPanel.SetStatus((int)CardsViewPanel.EDIT_STATUE.Normal);
        }
        _cardViewPanel.SetData(cards);
        _cardsInfo.SetData(cards);
    }
}
