/*
 * Displays cards received as rewards and can send a break request for them on closing. CardDisplay
 * looks up each rewarded card by uid. It shows the cards either in a scrolling list or as
 * instantiated prefabs, and stores the close callback. Invoke_Close works in two presses: while
 * isBreak is set, it only sends the auto-break request and clears the list. The next press closes
 * the UI, hides the effect and runs the callback.
 */
using System.Collections.Generic;
using UnityEngine;
using MSG;

/// <summary>
/// 发牌动画
/// </summary>
public class OpenCardAwardUI : BaseUI
{
    public DynamicInfinityScrollView awardDy;
    public Transform multiCardTrans;                    //多张牌
    public Transform singleCardTrans;                   //一张牌
    public Transform cardParents;
    public GameObject prefab;
    public GameObject texiao;

    private System.Action getCallback;
    /// <summary>
    /// CardDisplay appends to Cards, and only the break branch of Invoke_Close empties it.
    /// </summary>
    List<Card> Cards = new List<Card>();
    bool isBreak;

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
    }

    public void CardDisplay(List<RewardConTent> cardList, System.Action callback)
    {
        isBreak = false;
        texiao.gameObject.SetActive(true);
        for (int i = 0, n = cardList.Count; i < n; i++)
        {
            foreach (CardConTent cardData in cardList[i].rewardcard)
            {
                Card card = Singleton<ProxyCard>.Instance.GetCardByUid(cardData.card_uid);
                Cards.Add(card);
            }
        }

        // Four or more cards use the multi-card view, otherwise the single-card view; for example,
        // two cards become two prefab instances under cardParents.
        ShowUI(Cards.Count > 3);
        if (Cards.Count > 3)
        {
            awardDy.SetDataProvider(Cards);
            awardDy.ResetUI();
        }
        else
        {
            ToolUtils.DestroyChildren(cardParents);

            for (int i = 0; i < Cards.Count; i++)
            {
                GameObject obj = Instantiate(prefab);
                ToolUtils.SetParentAndReset(obj.transform, cardParents);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                CardAwardItem item = obj.GetComponent<CardAwardItem>();
                item.SetData(Cards[i]);
            }
        }
        // isBreak is true whenever at least one card was added, because GetAllUids returns one uid
        // per card.
        isBreak = GetAllUids(Cards).Count > 0;
        getCallback = callback;
    }

    void AutoBreak(List<Card> autoCards)
    {
        List<uint> cardIds = GetAllUids(autoCards);
        if (cardIds.Count > 0)
        {
            // The request is sent only when GetAutoBreakCards returned at least one card.
            Singleton<ProxyCard>.Instance.MSG_CARDBREAKCARD_REQ(cardIds, BreakCardReqMsg.type.BREAK_ALL);
        }
    }

    private List<uint> GetAllUids(List<Card> autoCards)
    {
        List<uint> uids = new List<uint>();
        for (int i = 0, count = autoCards.Count; i < count; i++)
        {
            uids.Add(autoCards[i].Uid);
        }
        return uids;
    }

    void ShowUI(bool isShow)
    {
        multiCardTrans.gameObject.SetActive(isShow);
        singleCardTrans.gameObject.SetActive(!isShow);
    }

    /// <summary>
    /// 关闭Close按钮回调（在有再一次需求‘回收’）
    /// </summary>
    public override void Invoke_Close()
    {
        if (isBreak)
        {
            AutoBreak(Singleton<ProxyCard>.Instance.GetAutoBreakCards(Cards));
            isBreak = false;
            Cards.Clear();
            return;
        }
        base.Invoke_Close();
        texiao.gameObject.SetActive(false);
        if (getCallback != null)
        {
            getCallback();
        }
    }

}
