/*
 * Runs a purchase dialog for a group of related shop entries. Create opens the panel and SetData
 * loads the group via ShopHelper.GetGroupShopConfigs. UpdateUI then shows the first entry's icon,
 * name and description, and fills one buy button per entry. A button calls Invoke_Buy, which sends
 * a first-free purchase straight to BuyGood, checks balances with IsEnough for currency prices, or
 * starts a store purchase for topup-linked entries while keeping the entry in moneyShopConfig.
 * SUCCESS_PAY later completes that kept entry through BuyGood, LimitBuy enforces purchase counters
 * before sending the request, and a buy-success message redraws the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Object = UnityEngine.Object;
using MSG;

public class ChoicesNumberUI : BaseUI
{
    [Header("物品名字")] public Text Name;
    [Header("物品详情")] public Text Desc;
    public Transform ItemParent;
    /// <summary>
    /// Icon currently shown under ItemParent; _UnSpawnItem releases it before every redraw and on
    /// close, so at most one icon exists at a time.
    /// </summary>
    private UIItemBase<ShopConfig.shop> _iconItem;
    public HorizontalLayoutGroup BtnLayoutGroup;
    /// <summary>
    /// Buttons placed in the scene; button i shows group entry i, so entries past BuyItems.Length
    /// get no button.
    /// </summary>
    public ChoicesNumberBuyItem[] BuyItems;
    /// <summary>
    /// Destination passed to GoTo when diamonds or tickets are short.
    /// </summary>
    [Header("点券跳转界面")] public string GoToCoupon = "ShopUI~5";
    private ItemPool _itemPool = new ItemPool();
    private List<ShopConfig.shop> _shopConfigs;
    private bool _isBuying = false;
    /// <summary>
    /// Entry of the pending store purchase, set by Invoke_Buy before the store flow starts and read
    /// by SuccessPay when payment succeeds.
    /// </summary>
    private ShopConfig.shop moneyShopConfig;


    public static void Create(ShopConfig.shop shopConfig)
    {
        // If OpenUI returns something that is not a ChoicesNumberUI, nothing is shown and only an
        // error is logged.
        ChoicesNumberUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.ChoicesNumberUI) as ChoicesNumberUI;
        if (ui != null)
        {
            ui.SetData(shopConfig);
        }
        else
        {
            RENMERIODebuger.LogError("ChoicesNumberUI is null");
        }
    }

    public override void Init()
    {
        base.Init();
        _isBuying = false;
    }

    public override void AddListener()
    {
        base.AddListener();
        // Each subscription here is removed in ReleaseListner with the same message name and
        // method, so any added handler needs a matching removal there.
        Messenger.AddListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), UpdateUI);
        Messenger.AddListener(MSG_PAY.SUCCESS_PAY.ToString(), SuccessPay);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), UpdateUI);
        Messenger.RemoveListener(MSG_PAY.SUCCESS_PAY.ToString(), SuccessPay);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        // Releasing the old icon first keeps repeated refreshes, such as the one after a
        // successful buy, from stacking icons under ItemParent.
        _UnSpawnItem();
        // Only the first entry of the group decides icon, name and description; with an empty
        // group these stay as they were and only the buttons are updated.
        ShopConfig.shop shopConfig = (_shopConfigs.Count > 0) ? _shopConfigs[0] : null;
        if (shopConfig != null)
        {
            ItemModel itemModel = ShopHelper.GetItemModel(shopConfig);
            int itemType = ShopHelper.GetItemType(shopConfig);
            // Types 5, 12, 13 and any unlisted type all use ShopIconItem; only types 11 and 9 pick
            // a different prefab.
            if (itemType == 5) //卡包
            {
                _iconItem = _itemPool.Spawn("ShopIconItem") as UIItemBase<ShopConfig.shop>;
            }
            else if (itemType == 11) //立绘皮肤
            {
                _iconItem = _itemPool.Spawn("ShopFigureIconItem") as UIItemBase<ShopConfig.shop>;
            }
            else if (itemType == 12) //战斗皮肤
            {
                _iconItem = _itemPool.Spawn("ShopIconItem") as UIItemBase<ShopConfig.shop>;
            }
            else if (itemType == 9) //卡背
            {
                _iconItem = _itemPool.Spawn("ShopCardBackIconItem") as UIItemBase<ShopConfig.shop>;
            }
            else if (itemType == 13) //守护
            {
                _iconItem = _itemPool.Spawn("ShopIconItem") as UIItemBase<ShopConfig.shop>;
            }
            else
            {
                _iconItem = _itemPool.Spawn("ShopIconItem") as UIItemBase<ShopConfig.shop>;
            }
            // The as cast gives null when the spawned object is not a UIItemBase<ShopConfig.shop>,
            // in which case no icon is placed or filled.
            if (_iconItem != null)
            {
                ToolUtils.SetParentAndReset(_iconItem.transform, ItemParent);
                _iconItem.SetData(shopConfig);
            }
            //商品名字
            Name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ItemConfig, itemModel.Config.id));
            //商品描述
            Desc.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.ItemConfig, itemModel.Config.id, true));
        }
        // The layout group is switched on so the buttons are arranged for the new visible count,
        // then DisableLayout switches it off again.
        BtnLayoutGroup.enabled = true;
        for (int i = 0, length = BuyItems.Length; i < length; i++)
        {
            // Example: 2 entries and 3 buttons show buttons 0 and 1 with entries 0 and 1 and hide
            // button 2.
            bool isActive = i < _shopConfigs.Count;
            BuyItems[i].gameObject.SetActive(isActive);
            // Tests activeInHierarchy, not isActive, so when the panel itself is inactive no
            // button receives data.
            if (BuyItems[i].gameObject.activeInHierarchy)
            {
                BuyItems[i].SetData(_shopConfigs[i]);
            }
        }
        StartCoroutine(DisableLayout());
    }

    /// <summary>
    /// Waits until the end of the frame so the layout pass has placed the buttons, then turns the
    /// group off so the positions stay fixed.
    /// </summary>
    IEnumerator DisableLayout()
    {
        yield return new WaitForEndOfFrame();
        BtnLayoutGroup.enabled = false;
    }

    public override void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false,
        bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
        _isBuying = false;
        _UnSpawnItem();
    }

    public void SetData(ShopConfig.shop shopConfig)
    {
        // UpdateUI reads _shopConfigs, so the group has to be stored before the redraw.
        this._shopConfigs = ShopHelper.GetGroupShopConfigs(shopConfig);
        this.UpdateUI();
    }

    /// <summary>
    /// A pooled icon goes back to _itemPool; any other icon is removed by destroying every child of
    /// ItemParent. The field is cleared in both cases.
    /// </summary>
    private void _UnSpawnItem()
    {
        if (_iconItem != null)
        {
            var poolObj = _iconItem as IPoolObject;
            if (poolObj != null)
                _itemPool.UnSpawn(poolObj);
            else
                ToolUtils.DestroyChildren(ItemParent);
            _iconItem = null;
        }
    }

    /// <summary>
    /// Called on SUCCESS_PAY; completes the purchase stored by Invoke_Buy's topup branch.
    /// </summary>
    private void SuccessPay()
    {
        BuyGood(moneyShopConfig);
    }

    /// <summary>
    /// A null config does nothing. Entries with limits go through LimitBuy; others send a request
    /// for one unit with the currency from GetBuyType.
    /// </summary>
    private void BuyGood(ShopConfig.shop config)
    {
        if (config != null)
        {
            if (ToolUtils.IsLimitBuy(config))
            {
                //限购
                LimitBuy(config);
            }
            else
            {
                Singleton<ProxyShop>.Instance.BuyShopByID((uint) config.id, GetBuyType(config),1);
            }
        }
    }

    /// <summary>
    /// Topup-linked entries give MONEY_TYPE_NONE. Otherwise the type of the first buy-info item
    /// chooses gold for 1, diamond for 3 and ticket for 5; any other type stays NONE. Example:
    /// first item type 3 returns MONEY_TYPE_DIAMOND as uint.
    /// </summary>
    private uint GetBuyType(ShopConfig.shop config)
    {
        E_MONEY_TYPE moneyType = E_MONEY_TYPE.MONEY_TYPE_NONE;
        if (string.IsNullOrEmpty(config.topup_id))
        {
            List<ItemModel> buyInfos = ShopHelper.GetBuyInfos(config);
            ItemModel itemModel = (buyInfos != null && buyInfos.Count > 0) ? buyInfos[0] : null;
            if (itemModel.Type == 1)
            {
                moneyType = E_MONEY_TYPE.MONEY_TYPE_GOLD;
            }
            else if (itemModel.Type == 3)
            {
                moneyType = E_MONEY_TYPE.MONEY_TYPE_DIAMOND;
            }
            else if (itemModel.Type == 5)
            {
                moneyType = E_MONEY_TYPE.MONEY_TYPE_TICKET;
            }
        }
        return (uint) moneyType;
    }

    /// <summary>
    /// Compares the price against holdings read from ProxyItem for item ids 1, 3 and 5. A diamond
    /// price may be paid from items 3 and 5 together, and the sale price applies while discounting:
    /// price 100 with 60 of item 3 and 50 of item 5 gives 110, which is enough. Too little gold
    /// shows a tip only; too few diamonds or tickets also closes the panel and opens GoToCoupon.
    /// </summary>
    private bool IsEnough(ShopConfig.shop config)
    {
        bool isEnough = true;
        List<ItemModel> buyInfos = ShopHelper.GetBuyInfos(config);
        ItemModel itemModel = (buyInfos != null && buyInfos.Count > 0) ? buyInfos[0] : null;
        if (itemModel.Type == 1)
        {
            if (config.gold_price > Singleton<ProxyItem>.Instance.GetItemNum(1))
            {
                isEnough = false;
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.goldNotEnough);
            }
        }
        else if (itemModel.Type == 3)
        {
            int price = 0;
            if (ToolUtils.IsDiscounting(config))
            {
                price = config.sale_diamond_price;
            }
            else
            {
                price = config.diamond_price;
            }
            if (price > Singleton<ProxyItem>.Instance.GetItemNum(3) + Singleton<ProxyItem>.Instance.GetItemNum(5))
            {
                isEnough = false;
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.diamondNotEnough);
                Invoke_Close();
                GoTo(GoToCoupon);
            }
        }
        else if (itemModel.Type == 5)
        {
            if (config.coupon_price > Singleton<ProxyItem>.Instance.GetItemNum(5))
            {
                isEnough = false;
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ticketNotEnough);
                Invoke_Close();
                GoTo(GoToCoupon);
            }
        }
        return isEnough;
    }

    /// <summary>
    /// Entry point for a buy button. first_free above zero makes the purchase free, and for type 5
    /// only while ProxyUser still reports first use of BuyCardPackage. Free purchases skip the
    /// balance check. Entries without topup_id are paid in game currency, and the rest go through
    /// the store.
    /// </summary>
    public void Invoke_Buy(ShopConfig.shop config)
    {
        bool isFirstFree = config.first_free > 0;
        int type = ShopHelper.GetItemType(config);
        if (type == 5)
        {
            isFirstFree = isFirstFree && Singleton<ProxyUser>.Instance.IsFirstUse(MSG.SyncCharMsg.FirstUseFun.BuyCardPackage);
        }
        if (isFirstFree)
        {
            //限时免费
            BuyGood(config);
        }
        else if (string.IsNullOrEmpty(config.topup_id))
        {
            //金币、钻石、点券
            bool isEnough = IsEnough(config);
            if (isEnough)
            {
                //足够
                BuyGood(config);
            }
        }
        else
        {
            //人民币
            moneyShopConfig = config;
            // When no topup config matches the product id no purchase starts, but moneyShopConfig
            // keeps this entry.
            TopupConfig.topup itemConfig = IAPUtil.GetConfigByProductId(config.topup_id);
            if(itemConfig != null)
            {
                IAPManager.Instance.OnPurchaseClicked(itemConfig.id);
            }
        }
    }

    /// <summary>
    /// Each limit applies only when it is above zero. Checks run daily, weekly, monthly, then
    /// total, and stop at the first one reached with a tip and a log. Example: daily_buy_limit 3
    /// with daily_num 3 blocks the buy. A null record skips every check and buys.
    /// </summary>
    private void LimitBuy(ShopConfig.shop config)
    {
        msg_ShopingRecord record = Singleton<ProxyShop>.Instance.GetShopingRecord(config);
        if (record != null)
        {
            if (config.daily_buy_limit > 0 && record.daily_num >= config.daily_buy_limit)
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitBuyTip);
                RENMERIODebuger.LogError("日购买限制");
                return;
            }
            if (config.week_buy_limit > 0 && record.week_num >= config.week_buy_limit)
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitBuyTip);
                RENMERIODebuger.LogError("周购买限制");
                return;
            }
            if (config.month_buy_limit > 0 && record.month_num >= config.month_buy_limit)
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitBuyTip);
                RENMERIODebuger.LogError("月购买限制");
                return;
            }
            if (config.buy_limit > 0 && record.total_num >= config.buy_limit)
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitBuyTip);
                RENMERIODebuger.LogError("永久购买限制");
                return;
            }
        }
        Singleton<ProxyShop>.Instance.BuyShopByID((uint) config.id, GetBuyType(config), 1);
    }
}
