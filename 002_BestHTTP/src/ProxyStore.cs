/*
 * Keeps the client-side card shop state and talks to the game server about it. Each public ..._REQ
 * method fills a protobuf message and sends it through GameSocketManager. The matching handler,
 * registered with MessageCenter in Init and removed in Remove, deserializes the reply, updates the
 * cached lists, shows a tooltip and broadcasts an MSG_STORE event through Messenger, after which
 * UI code re-reads the state through the Get... methods. Some replies depend on values saved when
 * the request was sent (PlayerID, OpenStoreCallback, _buyCard), so only the latest request of each
 * of those kinds is tracked.
 */
using UnityEngine;
using MSG;
using System.Collections.Generic;
using System;

/// <summary>
/// Init and Remove override the Singleton hooks and bracket the period during which the network
/// handlers below are registered.
/// </summary>
public class ProxyStore : Singleton<ProxyStore>, IProxy
{
    //当前客户端玩家数据信息
    DBPlayerData bPlayerData;

    #region 选中的卡牌即将在哪里显示
    public CardDisplayType cardDisplayType;
    #endregion

    #region 被点击卡牌的玩家数据
    /// <summary>
    /// Rebuilt from the updated listing after a successful special-card or price-change reply.
    /// </summary>
    public PersonCard personCard;
    /// <summary>
    /// Assigned just before OpenStoreCallback runs, so the callback can read the other player's
    /// shop from here; ClearAllDatas resets it to null.
    /// </summary>
    public PersonShop tempSavePersonShop;//暂时保存的商店信息 点击摆摊会使用
    /// <summary>
    /// ClearAllDatas restores the -1 starting value; no other method in this class writes it.
    /// </summary>
    public int timestamp = -1;//时间戳
    #endregion

    #region 自己的属性
    /// <summary>
    /// Null until a create, renew, shop-data change or shop sync reply arrives, and null again
    /// after ClearAllDatas. GetMyShopData and IsExpiryTip read null as "no shop". The sale, remove
    /// and special-card handlers dereference it directly, so it must already be set when those
    /// replies arrive.
    /// </summary>
    MSG.CardShopData myCardShopData;//自己商店信息

    /// <summary>
    /// Replaced as a whole by each successful shop-list reply; GetDatas returns every entry, and
    /// the three filter methods select entries by card_type.
    /// </summary>
    List<MSG.CardShopData> shopdatas = new List<CardShopData>();//商店信息

    /// <summary>
    /// Replaced as a whole by the own-shop open reply and by the item sync message. The sale,
    /// remove, special-card and price-change replies edit it in place, so its order decides which
    /// listing is promoted when the special card is removed.
    /// </summary>
    List<MSG.CardShopItemData> SyncCardShopItemDatas = new List<CardShopItemData>();//自己商店里面的卡牌出售信息
    #endregion

    #region 别人的属性
    /// <summary>
    /// Recorded by MSG_BUY_CARD_REQ with the id of the shop owner that the purchase is sent to.
    /// </summary>
    public int buyplayerid;//购买的玩家id
    /// <summary>
    /// Saved by MSG_OPEN_CARD_SHOP_REQ; the reply compares it with the logged-in player to decide
    /// whether the listings are this player's own or someone else's.
    /// </summary>
    int PlayerID;
    /// <summary>
    /// Runs at most once, on the first successful reply for another player's shop, and is then
    /// cleared; a second open request made before that reply replaces it.
    /// </summary>
    Callback OpenStoreCallback;
    /// <summary>
    /// Stays null until another player's shop has been opened successfully; the buy reply removes
    /// the purchased listing from it.
    /// </summary>
    List<MSG.CardShopItemData> otherCardShopItemDatas;//别人的卡牌信息
    MSG.CardShopData otherCardShopData;//别人的卡牌信息

    //系统商店数据
    MSG.msg_SystemShopData _systemShopData;
    /// <summary>
    /// Card id of the last system-shop purchase request. The buy reply matches it against item_list
    /// and resets it to 0 once a match is found.
    /// </summary>
    int _buyCard;//系统商店购买卡牌记录
    #endregion

    #region override method
    /// <summary>
    /// The base hook runs before the handlers are registered.
    /// </summary>
    public override void Init()
    {
        base.Init();
        AddListener();
    }

    /// <summary>
    /// Unregisters the same handlers that Init registered; cached data is kept, and ClearAllDatas
    /// is the method that drops it.
    /// </summary>
    public override void Remove()
    {
        base.Remove();
        ReleaseListener();

    }
    #endregion

    #region private method
    /// <summary>
    /// Registers 14 message types with their handlers. ReleaseListener must list the same type and
    /// handler pairs, otherwise a handler would stay registered after Remove.
    /// </summary>
    public void AddListener()
    {
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_SYNC_CARD_SHOP, MSG_SYNC_CARD_SHOP);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_SYNC_CARD_SHOP_ITEM, MSG_SYNC_CARD_SHOP_ITEM);

        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_OPEN_CARD_SHOP_RES, MSG_OPEN_CARD_SHOP_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_SALE_CARD_RES, MSG_SALE_CARD_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_REMOVE_CARD_RES, MSG_REMOVE_CARD_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_BUY_CARD_RES, MSG_BUY_CARD_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_CARD_SHOP_LIST_RES, MSG_CARD_SHOP_LIST_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_CREATE_CARD_SHOP_RES, MSG_CREATE_CARD_SHOP_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_CARD_SHOP_RENEW_RES, MSG_CARD_SHOP_RENEW_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_CHANGE_CARD_SHOP_DATA_RES, MSG_CHANGE_CARD_SHOP_DATA_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_CHANGE_CARD_PRICE_RES, MSG_CHANGE_CARD_PRICE_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_SPECIAL_CARD_RES, MSG_SPECIAL_CARD_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_SYNC_SYSTEM_SHOP_DATA, MSG_SYNC_SYSTEM_SHOP_DATA);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_SYSTEM_SHOP_BUY_RES, MSG_SYSTEM_SHOP_BUY_RES);
    }

    public void ReleaseListener()
    {
        // remove socket event
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_SYNC_CARD_SHOP, MSG_SYNC_CARD_SHOP);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_SYNC_CARD_SHOP_ITEM, MSG_SYNC_CARD_SHOP_ITEM);

        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_OPEN_CARD_SHOP_RES, MSG_OPEN_CARD_SHOP_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_SALE_CARD_RES, MSG_SALE_CARD_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_REMOVE_CARD_RES, MSG_REMOVE_CARD_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_BUY_CARD_RES, MSG_BUY_CARD_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_CARD_SHOP_LIST_RES, MSG_CARD_SHOP_LIST_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_CREATE_CARD_SHOP_RES, MSG_CREATE_CARD_SHOP_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_CARD_SHOP_RENEW_RES, MSG_CARD_SHOP_RENEW_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_CHANGE_CARD_SHOP_DATA_RES, MSG_CHANGE_CARD_SHOP_DATA_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_CHANGE_CARD_PRICE_RES, MSG_CHANGE_CARD_PRICE_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_SPECIAL_CARD_RES, MSG_SPECIAL_CARD_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_SYNC_SYSTEM_SHOP_DATA, MSG_SYNC_SYSTEM_SHOP_DATA);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_SYSTEM_SHOP_BUY_RES, MSG_SYSTEM_SHOP_BUY_RES);
    }
    #endregion

    #region 接收消息
    //商店列表接收消息
    public void MSG_CARD_SHOP_LIST_REQ(int playerid)
    {
        RENMERIODebuger.LogError("playerid: " + playerid);
        MSG.CardShopListReqMsg _msg = new CardShopListReqMsg();
        _msg.player_id = (uint)playerid;
        // The reply is handled by MSG_CARD_SHOP_LIST_RES.
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_CARD_SHOP_LIST_REQ, _msg, GameSocketType.GameServer);
    }
    /// <summary>
    /// Whether the request succeeds or fails, STORE_LIST is broadcast. After a failure the previous
    /// shop list is kept, so listeners re-read the old data.
    /// </summary>
    public void MSG_CARD_SHOP_LIST_RES(byte[] _msgData)
    {
        MSG.CardShopListResMsg msg = GameSocketManager.ProtoBuf_Deserialize<CardShopListResMsg>(_msgData);
        RENMERIODebuger.LogError("MSG_CARD_SHOP_LIST_RES 进来！！！！！");
        if (msg.errorCode == 0)
        {
            // The old list object is emptied before the field is pointed at the reply's list, so
            // any caller still holding the old reference now sees it empty.
            shopdatas.Clear();
            shopdatas = msg.shopdata;
        }
        else
        { 
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.GetCardShopFail);

        }
        Messenger.Broadcast(MSG_STORE.STORE_LIST.ToString());
    }

    //创建商店
    public void MSG_CREATE_CARD_SHOP_REQ(string name, int shop_type)
    {
        // The (uint) casts in the request methods are unchecked by default, so a negative argument
        // wraps around, for example -1 becomes 4294967295.
        MSG.CreateCardShopReqMsg _msg = new CreateCardShopReqMsg();
        _msg.s_name = name;
        _msg.shop_type = (uint)shop_type;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_CREATE_CARD_SHOP_REQ, _msg, GameSocketType.GameServer);
    }
    /// <summary>
    /// On success, the reply's shop record becomes the player's own shop, and CREATE_STORE is
    /// broadcast only in that case.
    /// </summary>
    void MSG_CREATE_CARD_SHOP_RES(byte[] _msgData)
    {
        MSG.CreateCardShopResMsg msg = GameSocketManager.ProtoBuf_Deserialize<CreateCardShopResMsg>(_msgData);
        if (msg.errorCode == 0)
        {
           
            myCardShopData = msg.shopdata;
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.SuccessCreateShop);

            Messenger.Broadcast(MSG_STORE.CREATE_STORE.ToString());
        }
        else
        { 
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.FailCreateShop);
        }
    }

    //商店续费
    public void MSG_CARD_SHOP_RENEW_REQ(int playerid)
    {
        MSG.CardShopRenewReqMsg _msg = new CardShopRenewReqMsg();
        _msg.player_id = (uint)playerid;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_CARD_SHOP_RENEW_REQ, _msg, GameSocketType.GameServer);
        RENMERIODebuger.LogError("续费！ playerid: " + playerid);
    }
    /// <summary>
    /// A successful renewal replaces the own shop record, which IsExpiryTip then reads, and
    /// broadcasts SELF_STORE_CHANGE.
    /// </summary>
    void MSG_CARD_SHOP_RENEW_RES(byte[] _msgData)
    {
        MSG.CardShopRenewResMsg msg = GameSocketManager.ProtoBuf_Deserialize<CardShopRenewResMsg>(_msgData);
        if (msg.errorCode == 0)
        {
            myCardShopData = msg.shopdata;
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.SuccessinRenewal);

            Messenger.Broadcast(MSG_STORE.SELF_STORE_CHANGE.ToString());

            // The StoreState player preference is set to 0 only after a successful renewal.
            PlayerPrefs.SetInt("StoreState", 0);
        }
        else
        {  
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.FailinRenewal);
        }
    }

    //修改商店名称类型
    public void MSG_CHANGE_CARD_SHOP_DATA_REQ(int playerid, string shopname, int card_type)
    {
        MSG.ChangeCardShopDataReqMsg _msg = new MSG.ChangeCardShopDataReqMsg();
        _msg.player_id = (uint)playerid;
        _msg.s_name = shopname;
        _msg.card_type = (uint)card_type;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_CHANGE_CARD_SHOP_DATA_REQ, _msg, GameSocketType.GameServer);
    }
    /// <summary>
    /// On success the own shop record is replaced from the reply rather than patched with the name
    /// and type that were sent.
    /// </summary>
    void MSG_CHANGE_CARD_SHOP_DATA_RES(byte[] _msgData)
    {
        MSG.ChangeCardShopDataResMsg msg = GameSocketManager.ProtoBuf_Deserialize<ChangeCardShopDataResMsg>(_msgData);
        if (msg.errorCode == 0)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.SuccesChangeShop);
            myCardShopData = msg.shopdata;
            Messenger.Broadcast(MSG_STORE.SELF_STORE_CHANGE.ToString());
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.FailChangeShop);
        }
    }
    //购买玩家商店卡牌
    public void MSG_BUY_CARD_REQ(int playerid, int sellidx)
    {
        // Saved before sending so the value is still available when the reply arrives.
        buyplayerid = playerid;
        MSG.BuyCardReqMsg _msg = new MSG.BuyCardReqMsg();
        _msg.player_id = (uint)playerid;
        _msg.sell_idx = (uint)sellidx;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_BUY_CARD_REQ, _msg, GameSocketType.GameServer);
    }
    /// <summary>
    /// On failure, the tooltip text shown is TextUtil.LowerFrame.
    /// </summary>
    void MSG_BUY_CARD_RES(byte[] _msgData)
    {
        MSG.BuyCardResMsg msg = GameSocketManager.ProtoBuf_Deserialize<BuyCardResMsg>(_msgData);
        if (msg.errorCode == 0)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.SuccessBuyCard);

            // 将商品列表中已经购买的商品删除
            for (int i = 0, max = otherCardShopItemDatas.Count; i < max; i++)
            {
                // The count is cached in max, and the break right after RemoveAt stops the loop
                // before the shorter list is indexed again. Only the first listing whose item_id
                // equals msg.cardid is removed; if none matches, the list is unchanged.
                if (otherCardShopItemDatas[i].item_id == msg.cardid)
                {
                    otherCardShopItemDatas.RemoveAt(i);
                    break;
                }
            }

            Messenger.Broadcast(MSG_STORE.BUY_STORE_CARD.ToString());
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LowerFrame);
        }
    }

    //下架玩家商店卡牌
    public void MSG_REMOVE_CARD_REQ(int playerid, int sellidx)   
    {
        MSG.RemoveCardReqMsg _msg = new MSG.RemoveCardReqMsg();
        _msg.player_id = (uint)playerid;
        _msg.sell_idx = (uint)sellidx;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_REMOVE_CARD_REQ, _msg, GameSocketType.GameServer);
    }
    /// <summary>
    /// A listing matches only when both item_id and sell_idx agree with the reply, because the same
    /// card id can appear in more than one listing.
    /// </summary>
    void MSG_REMOVE_CARD_RES(byte[] _msgData)
    {
        MSG.RemoveCardResMsg msg = GameSocketManager.ProtoBuf_Deserialize<RemoveCardResMsg>(_msgData);
        if (msg.errorCode == 0)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.SuccessRemoveCard);

            foreach (CardShopItemData nCardData in SyncCardShopItemDatas)
            {
                if (nCardData.item_id == msg.shopitemdata.item_id && 
                    nCardData.sell_idx == msg.shopitemdata.sell_idx)
                {
                    // The break a few lines below ends the foreach right after this Remove, so the
                    // modified list is never enumerated again.
                    SyncCardShopItemDatas.Remove(nCardData);//从本地数据删除下架的卡牌

                    //特殊卡牌更新
                    if (nCardData.is_special == 1)
                    {
                        // When the removed listing was the special one, the first remaining
                        // listing is promoted. For example, removing the special listing from [A*,
                        // B, C] leaves [B, C], and B becomes special with sepcial_card_id set to
                        // B's item_id. If nothing remains, the id becomes 0.
                        if (SyncCardShopItemDatas.Count != 0)
                        {
                            myCardShopData.sepcial_card_id = SyncCardShopItemDatas[0].item_id;
                            SyncCardShopItemDatas[0].is_special = 1;
                        }
                        else
                        {
                            myCardShopData.sepcial_card_id = 0;
                        }
                    }

                    // The count changes only when a matching listing was found. If no listing
                    // matched, card_num and the special id are left untouched, but the sync
                    // broadcast and the UI close below still happen.
                    myCardShopData.card_num--;//卡牌数量减一
                    break;
                }
            }
            if (msg != null)
            {
                Messenger.Broadcast(MSG_STORE.STORE_SYNC_CARD.ToString());//同步数据通知
                //卡牌图鉴界面关闭
                Singleton<UIManager>.Instance.CloseUI(UIType.CardModelDisplayUI);
            }
         
        }
        else
        {
            // On failure, the tooltip text shown is TextUtil.CardNotExist.
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.CardNotExist);

        }
    }
    //玩家上架卡牌
    public void MSG_SALE_CARD_REQ(int playerid, int sellidx, int itemid, int itemprice)
    {
        MSG.SaleCardReqMsg _msg = new MSG.SaleCardReqMsg();
        _msg.player_id = (uint)playerid;
        _msg.sell_idx = (uint)sellidx;
        _msg.item_id = (uint)itemid;
        _msg.item_price = (uint)itemprice;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_SALE_CARD_REQ, _msg, GameSocketType.GameServer);
    }
    /// <summary>
    /// The local list and card_num change only for errorCode 0. The tooltip text is then chosen
    /// separately: 0 gives success, 2 gives CardFailInGroup, and any other code gives the general
    /// failure text.
    /// </summary>
    void MSG_SALE_CARD_RES(byte[] _msgData)
    {
        MSG.SaleCardResMsg msg = GameSocketManager.ProtoBuf_Deserialize<SaleCardResMsg>(_msgData);
        //只有上架成功后再添加
        if (msg.errorCode == 0)
        {
            // The new listing is appended at the end, so it becomes the first element only when
            // the list was empty before.
            SyncCardShopItemDatas.Add(msg.shopitemdata);//添加本地数据

            // The featured id is set to the new listing's card only when it is the sole listing.
            if (SyncCardShopItemDatas.Count == 1)
            {
                myCardShopData.sepcial_card_id = SyncCardShopItemDatas[0].item_id;
            }

            // card_num goes up once per successful sale reply, which balances the decrement in the
            // remove handler.
            myCardShopData.card_num++;//卡牌数量加一
            if (msg != null)
            {
                Messenger.Broadcast(MSG_STORE.STORE_SYNC_CARD.ToString());//同步数据通知
            }
        }

        string tipStr = string.Empty;
        if (msg.errorCode == 0)
        {
            tipStr = TextUtil.SuccessGroundingCard;
        }
        else if (msg.errorCode == 2)
        {
            tipStr = TextUtil.CardFailInGroup;
        }
        else
        {
            tipStr = TextUtil.FailGroundingCard;
        }
        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, tipStr);
    }

    //打开玩家商店请求
    public void MSG_OPEN_CARD_SHOP_REQ(int playerid, Callback callback = null)
    {
        // PlayerID and the callback are stored before sending, because the reply message is
        // matched to this request only through these fields.
        PlayerID = playerid;
        OpenStoreCallback = callback;
        MSG.OpenCardShopReqMsg _msg = new MSG.OpenCardShopReqMsg();
        _msg.player_id = (uint)playerid;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_OPEN_CARD_SHOP_REQ, _msg, GameSocketType.GameServer);
    }
    /// <summary>
    /// The logged-in player data is fetched fresh for each reply so that the ownership check uses
    /// the current player id.
    /// </summary>
    void MSG_OPEN_CARD_SHOP_RES(byte[] _msgData)
    {
        bPlayerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
        MSG.OpenCardShopResMsg msg = GameSocketManager.ProtoBuf_Deserialize<OpenCardShopResMsg>(_msgData);
        if (msg.errorCode == 0)
        {
            // player_id is held as a string here and parsed with int.Parse, which throws on text
            // that is not a number. A match means the reply is about this player's own shop.
            if (int.Parse(bPlayerData.player_id) == PlayerID)
            {
                // For the own shop, only the listings are taken from the reply; the shop record
                // itself is left as it was.
                SyncCardShopItemDatas = msg.shopitemdata;
                Messenger.Broadcast(MSG_STORE.UPDTATE_STORE_CARDS.ToString());
            }
            else
            {    
                otherCardShopItemDatas = msg.shopitemdata;//别人数据
                otherCardShopData = msg.shopdata;
                if (OpenStoreCallback != null)
                {
                    // Set before Invoke so the callback can read the other player's shop. The
                    // callback is then nulled so it fires only once.
                    tempSavePersonShop = GetOtherPlayerShopData();
                    OpenStoreCallback.Invoke();
                    OpenStoreCallback = null;
                }

                Messenger.Broadcast(MSG_STORE.OTHER_STORE_OPEN_SUCCESS.ToString());
            }
        }
        else
        {
            // Any error code broadcasts OTHER_STORE_OPEN_FAIL, even when the shop requested was
            // this player's own.
            Messenger.Broadcast(MSG_STORE.OTHER_STORE_OPEN_FAIL.ToString());
        }
        
            
    }

    //同步自己商店数据

    public void MSG_SYNC_CARD_SHOP(byte[] _msgData)
    {
        // Server-pushed update of the own shop record. The broadcast uses the same STORE_SYNC_CARD
        // event as the listing changes, so listeners refresh both.
        MSG.SyncCardShopMsg msg = GameSocketManager.ProtoBuf_Deserialize<SyncCardShopMsg>(_msgData);
        myCardShopData = msg.shopdata;
        if (msg != null)
        {
            Messenger.Broadcast(MSG_STORE.STORE_SYNC_CARD.ToString());//同步数据通知

        }
    }

    //同步自己商店卡牌信息
    void MSG_SYNC_CARD_SHOP_ITEM(byte[] _msgData)
    {
        MSG.SyncCardShopItemMsg msg = new MSG.SyncCardShopItemMsg();
        // An empty payload skips deserialization, and the shopitemdata of the newly constructed
        // message is used as it is, replacing the own listings.
        if (_msgData.Length != 0)
        {
            msg = GameSocketManager.ProtoBuf_Deserialize<SyncCardShopItemMsg>(_msgData);
        }
        SyncCardShopItemDatas = msg.shopitemdata;
        if (msg != null)
        {
            Messenger.Broadcast(MSG_STORE.STORE_SYNC_CARD.ToString());//同步数据通知
        }
    }

    //玩家卡牌商店特殊卡牌处理
    public void MSG_SPECIAL_CARD_REQ(int playerid, int sellid)
    {
        MSG.SpecialCardReqMsg _msg = new MSG.SpecialCardReqMsg();
        _msg.player_id = (uint)playerid;
        _msg.sell_idx = (uint)sellid;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_SPECIAL_CARD_REQ, _msg, GameSocketType.GameServer);
    }
    /// <summary>
    /// The first listing that matches on item_id and sell_idx is replaced by the reply's version
    /// and becomes the special card. Every other listing has is_special cleared, so at most one
    /// listing stays marked.
    /// </summary>
    void MSG_SPECIAL_CARD_RES(byte[] _msgData)
    {

        MSG.SpecialCardResMsg msg = GameSocketManager.ProtoBuf_Deserialize<SpecialCardResMsg>(_msgData);
        if (msg.errorCode == 0)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.SuccessSpecialCard);

            for (int i = 0; i < SyncCardShopItemDatas.Count; i++)
            {
                if (SyncCardShopItemDatas[i].item_id == msg.shopitemdata.item_id &&
                    SyncCardShopItemDatas[i].sell_idx == msg.shopitemdata.sell_idx)
                {
                    SyncCardShopItemDatas[i] = msg.shopitemdata;//被设置为特殊卡牌
                    myCardShopData.sepcial_card_id = msg.shopitemdata.item_id;//客户端保存的自己商店ID
                    // personCard points at the new special listing so the card display shows its
                    // updated state.
                    personCard = new PersonCard(SyncCardShopItemDatas[i]);
                }
                else
                {
                    // The loop does not break, because every non-matching entry has to be cleared.
                    // For example, with [A*, B] and B chosen, A's is_special becomes 0 and B is
                    // replaced by the reply's version.
                    SyncCardShopItemDatas[i].is_special = 0;
                }
            }
          
            if (msg != null)
            {
                Messenger.Broadcast(MSG_STORE.STORE_SYNC_CARD.ToString());//同步数据通知
            }
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.FailSpecialCard);

        }
    }

    //玩家卡牌信息改价
    public void MSG_CHANGE_CARD_PRICE_REQ(int playerid, int sellidx, int itemid, int newprice)
    {
        MSG.ChangeCardPriceReqMsg _msg = new MSG.ChangeCardPriceReqMsg();
        _msg.player_id = (uint)playerid;
        _msg.sell_idx = (uint) sellidx;
        _msg.new_price = (uint)newprice;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_CHANGE_CARD_PRICE_REQ, _msg, GameSocketType.GameServer);
    }
    /// <summary>
    /// Only the first listing that matches on both item_id and sell_idx is replaced. The success
    /// tooltip and broadcast still happen when no listing matches.
    /// </summary>
    public void MSG_CHANGE_CARD_PRICE_RES(byte[] _msgData)
    {
        MSG.ChangeCardPriceResMsg msg = GameSocketManager.ProtoBuf_Deserialize<ChangeCardPriceResMsg>(_msgData);
        if (msg.errorCode == 0)
        { 
            for (int i = 0; i < SyncCardShopItemDatas.Count; i++)
            {
                if (SyncCardShopItemDatas[i].item_id == msg.shopitemdata.item_id &&
                    SyncCardShopItemDatas[i].sell_idx == msg.shopitemdata.sell_idx)
                {
                    SyncCardShopItemDatas[i] = msg.shopitemdata;
                    personCard = new PersonCard(msg.shopitemdata);
                    break;
                }
            }
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.SuccessChangePrice);
            Messenger.Broadcast(MSG_STORE.STORE_SYNC_CARD.ToString());//同步数据通知
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.FailChangePrice);
        }
    }

    //系统商店信息
    public void MSG_SYNC_SYSTEM_SHOP_REQ()
    {
        // The request is sent with a null body under the same message type that AddListener
        // registers for MSG_SYNC_SYSTEM_SHOP_DATA, so any data that arrives under that type is
        // stored by that handler.
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_SYNC_SYSTEM_SHOP_DATA, null, GameSocketType.GameServer);
    }

    void MSG_SYNC_SYSTEM_SHOP_DATA(byte[] _msgData)
    {
        Debug.LogError("进来！！！MSG_SYNC_SYSTEM_SHOP_DATA");
        // The whole system shop snapshot is replaced; GetSystemStoreDatas returns this same
        // object.
        _systemShopData = GameSocketManager.ProtoBuf_Deserialize<msg_SystemShopData>(_msgData);
        Messenger.Broadcast(MSG_STORE.UPDATE_SYSTEM_STORE.ToString());
    }

    //系统商店刷卡
    public void MSG_FLUSH_SYSTEM_SHOP_REQ()
    {
        // The refresh request carries an empty message body.
        EmptyMsg _req = new EmptyMsg();
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_FLUSH_SYSTEM_SHOP_REQ, _req, GameSocketType.GameServer);
    }

    //系统商店购买卡牌
    public void MSG_SYSTEM_SHOP_BUY_REQ(int cardID)
    {
        MSG.msg_IntValue _req = new msg_IntValue();
        _req._value = cardID;
        // The card id is remembered so the reply can find and mark the matching system shop item.
        _buyCard = cardID;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_SYSTEM_SHOP_BUY_REQ, _req, GameSocketType.GameServer);
    }
    /// <summary>
    /// The reply is read as a BuyCardResMsg. The purchased item is marked as sold in the cached
    /// snapshot, and a local reward message is built so AwardManager can display the card.
    /// </summary>
    void MSG_SYSTEM_SHOP_BUY_RES(byte[] _msgData)
    {
        MSG.BuyCardResMsg _rsp = GameSocketManager.ProtoBuf_Deserialize<BuyCardResMsg>(_msgData);
        if (_rsp.errorCode == 0)
        {
            // Only the first item whose card_id equals _buyCard is marked as sold. If nothing
            // matches, _buyCard keeps its value until the next purchase request overwrites it.
            for (int i = 0, max = _systemShopData.item_list.Count; i < max; i++)
            {
                if (_systemShopData.item_list[i].card_id == _buyCard)
                {
                    _systemShopData.item_list[i].is_sell = true;
                    _buyCard = 0;
                    break;
                }
            }

            //展示奖励界面
            MSG.UseItemResMsg rewardResMsg = new UseItemResMsg();

            rewardResMsg.errorCode = 0;
            RewardConTent rewardContent = new RewardConTent();
            // The reward type is 2 and the count is 1, and each reward entry carries one card.
            rewardContent.rewardtype = 2;
            rewardContent.rewardnum = 1;
            // The item id from ItemHelper is used when an item is found for the card id; otherwise
            // the raw card id from the reply is used. The lookup is performed twice.
            rewardContent.rewardid = (uint)(ItemHelper.GetItem((int)_rsp.cardid) != null ? ItemHelper.GetItem((int)_rsp.cardid).id : (int)_rsp.cardid);
            CardConTent card = new CardConTent();
            List<Card> queryCards = Singleton<ProxyCard>.Instance.GetCardsById(_rsp.cardid);
            // The uid comes from the first owned card with this id, or 0 when ProxyCard returns
            // null or an empty list.
            card.card_uid = queryCards != null && queryCards.Count > 0 ? queryCards[0].Uid : 0;
            rewardContent.rewardcard.Add(card);
            rewardResMsg.reward.Add(rewardContent);
            // The reward display is called with errorCode 0 set above, so it is treated as a
            // successful use.
            Singleton<AwardManager>.Instance.Reward(rewardResMsg);
        
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_fenjiekapai", 1);
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.SystemCardBuySuccess);

            Messenger.Broadcast(MSG_STORE.UPDATE_SYSTEM_STORE.ToString());
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.SystemCardBuyFail);
        }
    }
    #endregion

    #region Other Client Data---- Methods

    /// <summary>
    /// 得到所有商店里面的数据
    /// </summary>
    /// <returns>The datas.</returns>
    public List<PersonShop> GetDatas()
    {
        // Returns a new list each call. It is empty when there are no cached shops, so callers
        // never get null.
        List<PersonShop> tempShopdatas = new List<PersonShop>();
        if (shopdatas != null && shopdatas.Count > 0)
        {
            foreach (MSG.CardShopData data in shopdatas)
            {
                PersonShop nPersonShop = new PersonShop(data);
                tempShopdatas.Add(nPersonShop);
            }
        }
        return tempShopdatas;
    }

    /// <summary>
    ///  得到所有宝物类型的商店
    /// </summary>
    /// <returns>The treasure datas.</returns>
    public List<PersonShop> GetTreasureDatas()
    {
        // Keeps only shops whose card_type equals ShopLabel.SaleTreasureCard. The next two methods
        // use the same pattern with the civilian and flash labels.
        List<PersonShop> treasureShopData = new List<PersonShop>();
        if (shopdatas != null && shopdatas.Count > 0)
        {
            foreach (MSG.CardShopData data in shopdatas)
            {
                if (data.card_type != (int)ShopLabel.SaleTreasureCard)
                    continue;
                PersonShop nTreasureShop = new PersonShop(data);
                treasureShopData.Add(nTreasureShop);
            }
        }
        return treasureShopData;
    }

    /// <summary>
    /// 得到所有平民类型的商店
    /// </summary>
    /// <returns>The slug datas.</returns>
    public List<PersonShop> GetCivilianDatas()
    {
        // Same pattern, filtered on ShopLabel.SaleCivilianCard.
        List<PersonShop> civilianShopData = new List<PersonShop>();
        if (shopdatas != null && shopdatas.Count > 0)
        {
            foreach (MSG.CardShopData data in shopdatas)
            {
                if (data.card_type != (int)ShopLabel.SaleCivilianCard)
                    continue;
                PersonShop nCivilianShop = new PersonShop(data);
                civilianShopData.Add(nCivilianShop);
            }
        }
        return civilianShopData;
    }

    /// <summary>
    /// 得到所有闪卡类型的商店
    /// </summary>
    /// <returns>The normal datas.</returns>
    public List<PersonShop> GetFlashDatas()
    {
        // Same pattern, filtered on ShopLabel.FlashCard.
        List<PersonShop> flashDatas = new List<PersonShop>();
        if (shopdatas != null && shopdatas.Count > 0)
        {
            foreach (MSG.CardShopData data in shopdatas)
            {
                if (data.card_type != (int)ShopLabel.FlashCard)
                    continue;
                PersonShop nNormalData = new PersonShop(data);
                flashDatas.Add(nNormalData);
            }
        }
        return flashDatas;
    }

    /// <summary>
    /// 获取自己的卡牌商店信息
    /// </summary>
    /// <returns></returns>
    public PersonShop GetMyShopData()
    {
        // Returns null when no own shop record is cached, and a newly built wrapper otherwise.
        PersonShop shopData = null;
        if (myCardShopData != null)
        {
            shopData = new PersonShop(myCardShopData);
        } 
        return shopData;
    }

    /// <summary>
    /// 获取他人的卡牌商店信息
    /// </summary>
    /// <returns></returns>
    public PersonShop GetOtherPlayerShopData()
    {
        // Returns null until another player's shop has been opened successfully.
        PersonShop shopData = null;
        if (otherCardShopData != null)
        {
            shopData = new PersonShop(otherCardShopData);
        } 
        return shopData;
    }

    /// <summary>
    /// 得到自己卡牌商店的所有数据
    /// </summary>
    /// <returns></returns>
    public List<PersonCard> GetSelfCardShopData()
    {
        // Wraps each own listing in a new PersonCard, keeping the list order.
        List<PersonCard> selfCardData = new List<PersonCard>();       
        if (SyncCardShopItemDatas != null)
        {
            foreach (MSG.CardShopItemData data in SyncCardShopItemDatas)
            {
                PersonCard nCard = new PersonCard(data);
                selfCardData.Add(nCard);
            }
        }         
        return selfCardData;
    }


    /// <summary>
    /// 得到玩家出售卡牌商店的所有数据
    /// </summary>
    /// <returns></returns>
    public List<PersonCard> GetOtherCardShopData()
    {
        // Returns an empty list while no other shop has been opened, because the backing field is
        // null until then.
        List<PersonCard> otherCardData = new List<PersonCard>();
        if (otherCardShopItemDatas != null)
        {
            foreach (MSG.CardShopItemData data in otherCardShopItemDatas)
            {
                PersonCard nCard = new PersonCard(data);
                otherCardData.Add(nCard);
            }
        }          
        return otherCardData;
    }


    /// <summary>
    /// 得到自己出售商品的idx数据
    /// </summary>
    /// <returns></returns>
    public List<int> GetSelfOwnSellIDDatas()
    {
        // Collects the sell_idx of every own listing, in list order.
        List<int> selfOwnSellData = new List<int>();
        if (SyncCardShopItemDatas != null)
        {
            foreach (MSG.CardShopItemData data in SyncCardShopItemDatas)
            {
                selfOwnSellData.Add((int)data.sell_idx);
            }
        }
        return selfOwnSellData;
    }

    /// <summary>
    /// 得到自己出售商品的卡牌ID
    /// </summary>
    /// <returns></returns>
    public List<int> GetSelfOwnCardIDDatas()
    {
        // Collects each listing's item_id, and also logs each one through Debug.LogError.
        List<int> selfOwnCardData = new List<int>();
        if (SyncCardShopItemDatas != null)
        { 
            foreach (MSG.CardShopItemData data in SyncCardShopItemDatas)
            {          
                selfOwnCardData.Add((int)data.item_id);
                Debug.LogError(data.item_id);
            }
        }
        return selfOwnCardData;
    }

    /// <summary>
    /// 动态得到卡牌要上架商品的idx
    /// </summary>
    /// <returns></returns>
    public int GetSellID()
    {
        // Finds the smallest positive sell index not in use, rebuilding the index list on every
        // check. For example, with indices {1,2,4} num moves 1→2→3 and stops at 3. With {1,2,3}
        // the loop runs three times and returns 4, and with no listings it returns 1.
        int num = 1;
        if (GetSelfOwnSellIDDatas().Count > 0)
        {
            for (int i = 0; i < GetSelfOwnSellIDDatas().Count; i++)
            {
                if (GetSelfOwnSellIDDatas().Contains(num) == false)
                    break;
                num++;
            }
        }
        return num;
    }
    #endregion

    #region 清理数据
    /// <summary>
    /// 清理缓存
    /// </summary>
    public void ClearAllDatas()
    {
        // Drops this player's own shop data, cached listings, player data, the saved other shop
        // and the timestamp. The shop list, other players' listings and system shop data are left
        // in place.
        myCardShopData = null;
        SyncCardShopItemDatas.Clear();
        bPlayerData = null;
        tempSavePersonShop = null;
        timestamp = -1;
    }

    #endregion

    #region 判断是否续费到期
    public bool IsExpiryTip()
    {
        // True only when an own shop record exists and ToolUtils.Beoverdue returns false for its
        // end_time; otherwise false.
        bool isTime = false;
        //玩家有商店并且到了续费时间显示特效
        if(myCardShopData != null && ToolUtils.Beoverdue((int)myCardShopData.end_time) == false)
        {
            isTime = true;
        }
        else
        {
            isTime = false;
        }
        return isTime;
    }
    #endregion

    #region 得到系统商店数据
    /// <summary>
    /// Returns the cached snapshot itself, so changes made by the caller affect the same object
    /// that the buy reply updates.
    /// </summary>
    public MSG.msg_SystemShopData GetSystemStoreDatas()
    {
        return _systemShopData;
    }
    #endregion

    #region 判断玩家脸上是否有卡牌
    /// <summary>
    /// Asks ProxyCard for the cards of the five sell types Once, Level2, Level3, Scenes and Other,
    /// and returns true as soon as one of those lists is non-null and non-empty.
    /// </summary>
    public bool IsHaveCard()
    {
        bool IsHaveCard = false;
        Dictionary<int, List<Card>> DicHaveCard = new Dictionary<int, List<Card>>();
        DicHaveCard.Add((int)CardSellType.Once, Singleton<ProxyCard>.Instance.GetCardsBySell((int)CardSellType.Once));
        DicHaveCard.Add((int)CardSellType.Level2, Singleton<ProxyCard>.Instance.GetCardsBySell((int)CardSellType.Level2));
        DicHaveCard.Add((int)CardSellType.Level3, Singleton<ProxyCard>.Instance.GetCardsBySell((int)CardSellType.Level3));
        DicHaveCard.Add((int)CardSellType.Scenes, Singleton<ProxyCard>.Instance.GetCardsBySell((int)CardSellType.Scenes));
        DicHaveCard.Add((int)CardSellType.Other, Singleton<ProxyCard>.Instance.GetCardsBySell((int)CardSellType.Other));
        foreach (List<Card> nList in DicHaveCard.Values)
        {
            if(nList != null && nList.Count > 0)
            {
                IsHaveCard = true;
                break;
            }
        }
        return IsHaveCard;
    }
    #endregion
}
