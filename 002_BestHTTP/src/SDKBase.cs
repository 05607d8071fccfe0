/*
 * Shared base for the login SDK wrappers. Init stores the platform and loads the saved SdkUserInfo
 * for the current SDK type. InitSuccess runs any login step queued in _initSuccessCallback before
 * it broadcasts the init-success message.
 */
using System;
using UnityEngine;
using SDKFramework;

public class SDKBase
{
    public SdkUserInfo SdkUserInfo;
    protected Define.PlatformType _curPlatform;
    protected SDKType _sdkType;
    /// <summary>
    /// Queued by a subclass's Login when its SDK still needs initializing; InitSuccess runs it.
    /// </summary>
    protected Action _initSuccessCallback;
    public SDKType SDKType
    {
        get
        {
            return _sdkType;
        }

        set
        {
            _sdkType = value;
        }
    }

    public virtual void Init(Define.PlatformType platform)
    {
        _curPlatform = platform;
        // Reads _sdkType, so subclasses must set it before calling this.
        SdkUserInfo = SDKUtil.GetSdkUserInfo(_sdkType);
    }

    public virtual bool IsInitOK()
    {
        return false;
    }

    public virtual void InitSuccess() 
    {
        if(_initSuccessCallback != null)
        {
            _initSuccessCallback();
        }
        Messenger.Broadcast(MSG_SDK.SDK_INIT_SUCCESS.ToString());
    }

    public virtual void InitFailed()
    {
        Debug.LogError("初始化失败！！！");
        Messenger.Broadcast(MSG_SDK.SDK_INIT_FAILED.ToString());
    }

}
