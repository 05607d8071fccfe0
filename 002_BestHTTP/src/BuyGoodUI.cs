/*
 * Handles the case where the player lacks an item needed for some cost by offering to buy exactly
 * the missing amount from the shop. Open shows the panel through UIManager and hands it an
 * AwardManager.CostCheckModel. SetData then resolves the shop entry for the missing item and
 * computes the shortfall. UpdateUI displays the total price, and _BuyGood checks the player's
 * currency before sending the purchase request. The panel closes itself, clearing its fields, when
 * the shop broadcasts a successful purchase, so the stored model and shop entry are only valid
 * between SetData and that close.
 */
using System.Collections.Generic;
using MSG;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BuyGoodUI : BaseUI
{
    public Text Desc;
    public Button BuyBtn;
    public KnapsackItem CostKnap;
    public Text TipText;
    public GameObject TipIcon;
    /// <summary>
    /// Navigation target passed to GoTo when diamonds or tickets are insufficient; it is editable
    /// in the inspector.
    /// </summary>
    [Header("兑换跳转链接")]
    public string GoToCoupon = "ShopUI~5";
    /// <summary>
    /// Set by SetData and cleared by Invoke_Close; UpdateUI and _BuyGood both read it, so they must
    /// run after SetData.
    /// </summary>
    private AwardManager.CostCheckModel _model;

    private ShopConfig.shop _shopData;
    /// <summary>
    /// Number of items still missing, which multiplies every unit price shown or charged.
    /// </summary>
    private int _curBuyCount;

    public static void Open(AwardManager.CostCheckModel model)
    {
        BuyGoodUI bgUI =
            Singleton<UIManager>.Instance.OpenUI(UIType.BuyGoodUI) as BuyGoodUI;
        if (bgUI != null)
        {
            bgUI.SetData(model);
        }
        else
        {
            RENMERIODebuger.LogError("BuyGoodUI is null");
        }
    }

    public override void AddListener()
    {
        base.AddListener();
        // Ties closing to the shop's success broadcast, so a completed purchase dismisses this
        // panel; ReleaseListner removes the same handler.
        Messenger.AddListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), Invoke_Close);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), Invoke_Close);
    }

    public override void Invoke_Close()
    {
        // Resets all purchase state so a reopened panel cannot reuse a previous model or count.
        base.Invoke_Close();
        _model = null;
        _shopData = null;
        _curBuyCount = 0;
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        Desc.text = string.Format(TextUtil.BuyResNotEnough,
            LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ItemConfig, _model.CostType)));

        // Only the first buy-info entry is used as the price, and the button is hidden when the
        // shop entry yields none.
        List<ItemModel> models = ShopHelper.GetBuyInfos(_shopData);
        ItemModel costModel = models != null && models.Count > 0 ? models[0] : null;
        BuyBtn.gameObject.SetActive(costModel != null);
        if (BuyBtn.gameObject.activeInHierarchy)
        {
            // Turns the unit price into the total, e.g. a unit price of 20 with a shortfall of 7
            // shows 140.
            costModel.SetNum(costModel.Num * _curBuyCount);
            CostKnap.SetData(costModel);
        }

        TipText.enabled = false;
        TipIcon.SetActive(false);
        // Only diamond prices get the shortfall tip; gold and coupon prices never show it.
        if (costModel != null && costModel.Type == (int) Define.PropType.Diamond)
        {
            var isEnough = Singleton<ProxyItem>.Instance.CostCheck(costModel.Type, costModel.Num);
            if (!isEnough)
            {
                TipText.enabled = true;
                TipIcon.SetActive(true);
                // Diamonds still needed, e.g. a total of 140 with 100 owned shows 40.
                var leftNum = costModel.Num - Singleton<ProxyItem>.Instance.GetItemNum(costModel.Type);
                TipText.text = string.Format(TextUtil.Shop_Cost_Ticket, leftNum);
            }
        }
    }

    /// <summary>
    /// Validates that the player can afford unit price times _curBuyCount in the chosen currency,
    /// then queues the cost model and sends the purchase request.
    /// </summary>
    private void _BuyGood(MSG.E_MONEY_TYPE type)
    {
        uint moneyType = (uint) type;
        switch (type)
        {
            case MSG.E_MONEY_TYPE.MONEY_TYPE_GOLD:
                if (_shopData.gold_price * _curBuyCount > Singleton<ProxyItem>.Instance.GetItemNum((int) Define.PropType.Gold))
                {
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.goldNotEnough);
                    return;
                }

                break;
            case MSG.E_MONEY_TYPE.MONEY_TYPE_DIAMOND:
                // Diamond purchases are checked against diamonds and coupons combined, e.g. a
                // total of 140 passes with 100 diamonds and 50 coupons.
                if (_shopData.diamond_price * _curBuyCount > Singleton<ProxyItem>.Instance.GetItemNum((int) Define.PropType.Diamond) + Singleton<ProxyItem>.Instance.GetItemNum((int) Define.PropType.Coupon))
                {
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.diamondNotEnough);
                    // Closing runs before GoTo, and it also clears _shopData and _model, so
                    // nothing here may use them after this point.
                    Invoke_Close();
                    GoTo(GoToCoupon);
                    return;
                }

                break;
            case MSG.E_MONEY_TYPE.MONEY_TYPE_TICKET:
                if (_shopData.coupon_price * _curBuyCount > Singleton<ProxyItem>.Instance.GetItemNum((int) Define.PropType.Coupon))
                {
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ticketNotEnough);
                    Invoke_Close();
                    GoTo(GoToCoupon);
                    return;
                }

                break;
        }

        // The model is queued with AwardManager before the purchase request is sent.
        Singleton<AwardManager>.Instance.Enqueue(_model);
        Singleton<ProxyShop>.Instance.BuyShopByID((uint) _shopData.id, moneyType, (uint) _curBuyCount);
    }

    public void SetData(AwardManager.CostCheckModel model)
    {
        _model = model;

        _shopData = ItemHelper.GetShop(ItemConfig.FinditemById(_model.CostType, false));
        // Shortfall between what the cost needs and what is owned, e.g. CostNum 10 with 3 owned
        // gives 7.
        _curBuyCount = model.CostNum - Singleton<ProxyItem>.Instance.GetItemNum(_model.CostType);
        UpdateUI();
    }

    /// <summary>
    /// Chooses the currency from the type of the first buy-info entry; a type other than gold,
    /// diamond or coupon does nothing.
    /// </summary>
    public void Invoke_Buy()
    {
        List<ItemModel> models = ShopHelper.GetBuyInfos(_shopData);
        ItemModel costModel = models != null && models.Count > 0 ? models[0] : null;
        if (costModel.Type == (int) Define.PropType.Gold)
        {
            _BuyGood(MSG.E_MONEY_TYPE.MONEY_TYPE_GOLD);
        }
        else if (costModel.Type == (int) Define.PropType.Diamond)
        {
            _BuyGood(MSG.E_MONEY_TYPE.MONEY_TYPE_DIAMOND);
        }
        else if (costModel.Type == (int) Define.PropType.Coupon)
        {
            _BuyGood(MSG.E_MONEY_TYPE.MONEY_TYPE_TICKET);
        }
    }
}
