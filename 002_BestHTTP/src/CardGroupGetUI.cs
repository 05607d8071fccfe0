/*
 * Shows the cards of one card group and lets the player start a match with it. The static Open
 * refuses empty groups with a tooltip. Otherwise it opens the window and passes the group id and
 * cards to SetData, which sorts them and hands them to a CardsViewPanel built in OnLoad.
 * Invoke_Match sends the match request. When the start-match success message arrives, the window
 * opens the match screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardGroupGetUI : BaseUI
{
    public GameObject CardsViewRoot;

    private CardsViewPanel _cardViewPanel;
    private int _cardGroupId;

    [TextArea]
    public string SortStr = "grade_rev,cost_rev,upgrade_rev,color,cpoint,type,kind,group,id";

    public static void Open(int cardGroupId)
    {
        var cards = Singleton<ProxyCard>.Instance.GetGroupCards(cardGroupId);
        // A null or empty group stops here with a tooltip, and the window is never opened.
        if (cards == null || cards.Count <= 0)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.Card_Datas_Empty);
            return;
        }

        var ui = Singleton<UIManager>.Instance.OpenUI(UIType.CardGroupGetUI) as CardGroupGetUI;
        if (ui != null)
        {
            ui.SetData(cardGroupId, cards);
        }
    }


    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_UI.MSG_UI_START_MATCH_SUCCESS.ToString(), OnStartMatchSuccess);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_UI.MSG_UI_START_MATCH_SUCCESS.ToString(), OnStartMatchSuccess);
    }

    public override void OnLoad()
    {
        base.OnLoad();

        _cardViewPanel = CardsViewPanel.Create(CardsViewRoot);
    }

    public override void Close(System.Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);

        // The card panel is closed together with the window so it does not stay open on its own.
        _cardViewPanel.ClosePanel(true);
    }

    public void SetData(int cardGroupId, List<Card> cards)
    {
        _cardGroupId = cardGroupId;

        // Sorts the caller's list in place by the comma-separated keys in SortStr before display.
        CardUtil.CustomSort(cards, SortStr);

        _cardViewPanel.SetStatus(0);
        _cardViewPanel.SetData(cards);
    }

    public void Invoke_Match()
    {
        var nowCount = Singleton<ProxyCard>.Instance.GetGroupCards(this._cardGroupId).Count;
        var lv = SummonerExpConfig.FindsummonerexpById(Singleton<ProxyUser>.Instance.SyncCharMsg.level, true);

        // When GlobalValue.CardLimit is anything but 1, the match request is sent without a size
        // check.
        if (GlobalValue.CardLimit != 1)
        {
            Singleton<ProxyRoom>.Instance.MSG_START_MATCH_REQ((uint) _cardGroupId, MSG.BATTLE_TYPE.BattleType_Match);
        }
        else
        {
            // With the limit on, the group needs at least max_card_num cards for the player's
            // level. For example, with a maximum of 30 and 25 cards, only a tooltip showing 30
            // appears.
            if (nowCount >= lv.max_card_num)
            {
                 Singleton<ProxyRoom>.Instance.MSG_START_MATCH_REQ((uint)_cardGroupId, MSG.BATTLE_TYPE.BattleType_Match);
            }
            else
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, string.Format(TextUtil.MatchCardGroupTip, lv.max_card_num));
            }
        }
    }

    public void OnStartMatchSuccess()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.MatchUI);
        Messenger.Broadcast(Define.StartEnterMatch_Notify);
    }
}
