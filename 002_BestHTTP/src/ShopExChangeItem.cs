/*
 * Shows one exchange entry: an icon view created once under IconParent, and the cost item parsed
 * from item_exchange. On click it opens the exchange-number window unless a daily, weekly, monthly
 * or total limit has been reached.
 */
using UnityEngine;

public class ShopExChangeItem : UIItemBase<ShopConfig.shop>
{

    public GameObject IconParent;
    private UIItemBase<ShopConfig.shop> _iconItem;

 
    public GameObject BuyObj;
    public KnapsackItem CostKnap;



    protected override void AddListener()
    {
        base.AddListener();
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
    }
    public override void SetData(ShopConfig.shop data)
    {
        base.SetData(data);
        if (_iconItem == null)
        {
            _iconItem= ToolUtils.CreateItem<ShopExChangeIconItem>(IconParent, "ShopExChangeIconItem");
        }
        if (_iconItem != null)
        {
            _iconItem.SetData(data);
        }

        if(!string.IsNullOrEmpty(data.item_exchange))
        {
            // item_exchange is read as id~count, so "1001~50" becomes ItemModel(1001, 50). With
            // fewer than two parts the cost stays unset, and non-numeric parts make int.Parse
            // throw.
            string[] item_ = data.item_exchange.Split('~');
            if (item_.Length > 1)
            {
                ItemModel item = new ItemModel(int.Parse(item_[0]), int.Parse(item_[1]));
                CostKnap.SetData(item);
            }
        }
    }
   
    public void Invoke_ExChange()
    {
        if (LimitBuy(_data))
        {
            ExChangeNumberUI.Create(_data);
        }
    }

    /// <summary>
    /// Returns false at the first limit reached, in the order daily, weekly, monthly, total, after
    /// showing the exchange tooltip. It returns true when the entry is not limited, has no record,
    /// or has reached none of its limits; a limit of 0 is skipped.
    /// </summary>
    private bool LimitBuy(ShopConfig.shop config)
    {
        if (ToolUtils.IsLimitBuy(config))
        {
            MSG.msg_ShopingRecord data = Singleton<ProxyShop>.Instance.GetShopingRecord(config);
            if (data != null)
            {
                if (config.daily_buy_limit > 0 && data.daily_num >= config.daily_buy_limit)
                {
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitExChangeTip);
                    RENMERIODebuger.LogError("日兑换限制");
                    return false;
                }
                if (config.week_buy_limit > 0 && data.week_num >= config.week_buy_limit)
                {
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitExChangeTip);
                    RENMERIODebuger.LogError("周兑换限制");
                    return false;
                }
                if (config.month_buy_limit > 0 && data.month_num >= config.month_buy_limit)
                {
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LimitExChangeTip);
                    RENMERIODebuger.LogError("月兑换限制");
                    return false;
                }
                if (config.buy_limit > 0 && data.total_num >= config.buy_limit)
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
