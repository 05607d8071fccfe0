/*
 * Shows the cards from an opened pack, grouped into one scroll row per card id. On close it sends
 * an auto-break request and triggers the achievement popup. Open gets the UI from UIManager and
 * calls SetData. The close callback is not called here; it is passed along with the achievement
 * broadcast.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CardPackResultUI : BaseUI
{
    public DynamicInfinityScrollView InfinityScrollView;
    [TextArea]
    public string SortStr;
    private List<Card> _cards;
    private System.Action _closeCallBack;
    private Dictionary<int, List<Card>> cardDic = new Dictionary<int, List<Card>>();
    private List<List<Card>> addCards = new List<List<Card>>();

    public static void Open(List<Card> cards, System.Action onClose)
    {
        CardPackResultUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.CardPackResultUI) as CardPackResultUI;
        if (ui != null)
        {
            ui.SetData(cards, onClose);
        }
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        InfinityScrollView.ResetUI();
        // The cards that ProxyCard marks for auto-break are sent as one BREAK_ALL request of their
        // uids, and no request is sent when none are marked. _cards is nulled afterwards, so a
        // repeated close does not send the request again.
        if (_cards != null)
        {
            AutoBreak(Singleton<ProxyCard>.Instance.GetAutoBreakCards(_cards));
        }
        _cards = null;
        //打开成就界面
        Messenger.Broadcast<System.Action>(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_POP.ToString(),_closeCallBack);
    }
    

    public override void AddListener()
    {
        base.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }


    public void SetData(List<Card> cards, System.Action onClose)
    {
        _closeCallBack = onClose;
        _cards = cards;
        // _cards and cards are the same list, so sorting by SortStr also orders the loop below.
        // Example: ids 7, 5, 7 become two groups, one holding both id-7 cards and one holding the
        // id-5 card. Each group becomes one scroll row, whose count CardPackItem shows.
        CardUtil.CustomSort(_cards, SortStr);
        cardDic.Clear();
        addCards.Clear();

        foreach (var card in cards)
        {
            if (!cardDic.ContainsKey(card.card.id))
            {
                cardDic.Add(card.card.id, new List<Card>());
            }
            cardDic[card.card.id].Add(card);
        }
        OpenCardClip(cardDic.Values.ToList());     
    }

    private void AutoBreak(List<Card> autoCards)
    {
        var uids = GetAllUids(autoCards);
        if (uids.Count > 0)
        {
            Singleton<ProxyCard>.Instance.MSG_CARDBREAKCARD_REQ(uids, MSG.BreakCardReqMsg.type.BREAK_ALL);
        }
    }

    private List<uint> GetAllUids(List<Card> autoCards)
    {
        var uids = new List<uint>();
        for (int i = 0, imax = autoCards.Count; i < imax; i++)
        {
            uids.Add(autoCards[i].Uid);
        }
        return uids;
    }

    private void OpenCardClip(List<List<Card>> openCards)
    {
        InfinityScrollView.SetDataProvider(openCards);
        InfinityScrollView.ResetUI();
    }
}
