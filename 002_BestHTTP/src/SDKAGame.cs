/*
 * Drives login through a native Android activity for the ZaldeVex SDK type. Init records the type,
 * loads saved user info through SDKBase and makes sure a ZaldeVexSdkListener GameObject exists.
 * Login calls the activity's Login method, and the result comes back through that listener, which
 * stores the account id in _sdkUserName and then calls OnSdkLoginSuccess or OnSdkLoginFailed. The
 * account goes to ProxyLogin with an empty password, and OnLoginSuccess later saves the name and
 * password that the server login supplies.
 */
using UnityEngine;
using SDKFramework;

public class SDKAGame : SDKBase, SDKFramework.Interfaces.ILogin 
{
    /// <summary>
    /// Set by ZaldeVexSdkListener before it calls OnSdkLoginSuccess, which reads it as the account.
    /// </summary>
    public string _sdkUserName;

    public override void Init(Define.PlatformType platform)
    {
        // Must be set before base.Init, which loads the saved SdkUserInfo under this type's key.
        SDKType = SDKType.ZaldeVex;
        base.Init(platform);
        // The listener is created only when none exists, so repeated Init calls keep a single
        // receiver.
        if (ZaldeVexSdkListener.Instance == null)
        {
            GameObject obj = new GameObject("ZaldeVexSdkListener");
            obj.AddComponent<ZaldeVexSdkListener>();
        }
    }

    public override bool IsInitOK()
    {
        return true;
    }


    public void Login()
    {
        // In the editor there is no Android activity to call, so login does nothing.
        if (Application.isEditor)
        {
            return;
        }
        if (IsInitOK() == false)
        {
            _initSuccessCallback = delegate ()
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("Login", "");
                    }
                }
            };
            OnInitComplete();
        }
        else
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("Login");
                }
            }
        }
    }

    public void OnSdkLoginSuccess()
    {
        Debug.LogError("a插件登录成功后,需要获取账号");
        SdkUserInfo.account = _sdkUserName;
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
}
