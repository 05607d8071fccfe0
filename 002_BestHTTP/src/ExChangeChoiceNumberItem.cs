/*
 * One entry in an exchange shop list. SetData parses the row's item_exchange cost into an
 * ItemModel shown in CostKnap. Invoke_Buy checks the player's stock of that item and then the
 * row's purchase limits before asking ProxyShop to buy. When stock is short, the player gets
 * either a plain tooltip or an offer to open the UI named by the shop page's skip field. The free
 * variant stays hidden because isFree is fixed to false.
 */
using MSG;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ExChangeChoiceNumberItem : UIItemBase<ShopConfig.shop>
{
    public GameObject NormalObj;
    public GameObject FreeObj;
    public TextMeshProUGUI BuyText;
    public KnapsackItem CostKnap;
    /// <summary>
    /// Cost item and amount; null until a row with a parsable cost has been set.
    /// </summary>
    ItemModel _costItemModel;
    /// <summary>
    /// Shop page of the current row; its skip field names the UI that GoTo opens.
    /// </summary>
    ShopPageConfig.shoppage _shoppage;
    public override void SetData(ShopConfig.shop data)
    {
        base.SetData(data);
        bool isFree = false;
        NormalObj.gameObject.SetActive(!isFree);
        FreeObj.gameObject.SetActive(isFree);
        // _data has just been set by base.SetData.
        _shoppage = ShopPageConfig.FindshoppageById(_data.page);
        // activeInHierarchy is also false while any parent object is inactive, and in that case
        // the cost is not read.
        if (NormalObj.activeInHierarchy && !string.IsNullOrEmpty(data.item_exchange))
        {
            // Format is "item~amount", e.g. "1001~50" gives item 1001 and amount 50; int.Parse
            // throws on non-numeric parts.
            var temp = data.item_exchange.Split('~');
            if (temp.Length > 1)
            {
                _costItemModel = new ItemModel(int.Parse(temp[0]), int.Parse(temp[1]));
                CostKnap.SetData(_costItemModel);
            }
        }
    }

    public void Invoke_Buy()
    {
        // Stock is checked before limits, so a player short of items never sees a limit tooltip.
        if (CheckEnoughItem())
        {
            if (LimitBuy(_data))
            {
                Singleton<ProxyShop>.Instance.BuyShopByID((uint)_data.id, 0, 1);
            }
        }
        else
        {
            // With no skip target or no cost item only a plain tooltip shows; otherwise the player
            // is offered a jump to where the cost item is obtained.
            if (_shoppage == null || string.IsNullOrEmpty(_shoppage.skip) || _costItemModel == null)
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, LanguageConfig.Get("B1613"));
            }
            else
            {
                TooltipUI.Instance.OpenOKCancelTooltip(string.Format(TextUtil.IsToGoTrail, LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ItemConfig, _costItemModel.Type))),
               TextUtil.GoToTrail,TextUtil.Cancel, GoTo, null);
            }
        }
    }

    private void GoTo()
    {
        if (_shoppage != null)
        {
            if (!string.IsNullOrEmpty(_shoppage.skip))
            {
                // The skip text must match a UIType name, ignoring case; otherwise Enum.Parse
                // throws ArgumentException.
                UIType uiType = (UIType)System.Enum.Parse(typeof(UIType), _shoppage.skip, true);
                Singleton<UIManager>.Instance.OpenUI(uiType);
            }
            else
            {
                RENMERIODebuger.LogError(this.GetType() + "/GoTo()/ _shoppage is null, 请检查！");
            }
        }
    }

    bool CheckEnoughItem()
    {
        if (_costItemModel == null)
        {
            RENMERIODebuger.LogError(this.GetType() + "/CheckEnoughItem()/_costItemModel is null,请检查！");
            return false;
        }
        // Example: cost 50 with 50 held returns true; with 49 held it returns false.
        int nTemp = Singleton<ProxyItem>.Instance.GetItemNum(_costItemModel.Type);
        if (_costItemModel.Num <= nTemp)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false and shows a tooltip at the first limit reached, checking daily, weekly,
    /// monthly and then total. A limit of 0 or less counts as no limit. Rows not marked as limited,
    /// or with no buy record, always pass. Example: daily limit 3 with daily_num 3 is blocked.
    /// </summary>
    bool LimitBuy(ShopConfig.shop config)
    {
        if (ToolUtils.IsLimitBuy(config))
        {
            var shopData = Singleton<ProxyShop>.Instance.GetShopingRecord(config);
            if (shopData != null)
            {
                if (config.daily_buy_limit > 0 && shopData.daily_num >= config.daily_buy_limit)
                {
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitExChangeTip);
                    RENMERIODebuger.LogError("日兑换限制");
                    return false;
                }
                else if (config.week_buy_limit > 0 && shopData.week_num >= config.week_buy_limit)
                {
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitExChangeTip);
                    RENMERIODebuger.LogError("周兑换限制");
                    return false;
                }
                else if (config.month_buy_limit > 0 && shopData.month_num >= config.month_buy_limit)
                {
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitExChangeTip);
                    RENMERIODebuger.LogError("月兑换限制");
                    return false;
                }
                else if (config.buy_limit > 0 && shopData.total_num >= config.buy_limit)
                {
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitExChangeTip);
                    RENMERIODebuger.LogError("永久兑换限制");
                    return false;
                }
            }
        }
        return true;
    }
}
