/*
 * Runs a purchase panel for a group of shop entries. Open asks UIManager for the panel and hands
 * it one shop config. SetData loads the group's configs, the restriction list for the scroll view
 * and the description, and UpdateUI binds one RestrictedNumberBuyItem per config. A click on an
 * item comes back through Invoke_Buy, which checks purchase limits, first-free eligibility and
 * balance before asking ProxyShop to buy one unit. While its listener is registered, the panel
 * closes itself on the shop purchase-success message.
 */
using MSG;
using System.Collections.Generic;
using TMPro;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// ������
/// </summary>
public class LimitedNumberUI : BaseUI
{
    [Header("��Ʒ����")]
    public Text Desc;

    /// <summary>
    /// Fixed set of slots. Configs beyond the array length are never shown, and slots beyond the
    /// group's count are hidden.
    /// </summary>
    public RestrictedNumberBuyItem[] BuyItems;

    public DynamicInfinityScrollView RestrictedDy;

    private bool _isBuying = false;

    [Header("��ȯ��ת����")]
    public string GoToCoupon = "ShopUI~5";

    private ShopConfig.shop _data;

    private List<ShopConfig.shop> _shopConfigs;
    /// <summary>
    /// ���
    /// </summary>
    /// <param name="shopConfig"></param>
    public static void Open(ShopConfig.shop shopConfig)
    {
        // If OpenUI returns null or another panel type, the cast yields null and only an error is
        // logged.
        LimitedNumberUI UI = Singleton<UIManager>.Instance.OpenUI(UIType.LimitedNumberUI) as LimitedNumberUI;
        if (UI != null)
        {
            UI.SetData(shopConfig);
            UI.UpdateUI();
        }
        else
        {
            RENMERIODebuger.LogError("RestrictedNumberUI is Null");
        }
    }

    public override void AddListener()
    {
        base.AddListener();
        //�յ�����ɹ�֮��ص�
        Messenger.AddListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), Invoke_Close);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), Invoke_Close);
    }

    public override void Init()
    {
        base.Init();
        _isBuying = false;
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        // Slot i gets data only when i < _shopConfigs.Count. For example, 3 slots and 2 configs:
        // slots 0 and 1 are filled and slot 2 is hidden. The activeInHierarchy test also skips a
        // slot whose parent is inactive.
        for (int i = 0, count = BuyItems.Length; i < count; i++)
        {
            bool isAvaliable = i < _shopConfigs.Count;
            BuyItems[i].gameObject.SetActive(isAvaliable);
            if (BuyItems[i].gameObject.activeInHierarchy)
            {
                BuyItems[i].SetData(_shopConfigs[i]);
            }
        }
    }



    /// <summary>
    /// ����
    /// </summary>
    /// <param name="data"></param>
    public void SetData(ShopConfig.shop data)
    {
        _data = data;
        // Must be set before UpdateUI, which indexes _shopConfigs.
        _shopConfigs = ShopHelper.GetGroupShopConfigs(data);
        UpdateUI();
        // The scroll view is reset before its data provider is replaced with the entry's
        // restriction items.
        RestrictedDy.ResetUI();
        RestrictedDy.SetDataProvider(ShopHelper.GetRestrictionItems(data));
        // Description comes from ItemConfig, keyed by subtype_id converted to int.
        Desc.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.ItemConfig, ToolUtils.ConvertToInt(data.subtype_id), true));

    }

    public void Invoke_Buy(ShopConfig.shop config)
    {
        // LimitBuy shows its own tooltip when it refuses, so nothing more is needed here.
        if (!LimitBuy(config))//��չ���
        {
            return;
        }

        // first_free > 0 marks a first-free entry. For item type 5 the ProxyUser BuyCardPackage
        // first-use flag must also hold; otherwise the normal cost check applies.
        bool isFirstFree = config.first_free > 0;
        int itemType = ShopHelper.GetItemType(config);

        if (itemType == 5)//�ж���ȯ��
        {
            isFirstFree = isFirstFree && Singleton<ProxyUser>.Instance.IsFirstUse(SyncCharMsg.FirstUseFun.BuyCardPackage);
        }

        if (isFirstFree)//͵������ֵ����
        {
            BuyGood(config);
        }
        else//��ʱ ��Ҫ�ж��Ƿ��ܹ���
        {
            // When IsEnough returns false it has already shown a tooltip, and for types 3 and 5 it
            // has closed the panel and jumped elsewhere.
            bool isEnough = IsEnough(config);
            if (isEnough)
            {
                BuyGood(config);
            }
        }
    }

    /// <summary>
    /// ��ǰ����
    /// </summary>
    /// <param name="config"></param>
    private void BuyGood(ShopConfig.shop config)
    {
        if (config != null)
        {
            // Always buys a quantity of 1, paid with the money type from GetBuyType.
            Singleton<ProxyShop>.Instance.BuyShopByID((uint)config.id, GetBuyType(config), 1);
        }
    }
    /// <summary>
    /// ��ȡ������
    /// </summary>
    /// <returns></returns>
    private uint GetBuyType(ShopConfig.shop config)
    {
        // Returns MONEY_TYPE_NONE as uint when the entry has a topup_id or the first cost type is
        // not 1, 3 or 5. Otherwise type 1 maps to gold, 3 to diamond and 5 to ticket.
        E_MONEY_TYPE buyType = E_MONEY_TYPE.MONEY_TYPE_NONE;

        if (string.IsNullOrEmpty(config.topup_id))
        {
            var buyGoodNeedInfos = ShopHelper.GetBuyInfos(config);
            ItemModel currContainNum = buyGoodNeedInfos != null && buyGoodNeedInfos.Count > 0 ? buyGoodNeedInfos[0] : null;

            if (currContainNum.Type == 1)//���
            {
                buyType = E_MONEY_TYPE.MONEY_TYPE_GOLD;
            }
            else if (currContainNum.Type == 3)//��ʯ
            {
                buyType = E_MONEY_TYPE.MONEY_TYPE_DIAMOND;
            }
            else if (currContainNum.Type == 5)//��ȯ
            {
                buyType = E_MONEY_TYPE.MONEY_TYPE_TICKET;
            }
        }
       
        return (uint)buyType;
    }



    /// <summary>
    /// �Ƿ��㹻
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    private bool IsEnough(ShopConfig.shop config)
    {
        // Only the first cost entry from GetBuyInfos decides which balance is compared, and any
        // other type passes. For type 3 the price (the sale price while ToolUtils.IsDiscounting)
        // is compared with item counts 3 and 5 combined. For example, price 100 with counts 60 and
        // 30 gives 90, which is too little.
        bool res = true;
        var buyGoodNeedInfos = ShopHelper.GetBuyInfos(config);
        ItemModel currContainNum = buyGoodNeedInfos != null && buyGoodNeedInfos.Count > 0 ? buyGoodNeedInfos[0] : null;

        if (currContainNum.Type == 1)//���
        {
            if (config.gold_price > Singleton<ProxyItem>.Instance.GetItemNum(1))
            {
                res = false;
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.goldNotEnough);
            }
        }
        else if (currContainNum.Type == 3)//��ʯ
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
                res = false;
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.diamondNotEnough);
                // The panel closes before GoTo opens the target.
                Invoke_Close();
                GoTo(GoToCoupon);
            }
        }
        else if (currContainNum.Type == 5)//��ȯ
        {
            if (config.coupon_price > Singleton<ProxyItem>.Instance.GetItemNum(5))
            {
                res = false;
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ticketNotEnough);
                Invoke_Close();
                GoTo(GoToCoupon);
            }
        }
        return res;
    }

    public override void Close(System.Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
        // Clears the buying flag after the base close; Init also clears it.
        _isBuying = false;
    }

    /// <summary>
    /// ��չ���
    /// </summary>
    /// <param name="config"></param>
    /// <returns></returns>
    private bool LimitBuy(ShopConfig.shop config)
    {
        // Only entries that ToolUtils.IsLimitBuy flags and that have a ProxyShop record are
        // checked; a null record passes. Each limit counts only when above 0. Limits are tested
        // daily, weekly, monthly, then total, and the first one reached refuses. For example,
        // daily limit 2 with daily_num 2 refuses.
        if (ToolUtils.IsLimitBuy(config))
        {
            var _record = Singleton<ProxyShop>.Instance.GetShopingRecord(config);
            if (_record != null)
            {
                if (config.daily_buy_limit > 0)
                {
                    if (_record.daily_num >= config.daily_buy_limit)//�չ���
                    {
                        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitBuyTip);
                        RENMERIODebuger.LogError("�չ�������");
                        return false;
                    }
                }
                if (config.week_buy_limit > 0)
                {
                    if (_record.week_num >= config.week_buy_limit)//�ܹ���
                    {
                        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitBuyTip);
                        RENMERIODebuger.LogError("�ܹ�������");
                        return false;
                    }
                }
                if (config.month_buy_limit > 0)
                {
                    if (_record.month_num >= config.month_buy_limit)//�¹���
                    {
                        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitBuyTip);
                        RENMERIODebuger.LogError("�¹�������");
                        return false;
                    }
                }
                if (config.buy_limit > 0)
                {
                    if (_record.total_num >= config.buy_limit)//���ɹ���
                    {
                        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitBuyTip);
                        RENMERIODebuger.LogError("���ù�������");
                        return false;
                    }
                }
            }
        }
        return true;
    }
}
