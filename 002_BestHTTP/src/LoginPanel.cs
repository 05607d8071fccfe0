/*
 * Main login panel. It switches between SDK login buttons and logged-in controls according to the
 * login proxy's state, shows the selected server and starts game entry. It updates from Messenger
 * broadcasts: server selection and server-list arrival refresh the server display, while HTTP
 * login success refreshes the buttons, closes the server list UI, shows the account and pops a
 * tip. Invoke_StartGame checks the selected server and login message before handing entry to the
 * owning LoginUI. OnLoad sets up the login buttons once, and Init sets button visibility each time
 * the panel opens.
 */
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;

public class LoginPanel : UISinglePanel
{
    public LoginBtns LoginBtns;

    public Text selectServerName;

    public GameObject CutBtn;

    public Text showAccountText;

    public Image Servers;

    public GameObject LoginnedBtns;

    #region 预加载和销毁

    /// <summary>
    /// Called after login and after switching account, so the label follows the SDK's current user
    /// info.
    /// </summary>
    private void _updateLeftUpPanel()
    {
        showAccountText.text= Singleton<SDKManager>.Instance.LoginSdk.SdkUserInfo.account;
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // LoginBtns.Init runs only here, so which SDK buttons are visible is decided when the
        // panel loads.
        LoginBtns.Init();
    }


    public override void Init()
    {
        base.Init();
        _updateBtnDisplay();
    }



    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(Define.SelectServerUI_Notify, OnSelectServerItem);
        Messenger.AddListener(MSG_LOGIN.MSG_LOGIN_HTTP_LOGIN_SUCCESS.ToString(), OnHttpLoginSuccess);
        Messenger.AddListener(MSG_LOGIN.GET_SERVER_LST_SUCCESS.ToString(), OnGetServerLstSuccess);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(Define.SelectServerUI_Notify, OnSelectServerItem);
        Messenger.RemoveListener(MSG_LOGIN.MSG_LOGIN_HTTP_LOGIN_SUCCESS.ToString(), OnHttpLoginSuccess);
        Messenger.RemoveListener(MSG_LOGIN.GET_SERVER_LST_SUCCESS.ToString(), OnGetServerLstSuccess);
    }

    #endregion

    private void OnSelectServerItem()
    {
        UpdateServerDisplay();
    }

    private void _updateBtnDisplay()
    {
        // Any state other than Unlogin counts as logged in. The switch-account button also
        // requires the state to be HttpLogin specifically.
        if (Singleton<ProxyLogin>.Instance.LoginStateType == LoginStateType.Unlogin)
        {
            LoginnedBtns.gameObject.SetActive(false);
            LoginBtns.gameObject.SetActive(true);
        }
        else
        {
            LoginnedBtns.gameObject.SetActive(true);
            LoginBtns.gameObject.SetActive(false);
        }

        //只有http登陆才出现切换账号按钮
        if (Singleton<ProxyLogin>.Instance.LoginStateType == LoginStateType.HttpLogin)
        {
            CutBtn.gameObject.SetActive(true);
        }
        else
        {
            CutBtn.gameObject.SetActive(false);
        }
    }

    private void OnHttpLoginSuccess()
    {
        _updateBtnDisplay();
        Singleton<UIManager>.Instance.CloseUI(UIType.ServerListUI);
        _updateLeftUpPanel();
        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, LanguageConfig.Get("B1029"));
    }

    private void OnGetServerLstSuccess()
    {
        UpdateServerDisplay();
    }

    public override void Update()
    {
        base.Update();
    }



    private void UpdateServerDisplay()
    {
        // With no server selected, the label shows a fallback text and the icon keeps its previous
        // sprite.
        if (Singleton<ProxyLogin>.Instance.selectServer == null)
        {
            selectServerName.text = "未找到服务器";
            return;
        }
        selectServerName.text = Singleton<ProxyLogin>.Instance.selectServer.name;
        // The icon path is built from the server's state string; for example, state "1" loads
        // Picture/Server/icon_g_1.
        Servers.sprite = UIPathDefines.GetSpriteByPath(string.Format("Picture/Server/icon_g_{0}", Singleton<ProxyLogin>.Instance.selectServer.state));

    }

    #region beign
    public void Invoke_StartGame()
    {
        if (Singleton<ProxyLogin>.Instance.selectServer == null)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, "selerServer is null");
            return;
        }

        // A server whose state is the string "0" is refused with a server error dialog, and no
        // entry is attempted.
        if (Singleton<ProxyLogin>.Instance.selectServer.state.Equals("0"))
        {
            Singleton<ProxyLogin>.Instance.OpenDialogERROR_MSG(LoginErrorType.Error_Sever, false, "error");
            return;
        }
        // Only when the server, its state and the login message all pass does the owning UI, cast
        // to LoginUI, handle entry.
        if (Singleton<ProxyLogin>.Instance.LoginMsg == null)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, "LoginMsg is null");
            return;
        }
        (BaseUI as LoginUI).HandleEnterGame();
    }

    public void Invoke_OpenServerListUI()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.ServerListUI);
    }

    public void Invoke_CutButton()
    {
        // Resets the login state and clears the SDK, then refreshes the label and buttons so the
        // SDK login buttons return.
        Singleton<ProxyLogin>.Instance.LoginStateType = LoginStateType.Unlogin;
        Singleton<SDKManager>.Instance.Clear();
        _updateLeftUpPanel();
        _updateBtnDisplay();
    }
    #endregion
}
