/*
 * Base payment controller that IAPManager drives. Init stores the owning manager. Purchase builds
 * a fresh Product for a topup id, makes it the manager's current product and starts its state
 * machine. The store result comes back through OnPurchaseSuccessful or OnPurchaseFailed. A success
 * is applied only to the current product whose identifier matches, and a failure clears both the
 * saved product and the current one. ReqConsume, InitOrder and OnProductComplete do nothing here.
 */
using BestHTTP;
using LitJson;
using Prime31;
using UnityEngine;
using Debuger = RENMERIODebuger;


public class IAPControllerBase
{
    public Define.PlatformType PlatformType;

    public ChannelType ChannelType;

    protected IAPManager _manager;

    public IAPControllerBase()
    {
    }

    public virtual void Init(IAPManager manager)
    {
        _manager = manager;
    }

    public virtual void Purchase(int topupId)
    {
        // When the pay config's TestPay flag is set, nothing happens. Otherwise the completion
        // callback is attached before Handle so the product can report back once its recharge
        // finishes.
        if (!GameConfig.Instance.PayStaticData.TestPay)
        {
            _manager.CurProduct = ProductUtil.NewProduct(topupId);
            _manager.CurProduct.SetCompleteCallback(_manager.OnProductComplete);
            _manager.CurProduct.Handle();
        }
    }

    public virtual void ReqConsume(string productId)
    {
    }

    public virtual void InitOrder()
    {
    }

    public virtual void ReqPay(string orderId, string productId)
    {
        var products = IAPUtil.GetProducts();

        // Product ids missing from the topup table are skipped. Otherwise the charge request is
        // reported with the topup price in CNY, the coupon amount and the bootstrap channel name.
        if (products.ContainsKey(productId))
        {
            TDGAVirtualCurrency.OnChargeRequest(
                orderId,
                products[productId].name,
                products[productId].topup_price,
                @"CNY",
                products[productId].give_coupon,
                UnitySingleton<LanteBex_Bootstrap>.Instance.ChannelType.ToString());
        }
    }

    /// <summary>
    /// 支付成功
    /// </summary>
    public virtual void OnPurchaseSuccessful(string productId, string transactionIdentifier)
    {
        Debug.LogError("OnPurchaseSuccessful : " + (_manager.CurProduct != null ? "_manager.CurProduct != null" : "_manager.CurProduct == null "));

        if (_manager.CurProduct != null)
        {
            Debug.LogError("Check : " + _manager.CurProduct.productIdentifier + "\t\t\t" + productId);
        }

        // A success for a different product id, or one that arrives with no purchase in progress,
        // is ignored, so a late store callback cannot advance the wrong product.
        if (_manager.CurProduct != null && _manager.CurProduct.productIdentifier == productId)
        {
            _manager.CurProduct.transactionIdentifier = transactionIdentifier;
            _manager.CurProduct.OnPurchaseSuccess(transactionIdentifier, GetRecieveData());
        }
    }

    public virtual void OnPurchaseFailed(string error)
    {
        // 每次支付失败 删掉缓存中的订单信息
        TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, error, "确定", null);
        WaitingUI.Instance.CloseWaitingUI();
        // Passing null deletes the saved PlayerPrefs entry, so the next Start does not try to
        // resume this order.
        ProductUtil.Save(null);
        _manager.CurProduct = null;
    }

    public virtual string GetResourcePath()
    {
        // Example: PlatformType iOS and ChannelType iOS give "Prefabs/IAP/iOS/iOS/". The trailing
        // slash lets callers append a file name.
        return "Prefabs/IAP/" + PlatformType.ToString() + "/" + ChannelType.ToString() + "/";
    }

    /// <summary>
    /// 获取苹果小票信息
    /// </summary>
    public virtual string GetRecieveData()
    {
        // The base returns an empty receipt. OnPurchaseSuccessful forwards it, and
        // Product.ReqRecharge sends it as apple_receipt.
        return string.Empty;
    }

    public virtual void OnProductComplete(string transactionIdentifier)
    {
    }
}
