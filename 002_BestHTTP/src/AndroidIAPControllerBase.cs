/*
 * Android purchase controller: Init tags the platform and channel as Android. Purchase reports a
 * failure unless test pay is enabled in the pay config, and otherwise runs the base purchase flow.
 */
using UnityEngine;
using Prime31;

public class AndroidIAPControllerBase : IAPControllerBase {
    public AndroidIAPControllerBase() : base() { }
    public override void Init(IAPManager manager)
    {
        base.Init(manager);
        PlatformType = Define.PlatformType.Android;
        
        this.ChannelType = ChannelType.Android;
    }
    public override void Purchase(int productId)
    {
        if (!GameConfig.Instance.PayStaticData.TestPay)
        {
            OnPurchaseFailed("暂未开放付费");
        }
        else
        {
            base.Purchase(productId);
        }

    }
}
