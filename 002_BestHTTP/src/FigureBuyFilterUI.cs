/*
 * Lists look items from ProxyUser and lets the player buy the queued ones in a single run.
 * BuyFilter wraps one item of type 3, 6 or 13 with its name, sprite, get type and shop entry.
 * BuyFilterItem shows the item in the list and toggles whether it is queued. FigureBuyFilterUI
 * holds the queue in _buyDatas, shows the total, and buys the head item. Each
 * Update_Buy_Figure_Notify equips and removes the head and calls Invoke_Buy again. Once the queue
 * is empty, Invoke_Close sends the changed look to the server.
 */
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BuyFilter
{
    private int _type;
    private int _id;
    private string _name;
    private string _sprite;
    private int _getType;
    private ShopConfig.shop _config;

    public BuyFilter(int _buyType, int _buyId)
    {
        _type = _buyType;
        _id = _buyId;

        // Only types 3, 6 and 13 are loaded. Any other type leaves the name, sprite and shop entry
        // null and the get type at 0.
        if (_buyType == 3)
        {
            //召唤师形象
            var config = SummonerFigureConfig.FindsummonerfigureById(_id);
            if (config != null)
            {
                _getType = config.get_type;
                // The figure sprite path adds _1 to the icon name, so icon X gives
                // Picture/Figure/X_1.
                _sprite = string.Format("Picture/Figure/{0}", config.ico + "_1");
            }
            // The name and the shop entry are looked up even when the config is missing.
            _name = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.SummonerFigureConfig, _id));
            _config = ShopHelper.GetShopConfig(Define.ItemType.SummonerFigure, _buyId);
        }
        else if(_buyType == 6)
        {
            //台座
            var config = PedestalConfig.FindpedestalById(_id);
            if (config != null)
            {
                _getType = config.get_type;
                _sprite = string.Format("Picture/Pedestal/{0}", config.draw);
            }
            _name = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.PedestalConfig, _id));
            _config = ShopHelper.GetShopConfig(Define.ItemType.Pedestal, _buyId);
        }
        else if (_buyType == 13)
        {
            //魔法容器
            MagicContainerConfig.magiccontainer config = MagicContainerConfig.FindmagiccontainerById(_id);
            if (config != null)
            {
                _getType = config.get_type;
                _sprite = string.Format("Picture/MagicConainer/{0}", config.draw);
            }
            _name = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.MagicContainerConfig, _id));
            _config = ShopHelper.GetShopConfig(Define.ItemType.MagicContainer, _buyId);
        }
    }

    public int Type { get { return _type; } }
    public int ID { get { return _id; } }
    public string Name { get { return _name; } }
    public string Sprite { get { return _sprite; } }
    /// <summary>
    /// Read by BuyFilterItem: 3 marks an item that can be queued by clicking. 1, 2 and 4 mark items
    /// shown darkened with a tip and no price.
    /// </summary>
    public int GetBuyType { get { return _getType; } }
    public ShopConfig.shop Config { get { return _config; } }

    public void ReSetID(int resetType, int resetId)
    {
        new BuyFilter(resetType, resetId);
    }
}

public class BuyFilterItem : UIItemBase<BuyFilter>, IPointerClickHandler
{
    public Toggle BuyTog;
    public Text Name;
    public Image HeadIco;
    public Transform GoldTrans;
    public Transform DiamondTrans;
    public Transform CouponTrans;
    public Text TipText;

    protected override void AddListener()
    {
        base.AddListener();
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
    }

    protected override void OnLoad()
    {
        base.OnLoad();
    }

    public override void SetData(BuyFilter data)
    {
        base.SetData(data);

        // Items with get type 3 start out ticked.
        BuyTog.isOn = _data.GetBuyType == 3;
        Name.text = _data.Name;
        HeadIco.sprite = UIPathDefines.GetSpriteByPath(_data.Sprite);
        GoldTrans.gameObject.SetActive(false);
        DiamondTrans.gameObject.SetActive(false);
        CouponTrans.gameObject.SetActive(false);
        // Get types 1, 2 and 4 cannot be queued. They get no prices, a hidden toggle, a dark tint
        // and a tip instead.
        bool isGet = _data.GetBuyType == 1 || _data.GetBuyType == 2 || _data.GetBuyType == 4;
        // Price rows appear only when a shop entry exists, and only for positive prices.
        if (_data.Config != null && !isGet)
        {
            GoldTrans.gameObject.SetActive(_data.Config.gold_price > 0);
            GoldTrans.GetComponent<PropItem>().SetData(_data.Config.gold_price);
            DiamondTrans.gameObject.SetActive(_data.Config.diamond_price > 0);
            DiamondTrans.GetComponent<PropItem>().SetData(_data.Config.diamond_price);
            CouponTrans.gameObject.SetActive(_data.Config.coupon_price > 0);
            CouponTrans.GetComponent<PropItem>().SetData(_data.Config.coupon_price);
        }

        string tipText = string.Empty;
        if (_data.GetBuyType == 1)
        {
            tipText = LanguageConfig.Get("A1366");
        }
        else if (_data.GetBuyType == 2)
        {
            tipText = LanguageConfig.Get("A1367");
        }
        else if (_data.GetBuyType == 4)
        {
            // For get type 4, only summoner figures (type 3) get a tip, naming the card from the
            // config's achieve field. Other types leave the tip empty.
            if (_data.Type == 3)
            {
                SummonerFigureConfig.summonerfigure config = SummonerFigureConfig.FindsummonerfigureById(_data.ID);
                CardConfig.card cardConfig = config != null ? CardConfig.FindcardById(config.achieve) : null;
                if(cardConfig != null)
                {
                    tipText = string.Format(TextUtil.CardDeliveryDesc, cardConfig.name);
                }
            }
        }

        BuyTog.gameObject.SetActive(!isGet);
        // The toggle component is disabled so it does not react by itself; OnPointerClick flips
        // isOn in code.
        BuyTog.enabled = false;
        if(isGet)
        {
            ToolUtils.SetColor(gameObject, ToolUtils.UIDarkColor, false);
            // For items that cannot be queued, the cell background is set to a flat grey (123,
            // 123, 123).
            gameObject.GetComponent<Image>().color = new Color(123f / 255f, 123f / 255f, 123f / 255f);
        }
        else
        {
            ToolUtils.SetColor(gameObject, ToolUtils.UIWhiteColor, false);
            gameObject.GetComponent<Image>().color = Color.white;
        }
        TipText.gameObject.SetActive(isGet);
        TipText.text = tipText;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only queueable items respond, and only while the look is not already owned.
        if(_data.GetBuyType == 3)
        {
            if (!Singleton<ProxyUser>.Instance.IsOwnLookId((ProxyUser.LookDataType)_data.Type, _data.ID))
            {
                // The state before the flip is sent. A ticked item sends true and
                // FigureBuyFilterUI removes it from the queue; an unticked one sends false and is
                // added.
                Messenger.Broadcast<ProxyUser.LookDataType, int, bool>(Define.Update_Eable_Buy_Notif.ToString(), (ProxyUser.LookDataType)_data.Type, _data.ID, BuyTog.isOn);
                BuyTog.isOn = !BuyTog.isOn;
            }
        }
    }
}

public class FigureBuyFilterUI : BaseUI
{
    public DynamicInfinityScrollView FilterDy;
    public Transform GoldTrans;
    public Transform DiamondTrans;
    public Transform CouponTrans;
    public HorizontalLayoutGroup LayoutParent;
    public Text Desc;
    public Text Title;
    public Button SaveBtn;
    public Text NoEnoghMoney;

    /// <summary>
    /// _datas feeds the list. _buyDatas is the queue that is priced and bought, and a purchase run
    /// consumes it from the head.
    /// </summary>
    List<BuyFilter> _datas;
    List<BuyFilter> _buyDatas;
    /// <summary>
    /// Set once an item has been bought during this session, so that closing sends a look change
    /// request.
    /// </summary>
    bool isChange = false;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(Define.Update_Buy_Figure_Notify.ToString(), Update_Buy_Figure_Notify);
        // A successful look change closes the panel.
        Messenger.AddListener(Define.SUCCESS_CHANGE_LOOK_Notify.ToString(), Invoke_Close);
        Messenger.AddListener<ProxyUser.LookDataType, int, bool>(Define.Update_Eable_Buy_Notif.ToString(), _RefreshBuyData);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(Define.Update_Buy_Figure_Notify.ToString(), Update_Buy_Figure_Notify);
        Messenger.RemoveListener(Define.SUCCESS_CHANGE_LOOK_Notify.ToString(), Invoke_Close);
        Messenger.RemoveListener<ProxyUser.LookDataType, int, bool>(Define.Update_Eable_Buy_Notif.ToString(),_RefreshBuyData);
    }

    public override void Init()
    {
        base.Init();
        FilterDy.ResetUI();
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        _datas = Singleton<ProxyUser>.Instance.GetHaveNotBuyFilter();
        _buyDatas = Singleton<ProxyUser>.Instance.GetAbleBuyFilter();
        FilterDy.SetDataProvider(_datas);
        Desc.text = string.Format(TextUtil.BuyFilterDesc, _datas.Count);

        CalMoney();

        // The save button is darkened and disabled when the queue is empty.
        bool canbuy = _buyDatas.Count > 0;
        ToolUtils.SetColor(SaveBtn.gameObject, canbuy ? ToolUtils.UIWhiteColor : ToolUtils.UIDarkColor);
        SaveBtn.enabled = canbuy;
    }

    public void Invoke_Buy()
    {

        // Every queued item is added to the current equipment on each call, including the repeat
        // calls made after each purchase.
        foreach(BuyFilter data in _buyDatas)
        {
            Singleton<ProxyUser>.Instance.AddCurEquip((ProxyUser.LookDataType)data.Type, data.ID);
        }

        int gold = 0;
        int diamond = 0;
        int coupon = 0;
        foreach (BuyFilter data in _buyDatas)
        {
            gold += data.Config.gold_price;
            // Diamonds use the sale price while ToolUtils.IsDiscounting reports a discount for
            // that shop entry.
            diamond += ToolUtils.IsDiscounting(data.Config) ? data.Config.sale_diamond_price : data.Config.diamond_price;
            coupon += data.Config.coupon_price;
        }

        // Totals are checked against item counts: gold against item 1, diamonds against items 3
        // and 5 together, and coupons against item 5. Any shortfall shows a tip and closes the
        // panel.
        if (gold > Singleton<ProxyItem>.Instance.GetItemNum(1))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.goldNotEnough);
            Invoke_Close();
            return;
        }
        if (diamond > Singleton<ProxyItem>.Instance.GetItemNum(3) + Singleton<ProxyItem>.Instance.GetItemNum(5))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.diamondNotEnough);
            Invoke_Close();
            return;
        }
        if (coupon > Singleton<ProxyItem>.Instance.GetItemNum(5))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ticketNotEnough);
            Invoke_Close();
            return;
        }

        // With an empty queue, as at the end of a purchase run, the panel closes instead.
        if(_buyDatas.Count > 0)
        {
            DealBuy();
        }
        else
        {
            Invoke_Close();
        }
    }

    public void DealBuy()
    {
        if(_buyDatas != null && _buyDatas.Count > 0)
        {
            // Only the head of the queue is bought per call. The currency comes from the type of
            // the first ItemModel that ShopHelper returns for its shop entry: 1 means gold, 3
            // diamond and 5 ticket.
            List<ItemModel> itemModels = ShopHelper.GetBuyInfos(_buyDatas[0].Config);
            ItemModel itemModel = itemModels != null && itemModels.Count>0 ? itemModels[0] : null;
            // If there is no buy info, or the type is not 1, 3 or 5, no request is sent and the
            // run stops here.
            if (itemModel == null)
            {
                return;
            }
            if (itemModel.Type == 1)
            {
                _BuyGood(MSG.E_MONEY_TYPE.MONEY_TYPE_GOLD, _buyDatas[0].Config.id);
            }
            else if (itemModel.Type == 3)
            {
                _BuyGood(MSG.E_MONEY_TYPE.MONEY_TYPE_DIAMOND, _buyDatas[0].Config.id);
            }
            else if (itemModel.Type == 5)
            {
                _BuyGood(MSG.E_MONEY_TYPE.MONEY_TYPE_TICKET, _buyDatas[0].Config.id);
            }
        }
    }

    void CalMoney()
    {
        int gold = 0;
        int diamond = 0;
        int coupon = 0;
        // Entries without a shop entry, or with prices that are not positive, add nothing.
        if (_buyDatas != null && _buyDatas.Count > 0)
        {
            foreach (BuyFilter data in _buyDatas)
            {
                if (data.Config != null && data.Config.gold_price > 0)
                {
                    gold += data.Config.gold_price;
                }
                if (data.Config != null && data.Config.diamond_price > 0)
                {
                    diamond += data.Config.diamond_price;
                }
                if (data.Config != null && data.Config.coupon_price > 0)
                {
                    coupon += data.Config.coupon_price;
                }
            }
        }

        GoldTrans.gameObject.SetActive(gold > 0);
        GoldTrans.GetComponent<PropItem>().SetData(gold);

        DiamondTrans.gameObject.SetActive(diamond > 0);
        DiamondTrans.GetComponent<PropItem>().SetData(diamond);

        CouponTrans.gameObject.SetActive(coupon > 0);
        CouponTrans.GetComponent<PropItem>().SetData(coupon);

        bool noMoneyType = gold <= 0 && diamond <= 0 && coupon <= 0;
        // When every total is zero, the diamond row is still shown, with label 0.
        if (noMoneyType)
        {
            DiamondTrans.gameObject.SetActive(true);
        }
        // The warning amount is the first non-zero total in the order gold, diamond, coupon, and
        // it is compared with the synced ticket count. For example, gold 0, diamond 300 and coupon
        // 50 give 300.
        int noEnoghMoney = gold > 0 ? gold : diamond > 0 ? diamond : coupon > 0 ? coupon : 0;
        NoEnoghMoney.text = string.Format(TextUtil.MoneyNoTip2, noEnoghMoney);
        NoEnoghMoney.gameObject.SetActive(noEnoghMoney > Singleton<ProxyUser>.Instance.SyncCharMsg.ticket);
    }

    void _BuyGood(MSG.E_MONEY_TYPE type,int _buyid)
    {
        // Requests one unit of the shop entry with the chosen money type.
        Singleton<ProxyShop>.Instance.BuyShopByID((uint)_buyid, (uint)type, 1);
    }

    void Update_Buy_Figure_Notify()
    {
        // Equips the head item, drops it from the queue, hides the panel and continues with the
        // next item through Invoke_Buy.
        Singleton<ProxyUser>.Instance.AddCurEquip((ProxyUser.LookDataType)_buyDatas[0].Type, _buyDatas[0].ID);
        _buyDatas.RemoveAt(0);
        gameObject.SetActive(false);
        isChange = true;
        Invoke_Buy();
    }

    void _RefreshBuyData(ProxyUser.LookDataType _lookType,int _id,bool isAdd)
    {
        if(isAdd)
        {
            // Removes the first queued entry with the same look type, matched by type rather than
            // by id.
            for (int iG = 0, length = _buyDatas.Count; iG < length; iG++)
            {
                if(_buyDatas[iG].Type == (int)_lookType)
                {
                    _buyDatas.RemoveAt(iG);
                    break;
                }
            }
        }
        else
        {
            _buyDatas.Add(new BuyFilter((int)_lookType, _id));
        }

        // Recomputes the shown totals after every change to the queue.
        CalMoney();
    }

    public override void Invoke_Close()
    {
        if(isChange)
        {
            // Sends the look change request with ProxyUser's current equipment, but only when a
            // purchase happened since the last close.
            Singleton<ProxyUser>.Instance.MSG_CHANGE_CHAR_LOOK_REQ(Singleton<ProxyUser>.Instance.GetCurAbleEquip());
            isChange = false;
        }
        // Reactivates the object that was hidden during a purchase run before the base close runs.
        gameObject.SetActive(true);
        base.Invoke_Close();
    }
}
