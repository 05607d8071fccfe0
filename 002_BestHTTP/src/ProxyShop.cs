/*
 * Client-side shop state for the game server, kept in a singleton. On the first page query it
 * groups the shop table rows by page. It sends purchase requests and handles their replies, and
 * keeps the latest limited-purchase record for each item as the server syncs or updates them. It
 * also caches store product lists handed in from outside, for lookup by product id. Init registers
 * the three message handlers and Remove unregisters them, so the handlers only run between those
 * two calls.
 */
using System.Collections.Generic;
using System.Linq;
using MSG;

public class ProxyShop : Singleton<ProxyShop>, IProxy
{
    /// <summary>
    /// Top-level shop rows keyed by page. This stays null until the first GetShopConfigByPage call
    /// builds it, and ClearAllDatas sets it back to null so the next query rebuilds it.
    /// </summary>
    private Dictionary<int, List<ShopConfig.shop>> _shopConfigDic;
    private List<Prime31.StoreKitProduct> _products;
    private List<Prime31.GoogleSkuInfo> _googleProducts;
    /// <summary>
    /// Latest purchase record per item_id. A later sync or update for the same id replaces the
    /// earlier entry, so each id holds at most one record.
    /// </summary>
    Dictionary<int, msg_ShopingRecord> shopingRecords = new Dictionary<int, msg_ShopingRecord>();

    public ProxyShop() { }

    public override void Init()
    {
        base.Init();
        // The server reply handlers below can only reach this instance after they are registered
        // here.
        AddListener();
    }

    public override void Remove()
    {
        base.Remove();
        ReleaseListener();
    }

    #region 消息监听
    /// <summary>
    /// 监听
    /// </summary>
    public void AddListener()
    {
        MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_MARKET_BUY_RES, MSG_MARKET_BUY_RES);
        MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_SYNC_SHOPING_RECORD, MSG_SYNC_SHOPING_RECORD);
        MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_UPDATE_SHOPINT_RECORD, MSG_UPDATE_SHOPINT_RECORD);
    }
	
    /// <summary>
    /// 移除监听
    /// </summary>
    public void ReleaseListener()
    {
        MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_MARKET_BUY_RES, MSG_MARKET_BUY_RES);
        MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_SYNC_SHOPING_RECORD, MSG_SYNC_SHOPING_RECORD);
        MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_UPDATE_SHOPINT_RECORD, MSG_UPDATE_SHOPINT_RECORD);
    }
    #endregion

    #region 商店配置

    /// <summary>
    /// Returns the shop rows whose page equals pageId. The grouping is built once from the whole
    /// shop table and cached. A page with no top-level rows gives null, not an empty list. The
    /// returned list is the cached instance itself, so a caller that changes it also changes later
    /// results.
    /// </summary>
    public List<ShopConfig.shop> GetShopConfigByPage(int pageId)
    {
        if (_shopConfigDic == null)
        {
            _shopConfigDic = new Dictionary<int, List<ShopConfig.shop>>();
            foreach (ShopConfig.shop cfg in ShopConfig.GetDict().Values)
            {
                // Only rows with shop_group 0 or less are grouped by page. The other rows are
                // reached through their group leader by ShopHelper.GetGroupShopConfigs, which
                // collects the rows whose shop_group equals the leader's id.
                if (cfg.shop_group > 0) continue;//如果是副标签则不处理
                int page = cfg.page;
                if (_shopConfigDic.ContainsKey(page))
                {
                    _shopConfigDic[page].Add(cfg);
                }
                else
                {
                    List<ShopConfig.shop> list = new List<ShopConfig.shop>();
                    list.Add(cfg);
                    _shopConfigDic.Add(page, list);
                }
            }
        }

        return _shopConfigDic.ContainsKey(pageId) ? _shopConfigDic[pageId] : null;
    }

    /// <summary>
    /// Parses the page's child field into ids with ToolUtils.GetFirstSplitStringToInt. It keeps
    /// each child page that exists and has show above zero, in the order listed. It returns an
    /// empty list, never null, when the page is missing, has no children, or none of them is shown.
    /// </summary>
    public List<ShopPageConfig.shoppage> GetChildShopPages(int pageId)
    {
        List<ShopPageConfig.shoppage> list = new List<ShopPageConfig.shoppage>();
        ShopPageConfig.shoppage config = ShopPageConfig.FindshoppageById(pageId);
        if (config != null && !string.IsNullOrEmpty(config.child))
        {
            List<int> childList = ToolUtils.GetFirstSplitStringToInt(config.child);
            for (int i = 0; i < childList.Count; i++)
            {
                ShopPageConfig.shoppage child = ShopPageConfig.FindshoppageById(childList[i]);
                if (child != null && child.show > 0)
                {
                    list.Add(child);
                }
            }
        }

        return list;
    }

    #endregion

    #region Message
    /// <summary>
    /// 购买道具
    /// </summary>
    public void BuyShopByID(uint shopID,uint moneyType = 1, uint count = 1)
    {
        // Sends the shop row id, currency type and quantity. With the defaults it buys one unit
        // with currency type 1.
        MarketBuyReqMsg co = new MarketBuyReqMsg();
        co.buy_id = shopID;
        co.buy_moneytype = moneyType;
        co.buy_num = count;
        GameSocketManager.Instance.SendMsg(MSG.MSG_TYPE.MSG_MARKET_BUY_REQ, co, GameSocketType.GameServer);

        // Opens a waiting overlay under key 1. MSG_MARKET_BUY_RES closes it with the same key when
        // the server replies.
        WaitingUI.Instance.OpenWaitingUI(null, 5F, 93F, 1);
    }

    /// <summary>
    /// 购买道具返回
    /// </summary>
    /// <param name="_msgData"></param>
    private void MSG_MARKET_BUY_RES(byte[] _msgData)
    {
        // The overlay is closed before the error check, so it also goes away when a purchase
        // fails.
        WaitingUI.Instance.CloseWaitingUI(1);
        // The reply is read as a UseItemResMsg, and its src_id is used as the id of the shop row
        // that was bought.
        var res = GameSocketManager.ProtoBuf_Deserialize<UseItemResMsg>(_msgData);
        if (ToolUtils.CheckSucess(res.errorCode))
        {
            ShopConfig.shop config = ShopConfig.FindshopById((int)res.src_id);
            // When the bought item has item type 10 and the most recent card group has no name
            // yet, ProxyCard is asked to name that group after the item.
            if (config != null && ShopHelper.GetItem(config).type == 10)
            {
                CardGroupData cardGroup = Singleton<ProxyCard>.Instance.GetLastGroupData();
                if (cardGroup != null && string.IsNullOrEmpty(cardGroup.GroupName))
                {
                    Singleton<ProxyCard>.Instance.MSG_CARDGROUP_NAME_REQ((int)cardGroup.GroupID,ShopHelper.GetItem(config).name);
                }
            }

            Messenger.Broadcast(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString());
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_goumaichenggong", 1, 1f, null, null);
        }
        // The reply goes to AwardManager whether or not the purchase succeeded.
        Singleton<AwardManager>.Instance.ProgressMsg(res);
    }

    /// <summary>
    /// 同步抢购记录
    /// </summary>
    /// <param name="_msgDatas"></param>
    void MSG_SYNC_SHOPING_RECORD(byte[] _msgDatas)
    {
        // Merges a batch of records into shopingRecords: new ids are added and existing ids
        // overwritten. Ids missing from the batch keep their old record. Unlike
        // MSG_UPDATE_SHOPINT_RECORD, this handler broadcasts no event.
        var res = GameSocketManager.ProtoBuf_Deserialize<msg_syncShopingRecord>(_msgDatas);
        if(res == null)
        {
            return;
        }
        if(res != null && res.records.Count > 0)
        {
            foreach(var msg in res.records)
            {
                if (!shopingRecords.ContainsKey(msg.item_id))
                {
                    shopingRecords.Add(msg.item_id,msg);
                }
                else
                {
                    shopingRecords[msg.item_id] = msg;
                }
            }
        }
    }

    /// <summary>
    /// 所有限量购买记录
    /// </summary>
    /// <returns></returns>
    public List<msg_ShopingRecord> GetRestrictedRecords()
    {
        // Returns a new list built from the dictionary values, in dictionary enumeration order.
        // Callers can change the list without touching the stored records.
        return shopingRecords.Values.ToList();
    }

    /// <summary>
    /// 判断是否有抢购记录
    /// </summary>
    /// <param name="item_id"></param>
    /// <returns></returns>
    public bool HasShopingRecord(int item_id)
    {
        bool result = false;
        if (shopingRecords.ContainsKey(item_id))
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// 获取单条抢购记录
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    public msg_ShopingRecord GetShopingRecord(ShopConfig.shop config)
    {
        // config.id is used as the record key, the same key the handlers take from item_id.
        return GetShopingRecordById(config.id);
    }

    /// <summary>
    /// 获取单条抢购记录
    /// </summary>
    /// <param name="configId"></param>
    /// <returns></returns>
    public msg_ShopingRecord GetShopingRecordById(int configId)
    {
        // Returns null when no record has been received for this id.
        if (shopingRecords.ContainsKey(configId))
        {
            return shopingRecords[configId];
        }
        return null;
    }

    /// <summary>
    /// 更新购买记录
    /// </summary>
    /// <param name="_msgDatas"></param>
    void MSG_UPDATE_SHOPINT_RECORD(byte[] _msgDatas)
    {
        // Adds or replaces this one record, then broadcasts MSG_UPDATE_LIMITRECORD.
        var res = GameSocketManager.ProtoBuf_Deserialize<msg_ShopingRecord>(_msgDatas);
        if (!shopingRecords.ContainsKey(res.item_id))
        {
            shopingRecords.Add(res.item_id,res);
        }
        else
        {
            shopingRecords[res.item_id] = res;
        }

        Messenger.Broadcast(MSG_SHOP.MSG_UPDATE_LIMITRECORD.ToString());
    }

    #endregion

    /// <summary>
    /// Replaces the list that GetStoreProduct searches. Passing null makes every lookup return
    /// null.
    /// </summary>
    public void SetStoreProduct(List<Prime31.StoreKitProduct> list)
    {
        _products = list;
    }

    public void SetGoogleProduct(List<Prime31.GoogleSkuInfo> list)
    {
        _googleProducts = list;
    }

    /// <summary>
    /// Linear search by productId. It returns the first match, or null when the list is unset or
    /// holds no match.
    /// </summary>
    public Prime31.GoogleSkuInfo GetGoogleProduct(string id)
    {
        if (_googleProducts == null)
        {
            return null;
        }
        for (int i = 0; i < _googleProducts.Count; i++)
        {
            if (_googleProducts[i].productId == id)
            {
                return _googleProducts[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Same search as GetGoogleProduct, but over the StoreKit list and matching on
    /// productIdentifier.
    /// </summary>
    public Prime31.StoreKitProduct GetStoreProduct(string id)
    {
        if (_products == null)
        {
            return null;
        }
        for (int i = 0; i < _products.Count; i++)
        {
            if (_products[i].productIdentifier == id)
            {
                return _products[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Sets the page grouping back to null so it is rebuilt on the next query, drops the StoreKit
    /// product list and empties the purchase records. The Google product list is not touched.
    /// </summary>
    public void ClearAllDatas()
    {
        _shopConfigDic = null;
        _products = null;
        shopingRecords.Clear();
    }
}
