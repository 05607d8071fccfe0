/*
 * Uses the same Social API login flow as the Game Center wrapper, registered as
 * SDKType.GooglePlayGame so its saved user info has its own PlayerPrefs key. Login authenticates
 * Social.localUser. On success the callback keeps the local user and sends its id to ProxyLogin
 * with an empty password; on failure it logs and closes the waiting UI. OnLoginSuccess persists
 * the account and password reported by the server login.
 */
using SDKFramework;
using SDKFramework.Interfaces;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SDKGooglePlayGame : SDKBase, ILogin
{
    /// <summary>
    /// Null until AccessGameCenterCallback records a successful authentication.
    /// </summary>
    private ILocalUser _localUser;
    public override void Init(Define.PlatformType platform)
    {
        SDKType = SDKType.GooglePlayGame;
        base.Init(platform);
    }

    public override bool IsInitOK()
    {
        return true;
    }

    public void Login()
    {
        if (Application.isEditor)
        {
            return;
        }
        if (IsInitOK() == false)
        {
            _initSuccessCallback = delegate ()
            {
                Social.localUser.Authenticate((bool _bSucc) => AccessGameCenterCallback(_bSucc));
            };
            OnInitComplete();
        }
        else
        {
            // The authentication result arrives asynchronously in AccessGameCenterCallback.
            Social.localUser.Authenticate((bool _bSucc) => AccessGameCenterCallback(_bSucc));
        }
    }

    public void OnSdkLoginSuccess()
    {
        Debug.LogError("gamecenter插件登录成功后,需要获取账号");
        SdkUserInfo.account = _localUser.id;
        SdkUserInfo.password = string.Empty;
        Singleton<ProxyLogin>.Instance.SendHttpLogin(SdkUserInfo.account, SdkUserInfo.password, null, true);
    }

    public void OnSdkLoginFailed()
    {
        WaitingUI.Instance.CloseWaitingUI(1);
    }

    public void OnSdkLoginCancle()
    {
        WaitingUI.Instance.CloseWaitingUI(1);
    }

    public void OnLoginSuccess(string name, string password)
    {
        SdkUserInfo.account = name;
        SdkUserInfo.password = password;
        SdkUserInfo.Save();
    }

    public void OnLoginFailed()
    {

    }

    public void OnLoginCancle()
    {

    }

    public void Logout()
    {
        OnLogout();
    }

    public void OnLogout()
    {

    }

    private void OnInitComplete()
    {
        InitSuccess();
    }

    private void OnHideUnity(bool isUnityShown)
    {
    }

    /// <summary>
    /// Despite its name, this handles the Authenticate result for this SDK, storing the local user
    /// before the success path reads its id.
    /// </summary>
    void AccessGameCenterCallback(bool _bSucc)
    {
        if (_bSucc)
        {
            _localUser = Social.localUser;
            OnSdkLoginSuccess();
        }
        else
        {
            Debug.Log("authenticate failed");
            OnSdkLoginFailed();
        }
    }

}
