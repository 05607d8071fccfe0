/*
 * Shows one general shop entry: an icon view chosen by item type, plus either a buy area with
 * price and sale info or an owned marker, depending on whether the user already has the item. The
 * price comes from the first buy-info entry, or else from the topup row whose product_id equals
 * the entry's topup_id. Clicks send item types 9, 11, 12 and 13 to a look-and-open view and other
 * types to buying. For prop types 3 and 4, buying first checks the daily, weekly, monthly and
 * total purchase limits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopCommonItem : UIItemBase<ShopConfig.shop>
{
    public GameObject IconParent;
    /// <summary>
    /// Icon view created under IconParent; _iconType records the item type it was built for, so
    /// SetData can tell when it must be replaced.
    /// </summary>
    private UIItemBase<ShopConfig.shop> _iconItem;
    private int _iconType;

    public GameObject BuyObj;
    public KnapsackItem CostKnap;
    public KnaspackCouponItem KnaspackCouponItem;

    public GameObject HaveObj;
    public ShopGroundingItem ShopGround;


    protected override void AddListener()
    {
        base.AddListener();
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
    }
    /// <summary>
    /// The icon is created on first bind and recreated when a pooled item is rebound to a
    /// different item type.
    /// </summary>
    public override void SetData(ShopConfig.shop data)
    {
        base.SetData(data);
        int type = ShopHelper.GetItemType(data);
        if (_iconItem != null && _iconType != type)
        {
            Destroy(_iconItem.gameObject);
            _iconItem = null;
        }
        if (_iconItem == null)
        {
            _iconType = type;
            // Type 9 gets a ShopCardBackIconItem and type 11 the ShopFigureIconItem prefab; every
            // other type, including 5, 12 and 13, gets the ShopIconItem prefab.
            if (type == 5)
            {
                _iconItem = ToolUtils.CreateItem<ShopIconItem>(IconParent, "ShopIconItem");
            }
            else if (type == 11)
            {
                _iconItem = ToolUtils.CreateItem<ShopIconItem>(IconParent, "ShopFigureIconItem");
            }
            else if (type == 12)
            {
                _iconItem = ToolUtils.CreateItem<ShopIconItem>(IconParent, "ShopIconItem");
            }
            else if (type == 9)
            {
                _iconItem = ToolUtils.CreateItem<ShopCardBackIconItem>(IconParent, "ShopCardBackIconItem");
            }
            else if (type == 13)
            {
                _iconItem = ToolUtils.CreateItem<ShopIconItem>(IconParent, "ShopIconItem");
            }
            else
            {
                _iconItem = ToolUtils.CreateItem<ShopIconItem>(IconParent, "ShopIconItem");
            }
        }
        if (_iconItem != null)
        {
            _iconItem.SetData(data);
        }

        // isOwn decides which areas show: BuyObj and ShopGround when the item is not owned,
        // HaveObj when it is.
        bool isOwn = Singleton<ProxyUser>.Instance.IsHaveItem(ShopHelper.GetItemId(data));
        BuyObj.SetActive(!isOwn);
        // The price is filled in only when the buy area is shown.
        if(!isOwn)
        {
            List<ItemModel> buyInfos = ShopHelper.GetBuyInfos(data);
            // A buy-info cost takes priority and hides the coupon view. Only when the list is
            // empty and topup_id is set is the topup table searched linearly for a matching
            // product_id.
            if (buyInfos.Count > 0)
            {
                KnaspackCouponItem.gameObject.SetActive(false);
                CostKnap.gameObject.SetActive(true);
                CostKnap.SetData(buyInfos[0]);
            }
            else if(!string.IsNullOrEmpty(data.topup_id))
            {
                var _topups = TopupConfig.GetDict();
                TopupConfig.topup _topup = null;
                foreach(var _value in _topups.Values)
                {
                    if(_value.product_id == data.topup_id)
                    {
                        _topup = _value;
                        break;
                    }
                }
                if (_topup != null)
                {
                    KnaspackCouponItem.gameObject.SetActive(true);
                    CostKnap.gameObject.SetActive(false);
                    KnaspackCouponItem.SetData(_topup);
                }
            }
        }
        if(!isOwn)
        {
            ShopGround.gameObject.SetActive(true);
            ShopGround.SetData(data);
        }
        else
        {
            ShopGround.gameObject.SetActive(false);
        }
        HaveObj.SetActive(isOwn);
    }

    /// <summary>
    /// Types 9, 11, 12 and 13 open through LookAndOpen with the item id; any other type goes
    /// through Invoke_Buy.
    /// </summary>
    public void Invoke_Skin()
    {
        if (_data != null)
        {
            int type = ShopHelper.GetItemType(_data);
            if (type == 9 || type == 12 || type == 11 || type==13)
            {
                Singleton<ProxyUser>.Instance.LookAndOpen(ShopHelper.GetItem(_data).id);
            }
            else
            {
                Invoke_Buy();
            }
        }
    }

    /// <summary>
    /// Does nothing when the item is already owned. Prop types 3 and 4 pass through LimitDetails;
    /// others open the quantity chooser directly.
    /// </summary>
    public void Invoke_Buy()
    {
        if (_data != null)
        {
            var have = Singleton<ProxyUser>.Instance.IsHaveItem(ShopHelper.GetItemId(_data));
            if (!have)
            {
                if (ToolUtils.GetPropType(_data) == 4 ||
                    ToolUtils.GetPropType(_data) == 3)
                {
                    LimitDetails(_data);
                }
                else
                {
                    ChoicesNumberUI.Create(_data);
                }
            }
        }
    }

    /// <summary>
    /// When the entry is limited and a purchase record exists, the limits are checked in the order
    /// daily, weekly, monthly, total; a limit of 0 is skipped. The first one reached shows the
    /// tooltip, logs and returns without opening a window. Example: daily_buy_limit 2 and daily_num
    /// 2 stop at the daily check. In every other case LimitedNumberUI opens.
    /// </summary>
    private void LimitDetails(ShopConfig.shop config)
    {
        if (ToolUtils.GetPropType(_data) == 4 || ToolUtils.GetPropType(_data) == 3)
        {
            if (ToolUtils.LimitBuyShopItem(config))
            {
                var data = Singleton<ProxyShop>.Instance.GetShopingRecord(config);
                if (data != null)
                {
                    if (config.daily_buy_limit > 0 && data.daily_num >= config.daily_buy_limit)
                    {
                        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitBuyTip);
                        RENMERIODebuger.LogError("日购买限制");
                        return;
                    }
                    if (config.week_buy_limit > 0 && data.week_num >= config.week_buy_limit)
                    {
                        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitBuyTip);
                        RENMERIODebuger.LogError("周购买限制");
                        return;
                    }
                    if (config.month_buy_limit > 0 && data.month_num >= config.month_buy_limit)
                    {
                        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitBuyTip);
                        RENMERIODebuger.LogError("月购买限制");
                        return;
                    }
                    if (config.buy_limit > 0 && data.total_num >= config.buy_limit)
                    {
                        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitBuyTip);
                        RENMERIODebuger.LogError("永久购买限制");
                        return;
                    }
                }
                LimitedNumberUI.Open(_data);
            }
            else
            {
                LimitedNumberUI.Open(_data);
            }
        }
    }
}
