/*
 * Account-and-password login panel. Each time it opens, both fields are prefilled from the login
 * SDK's stored user info. The login button sends the fields through the login proxy, and the panel
 * closes itself when the HTTP login success message is broadcast. It can also close and open the
 * registration UI instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginInputPanel : UISinglePanel
{

    public InputField inputAccount, inputPassword;


    #region 预加载和销毁

    public override void OnLoad()
    {
        base.OnLoad();

    }

    public override void Init()
    {
        base.Init();
    }

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_LOGIN.MSG_LOGIN_HTTP_LOGIN_SUCCESS.ToString(), OnHttpLoginSuccess);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_LOGIN.MSG_LOGIN_HTTP_LOGIN_SUCCESS.ToString(), OnHttpLoginSuccess);
    }

    #endregion

    private void OnHttpLoginSuccess()
    {
        ClosePanel();
    }

    #region begin
    /// <summary>
    /// 传入账号密码登陆
    /// </summary>
    public void Invoke_ClickLogin()
    {
        // The panel stays open after sending; only the success broadcast closes it, so a failed
        // login leaves the fields for another try.
        Singleton<ProxyLogin>.Instance.SendHttpLogin(inputAccount.text, inputPassword.text);
    }

    /// <summary>
    /// 开启注册界面
    /// </summary>
    public void Invoke_OpenRegistUI()
    {
        ClosePanel();
        Singleton<UIManager>.Instance.OpenUI(UIType.RegisterUI);
    }

    public void Invoke_ClosePanel()
    {
        ClosePanel();
    }

    #endregion

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
        // This runs on every open, so text typed before the panel was last closed is replaced by
        // the SDK's stored values.
        inputAccount.text = Singleton<SDKManager>.Instance.LoginSdk.SdkUserInfo.account;
        inputPassword.text = Singleton<SDKManager>.Instance.LoginSdk.SdkUserInfo.password;
    }
}
