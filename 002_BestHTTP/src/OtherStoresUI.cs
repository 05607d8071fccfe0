/*
 * Shows another player's card store: the owner's name, id and head frame, a follow or unfollow
 * button, and the cards for sale split into pages of six in a UIScrollFlow. UpdateUI takes the
 * shop from ProxyStore.tempSavePersonShop and starts a two-second check in Update, which either
 * closes the UI or re-requests the shop. The store-open and card-bought messages reload the card
 * list, pad it with empty entries and page it. Friend add and remove messages refresh the follow
 * buttons. The arrow methods only move between page 0 and page 1.
 */
using System.Collections.Generic;
using MSG;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;



public class OtherStoresUI : BaseUI
{
    public const int PageStoreCount = 6;
    private List<PersonCard> cards = new List<PersonCard>();
    /// <summary>
    /// iMax is the slot count that Replenish rounds the card list up to.
    /// </summary>
    public int iMax = 6;
    public Text _ShopName;
    public Text _ShopID;
    public Text _Name;
    public UIScrollFlow ScrollFlow;
    public Transform _myheadfParent;
    private HeadAndFrameItem _myheadFrameItem;
    public Transform ArrawsTransform;
    public Transform LeftArrows;                            //左箭头
    public Transform RightArrows;                           //右箭头
    public Button FollowBtn;
    public Button NoFollowBtn;
    private int PagingIndex;
    private PersonShop _personShop;
    /// <summary>
    /// UpdateUI sets this; while it is true and a shop is set, Update runs its two-second check.
    /// </summary>
    bool checkOverdue = false;
    float timer = 0;                                        //计时器
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_STORE.OTHER_STORE_OPEN_SUCCESS.ToString(), Open_Store_Other_Notify);
        Messenger.AddListener(MSG_STORE.BUY_STORE_CARD.ToString(), Buy_StoreCard_Success_Notify);
        Messenger.AddListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), MSG_FRIEND_ADD);
        Messenger.AddListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(),MSF_FRIEND_DEL);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_STORE.OTHER_STORE_OPEN_SUCCESS.ToString(), Open_Store_Other_Notify);
        Messenger.RemoveListener(MSG_STORE.BUY_STORE_CARD.ToString(), Buy_StoreCard_Success_Notify);
        Messenger.RemoveListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), MSG_FRIEND_ADD);
        Messenger.RemoveListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(), MSF_FRIEND_DEL);
    }

    public override void Init()
    {
        base.Init();
        timer = 0;
        LeftArrows.gameObject.SetActive(false);
        RightArrows.gameObject.SetActive(true);
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        if (_myheadFrameItem == null)
        {
            _myheadFrameItem = ToolUtils.CreateItem<HeadAndFrameItem>(_myheadfParent.gameObject, string.Empty);
        }
    }

    public override void Update()
    {
        base.Update();
        if (_personShop != null)
        {
            if (checkOverdue)
            {
                timer += Time.deltaTime;
                // Subtracting 2 instead of resetting keeps the leftover time, so checks stay two
                // seconds apart; at 2.3 seconds the timer drops to 0.3.
                if (timer > 2)
                {
                    // When Beoverdue returns false for the shop's end time, a tip is shown, the UI
                    // closes and checking stops; otherwise the shop is requested again.
                    if (!ToolUtils.Beoverdue(_personShop.EndTime))
                    {
                        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.StoreClostTip);
                        Invoke_Close();
                        checkOverdue = false;
                    }
                    else
                    {
                        Singleton<ProxyStore>.Instance.MSG_OPEN_CARD_SHOP_REQ(_personShop.PlayerId);
                    }
                    timer -= 2;
                }
            }
        }
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        _personShop = Singleton<ProxyStore>.Instance.tempSavePersonShop;
        LeftArrows.gameObject.SetActive(false);
        RightArrows.gameObject.SetActive(false);
        ShowDisplay(_personShop);
        checkOverdue = true;
    }

    public void ShowDisplay(PersonShop PersonShop)
    {
        if (PersonShop == null)
        {
            return;
        }
        PagingIndex = 0;
        // Paging resets to the first page each time a shop is shown.
        ScrollFlow.PageView.pageTo(PagingIndex, true);
        _ShopName.text = PersonShop.ShopName;
        _ShopID.text = PersonShop.PlayerId + string.Empty;
        _Name.text = PersonShop.MerchantName;
        AvatarBorderConfig.avatarborder avatarborder = AvatarBorderConfig.FindavatarborderById(PersonShop.HeadFrame);
        _personShop = PersonShop;
        _myheadFrameItem.SetData(PersonShop.Config.id, PersonShop.HeadFrame, PersonShop.PlayerId.ToString());

        // Follow shows when GetFriendRelation returns 0, and unfollow shows for any other value.
        SetRelationShip(Singleton<ProxyFriend>.Instance.GetFriendRelation(_personShop.PlayerId) == 0);
    }

    public void SetPageItemDatas(List<PersonCard> stores)
    {
        ScrollFlow.SetData(_GetStores(stores));
        ScrollFlow.PageView.pageTo(PagingIndex, true);
    }

    List<List<PersonCard>> _GetStores(List<PersonCard> stores)
    {
        List<List<PersonCard>> result = new List<List<PersonCard>>();
        int groupIndex = 0;
        for (int i = 0, num = stores.Count; i < num; i++)
        {
            // A new group starts at every multiple of PageStoreCount; with 14 entries, i = 0, 6
            // and 12 open groups 0, 1 and 2, giving pages of 6, 6 and 2.
            if (i % PageStoreCount == 0)
            {
                result.Add(new List<PersonCard>());
                groupIndex = i / PageStoreCount;
            }
            result[groupIndex].Add(stores[i]);
        }
        return result;
    }

    /// <summary>
    /// 点击好友
    /// </summary>
    public void OnClick_AddFriend()
    {
        Singleton<ProxyFriend>.Instance.REQ_FellowFriend(_personShop.PlayerId);
    }

    public void Invoke_CancelFriend()
    {
       Singleton<ProxyFriend>.Instance.REQ_UnfellowFriend(_personShop.PlayerId);
    }

    /// <summary>
    /// 向左的箭头
    /// </summary>
    public void Invoke_LeftMove()
    {
            // The arrows change only when there are more than six entries; the page change happens
            // either way.
            if (cards.Count > PageStoreCount)
            {
                LeftArrows.gameObject.SetActive(false);
                RightArrows.gameObject.SetActive(true);
            }
            ScrollFlow.PageView.pageTo(0, true);
            PagingIndex = 0;
    }

    /// <summary>
    /// 向右的箭头
    /// </summary>
    public void Invoke_RightMove()
    {
        if (cards.Count > PageStoreCount)
        {
            LeftArrows.gameObject.SetActive(true);
            RightArrows.gameObject.SetActive(false);
        }
        ScrollFlow.PageView.pageTo(1, true);
        PagingIndex = 1;
    }

    /// <summary>
    /// 移动事件回调
    /// </summary>
    public void Invoke_ScollView(Vector2 vec)
    {
        // An x value of exactly 0.5 changes nothing.
        if (vec.x < 0.5 && cards.Count > PageStoreCount)
        {
            LeftArrows.gameObject.SetActive(false);
            RightArrows.gameObject.SetActive(true);
            PagingIndex = 0;
        }
        else if (vec.x > 0.5 && cards.Count > PageStoreCount)
        {
            LeftArrows.gameObject.SetActive(true);
            RightArrows.gameObject.SetActive(false);
            PagingIndex = 1;
        }
    }

    private void Open_Store_Other_Notify()
    {
        cards = Singleton<ProxyStore>.Instance.GetOtherCardShopData();
        _personShop = Singleton<ProxyStore>.Instance.GetOtherPlayerShopData();
        // Sorting happens before padding, so Empty entries end up at the back.
        cards.Sort();
        Replenish();
        SetPageItemDatas(cards);
        // The count here is taken after padding, so the arrows appear only once there are at least
        // two full pages.
        if (cards.Count > 6)
        {
            LeftArrows.gameObject.SetActive(false);
            RightArrows.gameObject.SetActive(true);
        }

        SetPageItemDatas(cards);
    }

    private void Replenish()
    {
        // Pads the list to a multiple of iMax: 8 cards give 6 - 2 = 4 empties, making 12. A full
        // multiple such as 12 gives 6, which becomes 0, so nothing is added. An empty list gets 6
        // empties, so one page of empty cells shows.
        int replenishCount = iMax - (cards.Count) % iMax;
        if (replenishCount == 6)
        {
            replenishCount = cards.Count == 0 ? iMax : 0;
        }
        if (replenishCount == 0)
        {
            return;
        }
        for (int i = 0; i < replenishCount; i++)
        {
            PersonCard colle  = PersonCard.Empty;
            cards.Add(colle);
        }
    }

    private void Buy_StoreCard_Success_Notify()
    {
        Open_Store_Other_Notify();
        // Reloading the cards and showing the shop again also returns to the first page.
        ShowDisplay(_personShop);
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
    }

    void MSG_FRIEND_ADD(msg_FriendData msg_FriendData)
    {
        SetRelationShip(Singleton<ProxyFriend>.Instance.GetFriendRelation(_personShop.PlayerId) == 0);
    }

    void MSF_FRIEND_DEL(msg_FriendData msg_FriendData)
    {
        SetRelationShip(Singleton<ProxyFriend>.Instance.GetFriendRelation(_personShop.PlayerId) == 0);
    }

    void SetRelationShip(bool isShow)
    {
        FollowBtn.gameObject.SetActive(isShow);
        NoFollowBtn.gameObject.SetActive(!isShow);
    }

    /// <summary>
    /// True only when _oneCards is non-empty and every one of its entries is in _twoCards; a null
    /// or empty first list gives false.
    /// </summary>
    private bool IsSameCardGroup(List<PersonCard> _oneCards,List<PersonCard> _twoCards)
    {
        bool isSame = true;
        if (_oneCards != null && _oneCards.Count > 0)
        {
            foreach (PersonCard card in _oneCards)
            {
                if (!_twoCards.Contains(card))
                {
                    isSame = false;
                }
            }
        }
        else
        {
            isSame = false;
        }
        return isSame;
    }
}
