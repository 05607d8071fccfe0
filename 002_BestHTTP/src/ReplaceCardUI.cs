/*
 * Lets the player fill an expedition deck that is below the level limit. Init and every
 * UPDATE_CARD event run ShowData. When the card list equals the limit, ShowData shows a tip and
 * closes the screen. Otherwise it fills a CardsInfoPanel with the current list and shows
 * candidates from GetCardRelick in up to three slots. Tapping a slot sends EXPEDITION_SELECT_CARD
 * with that card's Uid, unless the deck is already full. The list field is shared between ShowData
 * and the slot handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReplaceCardUI : BaseUI
{
    OneCardItem card1;
    OneCardItem card2;
    OneCardItem card3;

    public GameObject ob1;
    public GameObject ob2;
    public GameObject ob3;
    public GameObject CardsInfoRoot;

    private CardsInfoPanel _cardsInfo;

    public GameObject show1;
    public GameObject show2;

    //记录下回收英雄id
    List<Card> list;


    #region Override Func

    public override void Init()
    {
        base.Init();

        UpdateUI();
    }

    //添加监听
    public override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener(MSG_EXPEDITION.UPDATE_CARD.ToString(), ShowData);
    }

    //移除监听
    public override void ReleaseListner()
    {
        base.ReleaseListner();

        Messenger.RemoveListener(MSG_EXPEDITION.UPDATE_CARD.ToString(), ShowData);
    }

    //界面组件绑定
    public override void OnLoad()
    {
        base.OnLoad();
        // The info panel is created on load and closed in Close, after the base close.
        _cardsInfo = CardsInfoPanel.Create(CardsInfoRoot);
        //各种实力赋值

        if (card1 == null)
        {
            // The null checks mean each slot gets its OneCardItem child only once per screen
            // instance, scaled to 0.75.
            var _go = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
            card1 = ToolUtils.AddChild<OneCardItem>(ob1, _go);
            card1.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
        }
        if (card2 == null)
        {
            var _go = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
            card2 = ToolUtils.AddChild<OneCardItem>(ob2, _go);
            card2.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
        }
        if (card3 == null)
        {
            var _go = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
            card3 = ToolUtils.AddChild<OneCardItem>(ob3, _go);
            card3.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
        }
    }
    //界面数据刷新（显示）
    public override void UpdateUI()
    {
        base.UpdateUI();

        ShowData();
    }

    #endregion

    #region 业务函数

    //显示（如果数量已满退出界面）获取需要替换的英雄及选中的英雄
    public void ShowData()
    {
        //不需更换卡牌直接关闭界面
        int max = CardUtil.GetMaxCardCountByCurLv();
        // The screen closes only when the count equals the limit exactly.
        if (max == Singleton<ProxyExpedition>.Instance.GetCardListCount())
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ExpeditionCardFull, null);
            Invoke_Close();
            return;
        }

        //显示选中卡组信息
        var clist = Singleton<ProxyExpedition>.Instance.GetCardList();
        if (clist != null)
        {
            _cardsInfo.SetData(clist);
        }

        list = Singleton<ProxyExpedition>.Instance.GetCardRelick();
        show1.SetActive(false);
        show2.SetActive(true);
        // GetCardRelick's list must not be null here. With 0 candidates, all slots are hidden and
        // show1 replaces show2. More than 3 matches no branch, so the slot visibility from the
        // previous call stays.
        int num = list.Count;
        if (num == 0)
        {
            ob1.SetActive(false);
            ob2.SetActive(false);
            ob3.SetActive(false);
            show1.SetActive(true);
            show2.SetActive(false);
        }
        else if (num == 1)
        {
            ob1.SetActive(true);
            ob2.SetActive(false);
            ob3.SetActive(false);
            card1.SetData(list[0]);
        }
        else if (num == 2)
        {
            ob1.SetActive(true);
            ob2.SetActive(true);
            ob3.SetActive(false);
            card1.SetData(list[0]);
            card2.SetData(list[1]);
        }
        else if (num == 3)
        {
            ob1.SetActive(true);
            ob2.SetActive(true);
            ob3.SetActive(true);
            card1.SetData(list[0]);
            card2.SetData(list[1]);
            card3.SetData(list[2]);
        }
    }

    public void Invoke_Card1()
    {
        // These handlers index the list saved by the last ShowData, so a slot's button must only
        // be reachable while that slot is shown.
        Invoke_CardClick(list[0].Uid);
    }
    public void Invoke_Card2()
    {
        Invoke_CardClick(list[1].Uid);
    }
    public void Invoke_Card3()
    {
        Invoke_CardClick(list[2].Uid);
    }

    public void Invoke_CardClick(uint id)
    {
        //英雄数量已超出界限
        int max = CardUtil.GetMaxCardCountByCurLv();
        // The deck count is checked again on tap, since it may have reached the limit after the
        // screen opened.
        if (max == Singleton<ProxyExpedition>.Instance.GetCardListCount())
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ExpeditionCardFull, null);
            return;
        }
        Singleton<ProxyExpedition>.Instance.EXPEDITION_SELECT_CARD(id);
    }

    public void Invoke_Check()
    {
        // The local list shadows the field, so viewing the deck leaves the candidate list
        // untouched.
        var list = Singleton<ProxyExpedition>.Instance.GetCardList();
        if (list != null && list.Count > 0)
        {
            CardsShowUI.Open(list);
        }
    }

    public override void Close(System.Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
        _cardsInfo.ClosePanel();
    }

    #endregion
}
