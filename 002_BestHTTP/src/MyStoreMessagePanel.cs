/*
 * Shows the player's own card store: a create-store state when ProxyStore has no shop data,
 * otherwise the shop's name, id, remaining time and a two-page card grid. UpdateUI is the hub.
 * Init and every store message (create, change, card sync, a matching purchase) call it, and it
 * re-reads the shop, rebuilds the grid through GridShowDisplay and keeps the user on the same
 * page. PagingIndex, the arrows and the scroll callback together track which of the two pages is
 * visible. Renewal goes through BuyVolumeu, whose confirmation runs EntryByCoupon to send the
 * renew request.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MyStoreMessagePanel : UISinglePanel
{
    public       Transform RestTrans;
    public       Transform BussTrans;
    private      PersonShop              _personShop;
    public       Canvas MyStoreCanvas;
    public       Text                    CloseTipText;
    public       Button                  CreateStoreBtn;
    public       Button                  RenewStoreBtn;

    public       Text                    ShopName;
    public       Text                    ShopID;
    public       Text                    EffectiveTime;
    public UIScrollFlow UIScroll;

    /// <summary>
    /// Page the grid is on, 0 or 1; UpdateUI reads it to return to the same page after a refresh.
    /// </summary>
    private      int                     PagingIndex;
    public       int                     PageCardCount = 8;
    public       Transform               LeftArrows;
    public       Transform               RightArrows;

    [Header("规则个数")]
    public int RuleNum = 2;
    /// <summary>
    /// Sorted and padded card list last built by GridShowDisplay; the no-shop branch of UpdateUI
    /// leaves it unchanged.
    /// </summary>
    List<PersonCard> cards    = new List<PersonCard>();

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_STORE.CREATE_STORE.ToString(), Create_Store_Success_Notify);
        Messenger.AddListener(MSG_STORE.SELF_STORE_CHANGE.ToString(), MySelf_Store_Change_Notify);
        Messenger.AddListener(MSG_STORE.STORE_SYNC_CARD.ToString(), Sync_Card_Shop);
        Messenger.AddListener(MSG_STORE.BUY_STORE_CARD.ToString(), Buy_StoreCard_Success_Notify);
        Messenger.AddListener(MSG_STORE.UPDTATE_STORE_CARDS.ToString(), Sync_Card_Shop);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();

        Messenger.RemoveListener(MSG_STORE.CREATE_STORE.ToString(), Create_Store_Success_Notify);
        Messenger.RemoveListener(MSG_STORE.SELF_STORE_CHANGE.ToString(), MySelf_Store_Change_Notify);
        Messenger.RemoveListener(MSG_STORE.STORE_SYNC_CARD.ToString(), Sync_Card_Shop);
        Messenger.RemoveListener(MSG_STORE.BUY_STORE_CARD.ToString(), Buy_StoreCard_Success_Notify);
        Messenger.RemoveListener(MSG_STORE.UPDTATE_STORE_CARDS.ToString(), Sync_Card_Shop);
    }

    public override void Init()
    {
        base.Init();
        PagingIndex = 0;

        // Assumes the owning UI is a PersonalStoreUI; the store canvas sorts three orders above it
        // so it draws on top.
        PersonalStoreUI personalStore = _baseUI as PersonalStoreUI;
        MyStoreCanvas.sortingOrder = personalStore.Canvas.sortingOrder + 3;
        MyStoreCanvas.sortingLayerName = "UI";
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        // Both arrows start hidden; the paging call at the end turns one on only when there is
        // more than one page.
        LeftArrows.gameObject.SetActive(false);
        RightArrows.gameObject.SetActive(false);

        _personShop = Singleton<ProxyStore>.Instance.GetMyShopData();
        if (_personShop == null)
        {
            //没有开店
            ShowStateInterfaceUI(true);
            CloseTipText.text = TextUtil.CreateStoreTip;
            ShowBtnTip(true);
        }
        else
        {
            //已经开店
            ShowStateInterfaceUI(false);
            CreateStoreBtn.gameObject.SetActive(false);
            RenewStoreBtn.gameObject.SetActive(false);
            ShowBusiness();
        }

        // Stays on page 1 only if a second page still exists and the user was on it. Otherwise it
        // goes back to page 0; for example, 8 cards after a refresh make one page, so PagingIndex
        // resets to 0.
        if (cards.Count > PageCardCount && PagingIndex==1)
        {
            Invoke_RightMove();
        }
        else
        {
            Invoke_LeftMove();
        }
    }

    private void ShowStateInterfaceUI(bool isShow)
    {
        RestTrans.gameObject.SetActive(isShow);
        BussTrans.gameObject.SetActive(!isShow);
    }

    private void ShowBtnTip(bool isCreate)
    {
        CreateStoreBtn.gameObject.SetActive(isCreate);
        RenewStoreBtn.gameObject.SetActive(!isCreate);
    }

    private void ShowBusiness()
    {
        ShopName.text = _personShop.ShopName;
        ShopID.text = _personShop.PlayerId + string.Empty;
        UpdateEffectiveTime();
        GridShowDisplay();
    }

    private void Replenish()
    {
        // Pads cards to a whole number of pages. With PageCardCount 8, 3 cards get 5 pads (total
        // 8). 8 cards give 8 % 8 = 0, so count is 8 and a full empty page is added (total 16). 0
        // cards get 8 pads.
        int count = PageCardCount - cards.Count%PageCardCount;

        if (count == 8)
        {
            count = cards.Count == 8 ? PageCardCount : 8;
        }

        if (count == 0)
        {
            return;
        }

        for (int i = 0; i < count; i++)
        {
            // The first pad is FirstEmpty only while fewer than 10 cards exist at that moment;
            // every other pad is Empty.
            if (i==0&&cards.Count<10)
            {
                PersonCard card = PersonCard.FirstEmpty;
                cards.Add(card);
            }
            else
            {
                PersonCard card = PersonCard.Empty;
                cards.Add(card);
            }
        }
    }

    public void Invoke_LeftMove()
    {
        // ShowArrow(false) lights the right arrow, pointing toward page 1; with a single page the
        // arrows stay as UpdateUI left them.
        if (cards.Count > PageCardCount)
        {
            ShowArrow(false);
        }
        UIScroll.PageView.pageTo(0,true);

        PagingIndex = 0;
    }

    public void Invoke_RightMove()
    {
        if (cards.Count > PageCardCount)
        {
            ShowArrow(true);
        }

        UIScroll.PageView.pageTo(1, true);

        PagingIndex = 1;
    }

    public void Invoke_CardDynamic()
    {
        // Uses the same Beoverdue result that UpdateEffectiveTime displays as expired; in that
        // case renewal is offered instead of sharing.
        if (!ToolUtils.Beoverdue(_personShop.EndTime))
        {
            Invoke_Renew();
            return;
        }          

        if (Singleton<ProxyStore>.Instance.GetSelfCardShopData() == null
            || Singleton<ProxyStore>.Instance.GetSelfCardShopData().Count == 0)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.StoreNoExsitCard);
            return;
        }

        // The share message is the shop name, a tilde, then the owned card ids as formatted by
        // ToolUtils.Cardgroup2string.
        List<int> cardgroup = Singleton<ProxyStore>.Instance.GetSelfOwnCardIDDatas();
        if (cardgroup != null)
        {
            string msg = _personShop.ShopName+"~"+ToolUtils.Cardgroup2string(cardgroup);            
            ShareCardsUI shareCards = Singleton<UIManager>.Instance.OpenUI(UIType.ShareCardsUI) as ShareCardsUI;
            if (shareCards != null) shareCards.Init(_personShop,msg);
        }      
    }
    /// <summary>
    /// Exactly one arrow is shown: true shows the left arrow (page 1), false shows the right arrow
    /// (page 0).
    /// </summary>
    public void ShowArrow(bool isShow)
    {
        LeftArrows.gameObject.SetActive(isShow);
        RightArrows.gameObject.SetActive(!isShow);
        
    }

    public void Invoke_CreateStore()
    {
        CreatePersonShopUI create = Singleton<UIManager>.Instance.OpenUI(UIType.CreatePersonShopUI) as CreatePersonShopUI;
        create.CreateDispaly();
    }

    public void Invoke_EditionStore()
    {
        if (_personShop != null)
        {
            //打开店铺设置界面
            CreatePersonShopUI create = Singleton<UIManager>.Instance.OpenUI(UIType.CreatePersonShopUI) as CreatePersonShopUI;
            create.ChangeDisplay(_personShop);
        }
    }

    public void Invoke_Renew()
    {
        BuyVolumeu(EntryByCoupon);
    }

    public void Invoke_SrollView(Vector2 vect)
    {
        // A horizontal scroll position below 0.5 counts as page 0 and one at or above 0.5 as page
        // 1; with only one page nothing changes.
        if (vect.x<0.5f && cards.Count > PageCardCount)
        {
            ShowArrow(false);
            PagingIndex = 0;
        }
        else
        {
            if (vect.x >= 0.5&&cards.Count>PageCardCount)
            {
                ShowArrow(true);
                PagingIndex = 1;
            }

        }
    }

    public void Invoke_ChangeShopMsgReq()
    {
        RechristenUI serachUI = Singleton<UIManager>.Instance.OpenUI(UIType.RechristenUI) as RechristenUI;
        if (serachUI !=null)
        {
            serachUI.ChangeStoreName(_personShop);

        }

    }

    public void Invoke_RuleUI()
    {
        RankRulesUI rank = Singleton<UIManager>.Instance.OpenUI(UIType.RankRulesUI) as RankRulesUI;

        List<RankRule> rr = new List<RankRule>();
        for (int i = 1; i <= RuleNum; i++)
        {
            rr.Add(new RankRule(TextUtil.StoreRuleTitle(i), ToolUtils.Escaping(TextUtil.StoreRuleConent(i))));
        }

        rank.ShowRule(rr, TextUtil.StoreTitle);
    }

    private void BuyVolumeu(Action callback)
    {
        // One unit of item 7000001; the voucher check below uses the same id.
        ItemModel mode = new ItemModel(7000001, 1);
        bool isTick = Singleton<ProxyItem>.Instance.IsEnoughVoucher(7000001);
        // Holding a voucher skips the cost check and asks for confirmation directly. Otherwise the
        // confirmation appears only when CostCheck returns true. In both cases OK runs callback.
        if (isTick)
        {
            TooltipUI.Instance.OpenOKCancelTooltip(string.Format(TextUtil.StoreRenewTip, 3), TextUtil.OK, TextUtil.Cancel, callback, null);
            return;
        }
        bool isEnough = Singleton<AwardManager>.Instance.CostCheck(mode.Type, mode.Num, callback);
        if (isEnough)
        {
            string msg = string.Format(TextUtil.Volume_Cost_Tick_Renew_Tip, mode.Num, mode.Config.name);
            TooltipUI.Instance.OpenOKCancelTooltip(msg, TextUtil.OK, TextUtil.Cancel, callback, null);
        }
    }

    //玩家确定添加卷
    public void EntryByCoupon()
    {
        Singleton<ProxyStore>.Instance.MSG_CARD_SHOP_RENEW_REQ(_personShop.PlayerId);
    }

    private void Create_Store_Success_Notify()
    {
        UpdateUI();
    }

    private void MySelf_Store_Change_Notify()
    {
        if (_personShop != null)
        {
            // This local list shadows the cards field. When the shop exists but has no cards, an
            // open request is sent before the refresh.
            List<PersonCard> cards = Singleton<ProxyStore>.Instance.GetSelfCardShopData();
            if (cards.Count == 0)
            {
                Singleton<ProxyStore>.Instance.MSG_OPEN_CARD_SHOP_REQ(_personShop.PlayerId, null);
            }
        }

        UpdateUI();
    }

    private void Sync_Card_Shop()
    {
        UpdateUI();
    }

    private void Buy_StoreCard_Success_Notify()
    {
        if (_personShop != null)
        {
            // Refreshes only when the purchase was from this player's own shop, matched through
            // ProxyStore.buyplayerid.
            if (_personShop.PlayerId == Singleton<ProxyStore>.Instance.buyplayerid)
                UpdateUI();
        }
    }

    public void UpdateEffectiveTime()
    {
        if (_personShop == null)
        {
            return;
        }
        // While Beoverdue returns true, the remaining time is shown and this method reschedules
        // itself through TimerManager with 5. Once it returns false, the red expired text appears,
        // Store_Expiry_Notify is broadcast and the rescheduling stops.
        if (ToolUtils.Beoverdue(_personShop.EndTime))
        {
            EffectiveTime.text = ToolUtils.getTime(_personShop.EndTime.ToString());
            TimerManager.Instance.Excute(5, UpdateEffectiveTime);
        }
        else
        {
            EffectiveTime.text = "<color=red>" + TextUtil.OverdueStore2 + "</color>";
            Messenger.Broadcast(Define.Store_Expiry_Notify + "");
        }
    }

    private void GridShowDisplay()
    {

        // The list returned by ProxyStore is sorted and padded directly; no copy is made here.
        cards = Singleton<ProxyStore>.Instance.GetSelfCardShopData();
        cards.Sort();
        Replenish();

        UIScroll.SetData(_GetStores(cards));
    }

    /// <summary>
    /// Splits cards into pages of PageCardCount for UIScrollFlow; after Replenish every page is
    /// full, so 16 cards give pages 0-7 and 8-15.
    /// </summary>
    private List<List<PersonCard>> _GetStores(List<PersonCard> cards)
    {
        var tempList = new List<List<PersonCard>>();
        int tempIndex = 0;
        for (int i = 0, max = cards.Count; i < max; i++)
        {
            if (i % PageCardCount == 0)
            {
                tempList.Add(new List<PersonCard>());
                tempIndex = i / PageCardCount;
            }

            tempList[tempIndex].Add(cards[i]);
        }

        return tempList;
    }
}
