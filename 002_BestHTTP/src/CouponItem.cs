/*
 * Renders one top-up product in the coupon shop list, with its name, price, icon and a
 * double-bonus badge, and starts a purchase through IAPManager when tapped. The badge follows a
 * bitmask of top-up types already bought: in SetData the mask comes from ProxyPay, and later from
 * the recharge sync message.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class CouponItem : UIItemBase<TopupConfig.topup>, IPointerClickHandler
{
    public Text Title;
    public Image Icon;
    public Text BuyText;
    public Text DoubleText;
    public GameObject Double;

    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<int>(MSG_UI.MSG_UI_RECHANGE_DATA_SYNC.ToString(),RefreshUI);
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<int>(MSG_UI.MSG_UI_RECHANGE_DATA_SYNC.ToString(),RefreshUI);
    }

    public override void SetData(TopupConfig.topup data)
    {
        base.SetData(data);
        Title.text =LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.topupConfig, _data.id));
        BuyText.text = string.Format(_data.symbol + " {0}", TextUtil.GetPriceById(TableType.topupConfig, _data.id));
        DoubleText.text =string.Format(LanguageConfig.Get("B1510"), _data.give_coupon);
        // On Google Play, the store's title and price replace the config text when the product is
        // found; otherwise the config values set above stay.
        if (UnitySingleton<LanteBex_Bootstrap>.Instance.ChannelType == ChannelType.GooglePlay)
        {
            Prime31.GoogleSkuInfo product = Singleton<ProxyShop>.Instance.GetGoogleProduct(data.product_id);
            if (product != null)
            {
                Title.text = product.title;
                BuyText.text = product.price;
            }
        }
        else
        {
            Title.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.topupConfig, _data.id));
            BuyText.text = string.Format(_data.symbol + " {0}", TextUtil.GetPriceById(TableType.topupConfig, _data.id));
        }
        Icon.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/Shop/" + _data.pic);
        int topup_type = Singleton<ProxyPay>.Instance.FristRechange;
        // Precedence makes this topup_type & (1 << (_data.topup_type - 1)). The bit for top-up type
        // n is bit n-1, so type 3 tests mask 4. A bit that is not set means the first-purchase
        // bonus is still available.
        int R1 = topup_type & 1 << _data.topup_type - 1;


        if (Double)
        {
            // The badge shows only while this type's bit is clear.
            Double.gameObject.SetActive(R1 == 0);
        }
    }

    //购买物品
    public void OnPointerClick(PointerEventData eventData)
    {
        if (_data != null)
        {
            // Nothing happens until SetData has given the item its config.
            IAPManager.Instance.OnPurchaseClicked(_data.id);
        }
    }

    /// <summary>
    /// Log is the updated purchase bitmask from the sync message, tested with the same bit as in
    /// SetData. _data must already be set when the message arrives.
    /// </summary>
    private void RefreshUI(int Log)
    {
        int R2 = Log & 1 << _data.topup_type - 1;

        if (Double)
        {
            Double.gameObject.SetActive(R2 == 0);
        }
    }
}
