/*
 * Dialog for renewing the player's own shop. Init fetches the player's shop data, and UpdateUI
 * fills the description and prices from the shop and item config entries with fixed ids. A buy
 * handler closes the dialog, checks the cost through AwardManager and, if that check returns true,
 * asks for confirmation; confirming runs EntryByDiamond, which sends the renew request with the
 * shop's player id. A successful purchase message also closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreRenewUI : BaseUI
{
    public Text _renewCcontentontent;
    public Text diamondprice;
    public Text couponprice;
    private ShopConfig.shop _shop=null;
    private bool isshow;
    private PersonShop _personShop;
    public override void AddListener()
    {
        base.AddListener();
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
        _personShop = Singleton<ProxyStore>.Instance.GetMyShopData();
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        _shop = ShopConfig.FindshopById(40001, false);
        ItemConfig.item item = ItemConfig.FinditemById(7000001, false);
        if (_shop != null)
        {
            // The first character of the item's parameter string is inserted into the description.
            _renewCcontentontent.text = "购买<color='red'>交易凭证</color>对店铺进行续费,购买后店铺有效时间将延长" + item.parameter.Substring(0,1) + "天";
            diamondprice.text = _shop.diamond_price + "";
            couponprice.text = _shop.coupon_price + "";
        }
    }
    public void Invoke_Buy_ByDiamond()
    {
        BuyVolumeu(EntryByDiamond);
    }

    public void EntryByDiamond()
    {
            // Needs _personShop, which Init loads from ProxyStore.
            Singleton<ProxyStore>.Instance.MSG_CARD_SHOP_RENEW_REQ(_personShop.PlayerId);
    }

    public void Invoke_Buy_ByCoupon()
    {
        BuyVolumeu(EntryByDiamond);
    }
    /// <summary>
    /// Builds a one-unit model of the renewal item and passes the callback to both CostCheck and
    /// the OK button of the confirmation tooltip.
    /// </summary>
    private void BuyVolumeu(System.Action callback)
    {
        // The dialog closes before the cost check, so the tooltip replaces it.
        Invoke_Close();
        ItemModel itemModel = new ItemModel(7000001, 1);
        bool flag = Singleton<AwardManager>.Instance.CostCheck(itemModel.Type, itemModel.Num, callback, null);
        if (flag)
        {
            string str = string.Format(TextUtil.Volume_Cost_Tick_Renew_Tip, itemModel.Num, itemModel.Config.name);
            TooltipUI.Instance.OpenOKCancelTooltip(str, TextUtil.OK, TextUtil.Cancel, callback, null, 0, false);
        }
    }

}
