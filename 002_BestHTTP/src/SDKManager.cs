/*
 * Holds the active login SDK and routes login, login results, credential clearing and sharing to
 * it. Login reuses the current wrapper when the requested SDKType matches. Otherwise it builds and
 * initializes one through SDKUtil.CreateSDK, records it in _allUseSdks and then calls its
 * ILogin.Login. All later calls act on whichever wrapper the last Login selected.
 */
using System.Collections.Generic;
using UnityEngine;
using SDKFramework;
using SDKFramework.Interfaces;

public class SDKManager : Singleton<SDKManager>
{
    private SDKType _sdkLoginType;
    /// <summary>
    /// The wrapper chosen by the most recent Login; null until a Login creates one.
    /// </summary>
    private SDKBase _loginSdk;
    private List<SDKBase> _allUseSdks = new List<SDKBase>();
    public SDKBase LoginSdk
    {
        get
        {
            return _loginSdk;
        }
    }

    public override void Init()
    {
        base.Init();
    }

    public void Login(SDKType sdkLoginType, Define.PlatformType platformType)
    {
        _sdkLoginType = sdkLoginType;
        // Example: calling Login with Facebook twice reuses the same instance; a later Login with
        // Official replaces it with a new SDKOfficial.
        if (_loginSdk == null || _loginSdk.SDKType != _sdkLoginType)
        {
            _loginSdk = SDKUtil.CreateSDK(_sdkLoginType, platformType);
            // _allUseSdks keeps one entry per type. A new instance of a type already listed is
            // used but not added.
            if (_loginSdk != null && _getSdk(_loginSdk.SDKType) == null)
            {
                _allUseSdks.Add(_loginSdk);
            }
        }
        // CreateSDK returns null for types it does not map.
        if (_loginSdk == null)
        {
            Debug.LogError("客户端没有配置对应的sdk");
            return;
        }
        if (_loginSdk is ILogin)
        {
            (_loginSdk as ILogin).Login();
        }
    }

    private SDKBase _getSdk(SDKType sdkType)
    {
        for (int i = 0; i < _allUseSdks.Count; i++)
        {
            if (_allUseSdks[i].SDKType == sdkType)
            {
                return _allUseSdks[i];
            }
        }
        return null;
    }

    public void OnLoginSuccess(string name, string password)
    {
        if (_loginSdk is ILogin)
        {
            (_loginSdk as ILogin).OnLoginSuccess(name, password);
        }
    }

    public void OnLoginFailed()
    {
        if (_loginSdk is ILogin)
        {
            (_loginSdk as ILogin).OnLoginFailed();
        }
    }

    public void Clear()
    {
        if (LoginSdk == null)
        {
            return;
        }
        if (LoginSdk.SdkUserInfo == null)
        {
            return;
        }
        // Clear(true) empties only the password, so the account stays saved for the next login.
        LoginSdk.SdkUserInfo.Clear(true);
        LoginSdk.SdkUserInfo.Save();
    }

    public void Share(ShareData data)
    {
        if (_loginSdk == null)
        {
            Debug.LogError("客户端没有配置对应的sdk");
            return;
        }
        // Only wrappers that implement IShare can share; SDKFacebook is one of them.
        IShare s = _loginSdk as IShare;
        if (s == null)
        {
            Debug.LogError(GetType() + "/Share()/没有实现分享功能。 SDKType == " + _loginSdk.SDKType.ToString());
            return;
        }
        s.Share(data);
    }
}
