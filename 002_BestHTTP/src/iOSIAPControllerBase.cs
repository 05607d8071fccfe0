/*
 * Payment controller whose Init marks itself as the iOS platform and channel, which
 * GetResourcePath then uses for its prefab folder.
 */
using BestHTTP;
using UnityEngine;
using Debuger = RENMERIODebuger;

/// <seealso cref="IAPControllerBase" />
public class iOSIAPControllerBase : IAPControllerBase
{
    public iOSIAPControllerBase()
    {
    }

    public override void Init(IAPManager manager)
    {
        base.Init(manager);

        PlatformType = Define.PlatformType.iOS;
        ChannelType = ChannelType.iOS;
    }
}
