/*
 * Displays a shop item as an icon, with name, stack count, an optional monthly-card timer and a
 * purchase limit line. SetData fills these from the shop entry through ShopHelper, then refreshes
 * the VIP timer and the limit text. The item implements IPoolObject so pools can show and hide it
 * on spawn and unspawn. It listens for character sync messages to refresh the VIP remaining time
 * while subscribed.
 */
using MSG;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class ShopIconItem : UIItemBase<ShopConfig.shop>, IPoolObject
{
    public Image Icon;
    public Text Name;
    public Image Numbg;
    public Text Num;
    [Header("月卡")]
    public VipLastTimeItem VipLastTimeItem;
    [Header("限购")]
    public Text BuyLimitText;

    protected override void AddListener()
    {
        base.AddListener();
        // The VIP remaining time comes from the synced character data, so each sync refreshes it.
        Messenger.AddListener(MSG_UI.ON_SYNC_CHAR.ToString(), VipLastShow);
        Messenger.AddListener(MSG_SHOP.MSG_UPDATE_LIMITRECORD.ToString(), MSG_UPDATE_LIMITRECORD);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_UI.ON_SYNC_CHAR.ToString(), VipLastShow);
        Messenger.RemoveListener(MSG_SHOP.MSG_UPDATE_LIMITRECORD.ToString(), MSG_UPDATE_LIMITRECORD);
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        if (VipLastTimeItem == null)
        {
            // Falls back to a child search, including inactive children, when the inspector field
            // is unset.
            VipLastTimeItem = transform.GetComponentInChildren<VipLastTimeItem>(true);
        }
    }

    public override void SetData(ShopConfig.shop data)
    {
        base.SetData(data);
        Icon.sprite = ItemHelper.GetItemSprite(ShopHelper.GetItem(data));
        Icon.SetNativeSize();
        Name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.ItemConfig, ShopHelper.GetItemId(data)));
        if (Num != null)
        {
            // Count text and its background appear only for stacks above one. Example: Num 5 shows
            // "x5", and Num 1 shows nothing.
            Num.text = ShopHelper.GetItemModel(data).Num > 1 ? "x" + ShopHelper.GetItemModel(data).Num : string.Empty;
        }
        if (Numbg!=null)
        {
            Numbg.gameObject.SetActive(ShopHelper.GetItemModel(data).Num > 1);
        }

        VipLastShow();
        BuyLimit(data);
    }

    public POOLOBJ_TYPE PoolType { get; set; }

    /// <summary>
    /// Pool spawn and unspawn only toggle the GameObject; data is set afterwards through SetData.
    /// </summary>
    public void OnSpawn()
    {
        gameObject.SetActive(true);
    }

    public void OnUnSpawn()
    {
        gameObject.SetActive(false);
    }

    public void OnClear()
    {

    }

    public bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        return true;
    }

    public void OnTouch(uint playerId)
    {

    }

    public void OnClick(uint playerId)
    {

    }

    public void OnHold(uint playerId)
    {

    }

    private void VipLastShow()
    {
        if (this.VipLastTimeItem != null)
        {
            this.VipLastTimeItem.gameObject.SetActive(false);

            // The timer appears only for entries with a top-up id; all other entries keep it
            // hidden.
            if (Data != null && !string.IsNullOrEmpty(Data.topup_id))
            {
                this.VipLastTimeItem.gameObject.SetActive(true);
                this.VipLastTimeItem.SetData(TextUtil.VipTimeLastName,
                    string.Format(TextUtil.VipTimeLastContent, ToolUtils.GetDay(Singleton<ProxyUser>.Instance.SyncCharMsg.vip_last_time)));
            }
        }
    }

    /// <summary>
    /// Builds one line by appending a segment for each period whose limit is positive, in the order
    /// day, week, month, then total. Purchased counts come from the shop record, or 0 when there is
    /// none. Example: daily limit 3 and total limit 10 with record counts 1 and 4 gives
    /// DayLimitBuy(1,3) followed by PermanentLimitBuy(4,10).
    /// </summary>
    private void BuyLimit(ShopConfig.shop shop)
    {
        if (this.BuyLimitText != null)
        {
            this.BuyLimitText.gameObject.SetActive(ToolUtils.IsLimitBuy(shop));

            // Checked in hierarchy, so nothing is written when a parent is inactive even if the
            // item is limited.
            if (this.BuyLimitText.gameObject.activeInHierarchy)
            {
                string buyLimitInfoText = string.Empty;
                var shopingRecord = Singleton<ProxyShop>.Instance.GetShopingRecord(shop);
                int num = 0;

                if (shop.daily_buy_limit > 0)
                {
                    num = shopingRecord != null ? shopingRecord.daily_num : 0;
                    buyLimitInfoText = string.Format(TextUtil.DayLimitBuy, num, shop.daily_buy_limit);
                }

                if (shop.week_buy_limit > 0)
                {
                    num = shopingRecord != null ? shopingRecord.week_num : 0;
                    buyLimitInfoText += string.Format(TextUtil.WeekLimitBuy, num, shop.week_buy_limit);
                }

                if (shop.month_buy_limit > 0)
                {
                    num = shopingRecord != null ? shopingRecord.month_num : 0;
                    buyLimitInfoText += string.Format(TextUtil.MonthLimitBuy, num, shop.month_buy_limit);
                }

                if (shop.buy_limit > 0)
                {
                    num = shopingRecord != null ? shopingRecord.total_num : 0;
                    buyLimitInfoText += string.Format(TextUtil.PermanentLimitBuy, num, shop.buy_limit);
                }

                this.BuyLimitText.text = buyLimitInfoText;
            }
        }
    }

    private void MSG_UPDATE_LIMITRECORD()
    {
        if (this.BuyLimitText.gameObject.activeInHierarchy)
        {
        }
    }
}
