/*
 * Root login UI. It owns the main login panel, the account input panel and the version update
 * panel, and forwards listener, load and init calls to each. Init resets the panels, registers
 * itself as the proxy's post-update callback and asks for the client version. When that callback
 * reports false, the login panel is swapped for the update panel, and
 * OnDownloadAndLoadResourceOver swaps them back. HandleEnterGame either loads the role selection
 * scene behind LoadingUI or checks the version again and enters the game. The class also decides
 * when to show announcements and handles a client repair that wipes local data and restarts.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Net.Sockets;
using LitJson;
using NorlaLix;
using System;
using System.IO;
using UnityEngine.SceneManagement;

public class LoginUI : BaseUI
{
    /// <summary>
    /// 主登陆面板
    /// </summary>
    public LoginPanel LoginPanel;

    /// <summary>
    /// 账号输入面板
    /// </summary>
    public LoginInputPanel LoginInputPanel;


    /// <summary>
    /// 避免重复点击进入游戏
    /// </summary>
    private bool isCheckedEnterGameBtn = false;

    #region 更新界面
    public VersionUpdatePanel VersionUpdatePanel;
    public Text GameVersionTxt;
    public Text ResourceVersionTxt;
    #endregion 

    /// <summary>
    /// Sets up crash reporting with debug mode off and automatic reporting at exception level, then
    /// enables the exception handler. AddListener calls it, so it runs each time listeners are
    /// registered.
    /// </summary>
    private void InitBugly()
    {
        BuglyAgent.ConfigDebugMode(false);
        BuglyAgent.ConfigAutoReportLogLevel(LogSeverity.LogException);
        BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
        // 初始化插件
        BuglyAgent.EnableExceptionHandler();
    }

    #region 预加载和销毁

    public override void AddListener()
    {
        Debug.LogError("AddListenerAddListenerAddListener");
        base.AddListener();
        InitBugly();
        Messenger.AddListener(MSG_UI.MSG_UI_UPDATE_VERSION_INFO.ToString(), OnUpdateVersionDisplay);
        Messenger.AddListener(MSG_LOGIN.MSG_LOGIN_OFFICIAL_AUTO_LOGIN_FAILED.ToString(), OnOfficialAutoLoginFailed);
        Messenger.AddListener(MSG_LOGIN.GET_ANNOUCEMENT_SUCCESS.ToString(), OnGetAnnoucementSuccess);

        // The child panels are members of this UI, not separately opened UIs, so their listeners
        // are registered here and released in ReleaseListner.
        VersionUpdatePanel.AddListener();
        LoginPanel.AddListener();
        LoginInputPanel.AddListener();
        Debug.LogError("ReleaseListenerReleaseListenerReleaseListener");
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_UI.MSG_UI_UPDATE_VERSION_INFO.ToString(), OnUpdateVersionDisplay);
        Messenger.RemoveListener(MSG_LOGIN.MSG_LOGIN_OFFICIAL_AUTO_LOGIN_FAILED.ToString(), OnOfficialAutoLoginFailed);
        Messenger.RemoveListener(MSG_LOGIN.GET_ANNOUCEMENT_SUCCESS.ToString(), OnGetAnnoucementSuccess);
        VersionUpdatePanel.ReleaseListener();
        LoginPanel.ReleaseListener();
        LoginInputPanel.ReleaseListener();
    }

    public override void Init()
    {
        // Init is also handed to the login proxy below and may run again, so this reset cancels a
        // repair flagged but not yet run.
        _repairClient = false;
        base.Init();
        LoginPanel.Init();
        LoginInputPanel.Init();
        LoginInputPanel.ClosePanel();
        LoginPanel.OpenPanel();
        VersionUpdatePanel.ClosePanel();
        VersionUpdatePanel.SetManager(this);
        VersionUpdatePanel.Init();
        Singleton<ProxyLogin>.Instance.DownloadAndLoadResourceOver = false;
        // Lets the login proxy re-run this whole setup after a version update.
        Singleton<ProxyLogin>.Instance.SetUpdateVersionCallback(Init);
        // Only a false result changes panels here; a true result leaves the login panel open.
        VersionClientManager.Instance.ReqClinetBaseVersion((needUpdate) =>
        {
            if (!needUpdate)
            {
                LoginPanel.ClosePanel();
                VersionUpdatePanel.OpenPanel();
            }
        }, true);
        OnUpdateVersionDisplay();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        LoginPanel.SetManager(this);
        LoginPanel.OnLoad();
        LoginInputPanel.SetManager(this);
        LoginInputPanel.OnLoad();
    }

    #endregion

    #region Update 自动更新
    public override void UpdateUI()
    {
        base.UpdateUI();
        VersionUpdatePanel.UpdateUI();
    }
    #endregion

    #region being
    /// <summary>
    /// change Account
    /// </summary>
    public void Invoke_ChangeAccount()
    {
        LoginInputPanel.OpenPanel();
    }

    /// <summary>
    /// 进入游戏
    /// </summary>
    public void HandleEnterGame()
    {
        // Looks up stored player data by the selected server's id, so selectServer must not be
        // null; LoginPanel.Invoke_StartGame checks this. Without that data the role selection
        // scene loads. Otherwise the version is checked again, and the game is entered only when
        // the callback reports false.
        DBPlayerData dBPlayerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData(Singleton<ProxyLogin>.Instance.selectServer.server_id);
        if (dBPlayerData == null)
        {
            LoadRoleChoiceScene();
            return;
        }
        VersionClientManager.Instance.ReqClinetBaseVersion((needUpdate) =>
        {
            if (!needUpdate)
            {
                Singleton<ProxyLogin>.Instance.ReqEnterGame();
            }
        }, true);
    }

    private void LoadRoleChoiceScene()
    {
        Singleton<ProxyLogin>.Instance.HaveXuanRenJieMian = true;
        // Loads the role selection scene additively, with _loadSceneSync as its callback.
        // LoadingUI is opened with the panel shown and no trigger points or finish callback.
        BattleMono.Instance.SceneMono.LoadSceneControl.LoadSceneSync(GameConfig.Instance.SceneValue.SelectRoleSceneName, LoadSceneMode.Additive, _loadSceneSync, string.Empty, false, true);
        LoadingUI.Instance.StartLoading(null, null, true);
    }

    private void _loadSceneSync()
    {
        // Progress is pushed to LoadingUI once here, so the loading screen finishes only if
        // Percent is already 1 or more. The start plot then plays, and its callback swaps the
        // login UI for the role choice UI.
        LoadingUI.Instance.SetCurValue(BattleMono.Instance.SceneMono.LoadSceneControl.Percent);
        Singleton<PoltManager>.Instance.Play(GlobalValue.StartGamePoltId, () =>
        {
            Singleton<UIManager>.Instance.CloseUI(UIType.LoginUI);
            Singleton<UIManager>.Instance.OpenUI(UIType.RoleChoicesUI);
        });
    }


    public void OnDownloadAndLoadResourceOver()
    {
        // Reverses the panel swap made in Init once resources are ready, then broadcasts a test
        // message.
        VersionUpdatePanel.ClosePanel();
        LoginPanel.OpenPanel();
        Messenger.Broadcast(MSG_TEST.MSG_TEST_ON_OPEN_LOGIN_PANEL.ToString());
    }

    /// <summary>
    /// 收到公告更新
    /// </summary>
    private void OnGetAnnoucementSuccess()
    {
        Annoucement annoucement1 = Singleton<ProxyAnnoucement>.Instance.Annstr;
        var s =PlayerPrefs.GetString(Singleton<ProxyAnnoucement>.Instance.SaveKey, string.Empty);
        // A saved id that differs from the new one always opens the announcement. With the same
        // id, is_automatic 1 opens it only when the saved time falls on a different day from
        // server time, 2 opens it every time, and other values never do.
        if (s == null)
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.AnnouncementUI);
        }
        else if (s != annoucement1.id)
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.AnnouncementUI);
        }
        else if (int.Parse(annoucement1.is_automatic) == 1)
        {
            if (!ToolUtils.IsSameDay(ToolUtils.GetDataTime(PlayerPrefs.GetInt(Singleton<ProxyAnnoucement>.Instance.SavaTime)), Singleton<ProxyLogin>.Instance.GetServerTime()))
            {
                Singleton<UIManager>.Instance.OpenUI(UIType.AnnouncementUI);
            }
        }
        else if (int.Parse(annoucement1.is_automatic) == 2)
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.AnnouncementUI);
        }

        // The id and current server time are saved after every receipt, so the same-day check
        // compares against the last receipt. Example: same id, is_automatic 1, last receipt
        // yesterday: it opens, and a second receipt today does not.
        PlayerPrefs.SetString(Singleton<ProxyAnnoucement>.Instance.SaveKey, annoucement1.id);
        PlayerPrefs.SetInt(Singleton<ProxyAnnoucement>.Instance.SavaTime, ToolUtils.GetTimeStamp(Singleton<ProxyLogin>.Instance.GetServerTime()));
    }

    public void Invoke_Announcement()
    {
        // A fresh list is requested and the UI opens at once, without waiting for the reply.
        Singleton<ProxyAnnoucement>.Instance.GetAnnoucementList();
        Singleton<UIManager>.Instance.OpenUI(UIType.AnnouncementUI);
    }

    public void OnUpdateVersionDisplay()
    {
        // The game version comes from the ClientVersion text resource parsed as JSON. The resource
        // version falls back to the config's Version when no "ResourceVersion" pref is saved.
        GameVersionTxt.text = JsonMapper.ToObject<HotVersionGlobalInfo>(Resources.Load("ClientVersion").ToString()).version;
        ResourceVersionTxt.text = PlayerPrefs.GetString("ResourceVersion", GameConfigInfo.Instance.Version);
    }

    public void OnOfficialAutoLoginFailed()
    {
        LoginInputPanel.OpenPanel();
    }
    #endregion

    #region 修复客户端
    private bool _repairClient = false;

    public void Invoke_RepairClient()
    {
        TooltipUI.Instance.OpenOKCancelTooltip(LanguageConfig.Get("B1540"), TextUtil.OK, TextUtil.Cancel, RepairClientOK);
    }

    public void RepairClientOK()
    {
        // OK only sets the flag and shows a waiting overlay; the destructive work runs in the next
        // Update.
        _repairClient = true;
        WaitingUI.Instance.OpenWaitingUI(null, 5f, 93, 1);
    }

    public override void Update()
    {
        base.Update();
        if (_repairClient)
        {
            // The flag is cleared first so the repair runs once. It then deletes all prefs and
            // everything under persistent data, logs out, and offers an OK tooltip that restarts
            // the app.
            _repairClient = false;
            UnityEngine.PlayerPrefs.DeleteAll();
            DelectDir(UnityEngine.Application.persistentDataPath);
            UnitySingleton<GameBehaviour>.Instance.Logout(true);
            WaitingUI.Instance.CloseWaitingUI(1);
            TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, LanguageConfig.Get("B1542"), TextUtil.OK, () =>
            {
                PlatformSdk.DoRestart();
            });
        }
    }

    /// <summary>
    /// 删除文件夹中的所有内容
    /// </summary>
    /// <param name="srcPath"></param>
    /// 
    public static void DelectDir(string srcPath)
    {
        try
        {
            // Each entry directly under the folder is deleted: subfolders recursively, files one
            // by one. The folder itself is kept, and the catch rethrows, so any failure reaches
            // the caller.
            DirectoryInfo dir = new DirectoryInfo(srcPath);
            FileSystemInfo[] fileinfo = dir.GetFileSystemInfos(); //返回目录中所有文件和子目录
            foreach (FileSystemInfo i in fileinfo)
            {
                if (i is DirectoryInfo)     //判断是否文件夹
                {
                    DirectoryInfo subdir = new DirectoryInfo(i.FullName);
                    subdir.Delete(true);          //删除子目录和文件
                }
                else
                {
                    File.Delete(i.FullName);      //删除指定文件
                }
            }
        }
        catch (Exception)
        {
            throw;
        }
    }
    #endregion
}
