/*
 * Official account login from credentials saved in PlayerPrefs. Login goes straight to
 * OnSdkLoginSuccess. That method sends the stored account and password to ProxyLogin when both are
 * present, and otherwise broadcasts the official auto-login failure message. OnLoginSuccess saves
 * the credentials returned by the server login for the next automatic attempt.
 */
using UnityEngine;
using SDKFramework;

public class SDKOfficial : SDKBase, SDKFramework.Interfaces.ILogin
{

    public override void Init(Define.PlatformType platform)
    {
        // Sets the field directly; base.Init needs it to load the Official user info.
        _sdkType = SDKType.Official;
        base.Init(platform);
    }

    public override bool IsInitOK()
    {
        return true;
    }

    public void Login()
    {
        if (IsInitOK() == false)
        {
            return;
        }
        OnSdkLoginSuccess();
    }

    public void OnSdkLoginSuccess()
    {
        WaitingUI.Instance.CloseWaitingUI(1);
        // Example: a saved account with an empty password, as left by SDKManager.Clear, skips the
        // request and broadcasts the failure message.
        if (!string.IsNullOrEmpty(SdkUserInfo.account) && !string.IsNullOrEmpty(SdkUserInfo.password))
        {
            Singleton<ProxyLogin>.Instance.SendHttpLogin(SdkUserInfo.account, SdkUserInfo.password, null, true);
        }
        else
        {
            WaitingUI.Instance.CloseWaitingUI(1);
            Messenger.Broadcast(MSG_LOGIN.MSG_LOGIN_OFFICIAL_AUTO_LOGIN_FAILED.ToString());
        }
        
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

    }

    public void OnLogout()
    {

    }

}
