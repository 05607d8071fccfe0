/*
 * Shows an exchange entry's icon at native size, its localized name, an x-count when more than one
 * unit is given, and limit text built from the user's purchase record. The pool callbacks only
 * toggle the GameObject's active state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopExChangeIconItem : UIItemBase<ShopConfig.shop>, IPoolObject
{
    public Image Icon;
    public Text Name;
    public Image Numbg;
    public Text Num;
    [Header("限制兑换")]
    public Text ExChangeLimitText;
    #region 实现接口

    public override void SetData(ShopConfig.shop data)
    {
        base.SetData(data);
        Icon.sprite = ItemHelper.GetItemSprite(ShopHelper.GetItem(data));
        Icon.SetNativeSize();
        Name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ItemConfig, ShopHelper.GetItemId(data)));
        if (Num != null)
        {
            // Example: Num 5 gives "x5" with the count background shown; Num 1 gives empty text
            // and hides the background.
            Num.text = ShopHelper.GetItemModel(data).Num > 1 ? ("x" + ShopHelper.GetItemModel(data).Num) : string.Empty;
        }

        if (Numbg != null)
        {
            Numbg.gameObject.SetActive((ShopHelper.GetItemModel(data).Num > 1));
        }
        ExChangeLimit(data);
    }
    protected override void AddListener()
    {
        base.AddListener();
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
    }
    public POOLOBJ_TYPE PoolType { get; set; }
    public void OnClear()
    {
        
    }

    public bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        return true;
    }
    public void OnClick(uint playerId)
    {
    }

    public void OnHold(uint playerId)
    {
    }

    public void OnSpawn()
    {
        this.gameObject.SetActive(true);
    }

    public void OnTouch(uint playerId)
    {
        
    }

    public void OnUnSpawn()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// For each limit above 0, adds one formatted line with the current count and the limit, in the
    /// order day, week, month, permanent. The count is 0 when there is no record. Example: daily
    /// limit 3 and weekly limit 10, with daily_num 1 and week_num 4, give the day text with 1 and 3
    /// followed by the week text with 4 and 10.
    /// </summary>
    private void ExChangeLimit(ShopConfig.shop shop)
    {
        if(shop == null)
        {
            return;
        }
        if (ExChangeLimitText != null)
        {
            ExChangeLimitText.gameObject.SetActive(ToolUtils.IsLimitBuy(shop));
            // The text is rebuilt only when the object is active in the hierarchy, which also
            // requires its parents to be active.
            if (ExChangeLimitText.gameObject.activeInHierarchy)
            {
                string text = string.Empty;
                MSG.msg_ShopingRecord data = Singleton<ProxyShop>.Instance.GetShopingRecord(shop);
                int num = 0;
                if (shop.daily_buy_limit > 0)
                {
                    num = data != null ? data.daily_num : 0;
                    text = string.Format(TextUtil.DayLimitExChange, num, shop.daily_buy_limit);
                }

                if (shop.week_buy_limit > 0)
                {
                    num = data != null ? data.week_num : 0;
                    text += string.Format(TextUtil.WeekLimitExChange, num, shop.week_buy_limit);
                }

                if (shop.month_buy_limit > 0)
                {
                    num = data != null ? data.month_num : 0;
                    text += string.Format(TextUtil.MonthLimitExChange, num, shop.month_buy_limit);
                }

                if (shop.buy_limit > 0)
                {
                    num = data != null ? data.total_num : 0;
                    text += string.Format(TextUtil.PermanentLimitExChange, num, shop.buy_limit);
                }
                ExChangeLimitText.text = text;
            }
        }
    }

    string IPoolObject.name
    {
        get { return base.name; }
        set { base.name = value; }
    }
    #endregion
}
