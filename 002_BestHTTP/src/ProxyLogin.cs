/*
 * Runs the client login flow from account login to entering the game world. SendHttpLogin posts
 * the credentials. LoginCallBack then stores the returned LoginMsg, replaces the server list and
 * picks selectServer. ReqEnterGame asks for the game server address, login_key and timestamp for
 * the role on that server, and ReqConnectGameServer opens the socket and sends ClientLoginReqMsg
 * built from those values. The socket handlers react to the login result, retry after a
 * game-server error using the per-frame Update, and keep a local server clock. OnEnterWorld then
 * picks where the player lands and starts the loading screen.
 */
using System;
using System.Collections.Generic;
using MSG;
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;

/// <summary>
/// 登录数据管理类 
/// </summary>
public class ProxyLogin : Singleton<ProxyLogin>, IProxy
{
    #region HTTP请求server_list

    /// <summary>
    /// 登录服地址，玩家login的key
    /// </summary>
    public string login_key;
    /// <summary>
    /// Filled from the enter-game reply with ToJson and later read with UInt64.Parse, so the
    /// reply's timestamp must be a plain JSON number; a JSON string would keep its quotes.
    /// </summary>
    public string timestamp;
    /// <summary>
    /// 是否重复登录
    /// </summary>
    public bool BeRepeatState = false;

    /// <summary>
    /// These paths are appended to GameConfigInfo.WebIp() to form the full request URLs.
    /// </summary>
    private string loginUrl = "/game_login_official.php";
    private string reqServerListUrl = "/game_server_list.php";
    private string enterGameUrl = "/game_enter_game.php";

    // 资源是否下载解压完成
    public bool DownloadAndLoadResourceOver = false;
    /// <summary>
    /// socket IP
    /// </summary>
    private string socketIp = String.Empty;
    /// <summary>
    /// 版本更新回调
    /// </summary>
    private Callback _versionUpdate = null;

    /// <summary>
    /// Created on first use by the ServerListMsg property. Its server_list is replaced with the
    /// login reply's list on every successful HTTP login.
    /// </summary>
    private ServerListMsg _serverListMsg = null;

    /// <summary>
    /// 选择了那一个服务器
    /// </summary>
    public Server selectServer = null;
    /// <summary>
    /// 服务器返回的登录消息Data
    /// </summary>
    public LoginMsg LoginMsg = null;
    /// <summary>
    /// 通信验证登录socket消息
    /// </summary>
    public LoginStateType LoginStateType = LoginStateType.Unlogin;

    /// <summary>
    /// http登录 ，用于断线重连
    /// </summary>
    private string _httplogin_name;
    /// <summary>
    /// Name and password are kept so SDKManager.OnLoginSuccess can receive them after the reply
    /// arrives; the public getters expose them for a later login.
    /// </summary>
    private string _httplogin_password;
    /// <summary>
    /// 登录成功回调
    /// </summary>
    private Action _loginSuccessCallback;
    /// <summary>
    /// Set on each login call. When false, LoginCallBack keeps the server already in selectServer
    /// and picks one only if none is set.
    /// </summary>
    private bool _SendHttpLogin_getLastServer = true;

    /// <summary>
    /// Registers the socket handlers and clears the repeat-login and loading-finished flags, so a
    /// new session does not see values left by an earlier one.
    /// </summary>
    public override void Init()
    {
        base.Init();
        AddListener();
        BeRepeatState = false;
        LoadingToOK = false;
        _initServerLst();
    }

    /// <summary>
    /// Pairs with Init, so that each handler stays registered once while the proxy is alive.
    /// </summary>
    public override void Remove()
    {
        base.Remove();
        ReleaseListener();
    }

    /// <summary>
    /// 注册侦听
    /// </summary>
    public void AddListener()
    {
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_CLIENT_LOGIN_RES, MSG_CLIENT_LOGIN_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_SYNC_SERVER_TIME, MSG_SYNC_SERVER_TIME);
    }

    /// <summary>
    /// 注销侦听
    /// </summary>
    public void ReleaseListener()
    {
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_CLIENT_LOGIN_RES, MSG_CLIENT_LOGIN_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_SYNC_SERVER_TIME, MSG_SYNC_SERVER_TIME);
    }

    /// <summary>
    /// 设置检查版本完后回调
    /// </summary>
    public void SetUpdateVersionCallback(Callback callback)
    {
        _versionUpdate = callback;
    }

    /// <summary>
    /// 服务器列表
    /// </summary>
    public ServerListMsg ServerListMsg
    {
        // Never returns null, so callers can index server_list without checking first.
        get
        {
            if (_serverListMsg == null)
            {
                _serverListMsg = new ServerListMsg();
            }
            return _serverListMsg;
        }
    }

    /// <summary>
    /// 初始化参数  --只在本地内嵌登录模式下使用
    /// </summary>
    void _initServerLst()
    {
    }

    /// <summary>
    /// ID 获取服务器
    /// </summary>
    public Server GetServerListByID(string id)
    {
        // Linear scan by exact string match that returns the first hit. When no server has that
        // id, it logs and returns null.
        int l = ServerListMsg.server_list.Count;
        for (int i = 0; i < l; i++)
        {
            if (ServerListMsg.server_list[i].server_id.Equals(id))
            {
                return ServerListMsg.server_list[i];
            }
        }
        RENMERIODebuger.LogError("没有找到该服务器 ID === " + id);
        return null;
    }

    public string HttpLogin_name
    {
        get { return _httplogin_name; }
    }
    public string Httplogin_password
    {
        get { return _httplogin_password; }
    }

    /// <summary>
    /// With no web address configured yet, it first runs the base-version request and logs in only
    /// if that callback reports no update is needed. If an update is needed, nothing is sent here.
    /// </summary>
    public void SendHttpLogin(string name, string password, Action loginSuccessCallback = null, bool getLastServer = true)
    {
        if (string.IsNullOrEmpty(GameConfigInfo.Instance.WebIp()))
        {
            VersionClientManager.Instance.ReqClinetBaseVersion((bool needUpdate) =>
            {
                if (!needUpdate)
                {
                    _sendHttpLogin(name, password, loginSuccessCallback, getLastServer);
                }
            }, true);
        }
        else
        {
            _sendHttpLogin(name, password, loginSuccessCallback, getLastServer);
        }
    }

    /// <summary>
    /// The arguments are stored before the request is sent because LoginCallBack reads them when
    /// the reply arrives.
    /// </summary>
    private void _sendHttpLogin(string name, string password, Action loginSuccessCallback = null, bool getLastServer = true)
    {
        _SendHttpLogin_getLastServer = getLastServer;
        _httplogin_name = name;
        _httplogin_password = password;
        _loginSuccessCallback = loginSuccessCallback;

        WaitingUI.Instance.OpenWaitingUI(null, 5, 93);

        // If the address is still empty after the version check, no request is sent.
        if (string.IsNullOrEmpty(GameConfigInfo.Instance.WebIp()))
        {
            return;
        }
        BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new Uri(GameConfigInfo.Instance.WebIp() + loginUrl), BestHTTP.HTTPMethods.Post, LoginCallBack);

        request.AddField("user_name", name);

        request.AddField("password", password);

        // 添加渠道标识
        request.AddField("channel", ((int)Singleton<SDKManager>.Instance.LoginSdk.SDKType).ToString());
        // Sends asynchronously; BestHTTP calls LoginCallBack when the request finishes.
        request.Send();
    }

    /// <summary>
    /// HTTP中的回调
    /// </summary>
    private void LoginCallBack(BestHTTP.HTTPRequest originalRequest, BestHTTP.HTTPResponse response)
    {
        // Any exception, such as unparsable text or a missing return_code, ends in one generic
        // tooltip. The waiting UI is closed only after return_code has been parsed.
        try
        {
            // Reads only return_code from the generic JSON tree first, so a failure reply does not
            // have to match the full LoginMsg shape.
            int code = int.Parse(JsonMapper.ToObject(response.DataAsText)["return_code"].ToString());
            WaitingUI.Instance.CloseWaitingUI();
            if (code == (int)LoginErrorType.Suceess)
            {
                LoginMsg = LitJson.JsonMapper.ToObject<LoginMsg>(response.DataAsText);
                // The local server list is replaced entirely, so the chosen server always comes
                // from this reply's list.
                ServerListMsg.server_list = LoginMsg.server_list;
                if (_SendHttpLogin_getLastServer || selectServer == null)
                {
                    selectServer = GetLastServerData();
                }
                // Listeners of this first broadcast still see the previous LoginStateType, because
                // the state becomes HttpLogin only after it.
                Messenger.Broadcast(MSG_LOGIN.GET_SERVER_LST_SUCCESS.ToString());
                LoginStateType = LoginStateType.HttpLogin;
                Singleton<SDKManager>.Instance.OnLoginSuccess(_httplogin_name, _httplogin_password);
                Messenger.Broadcast(MSG_LOGIN.MSG_LOGIN_HTTP_LOGIN_SUCCESS.ToString());
                if (_loginSuccessCallback != null)
                {
                    _loginSuccessCallback();
                }
            }
            else
            {
                // 登陆失败的时候清空下SDK,并删除上次记住的密码
                Singleton<SDKManager>.Instance.Clear();
                // Called with the default arguments, so the error appears as a small tip. The text
                // is the localized prompt for the code when one exists, or "error" otherwise.
                Singleton<ProxyLogin>.Instance.OpenDialogERROR_MSG((LoginErrorType)code);
            }
        }
        catch (Exception)
        {
            TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, "LoginCallBack发生错误!");
        }
    }

    /// <summary>
    /// 获取玩家角色数据
    /// </summary>
    public DBPlayerData GetDbPlayerData()
    {
        // Returns the role whose server_id matches the selected server. It returns null when no
        // server is selected, no login reply has been received, or the account has no role on that
        // server.
        if (selectServer != null && LoginMsg != null)
        {
            for (int i = 0; i < LoginMsg.player_data.Count; i++)
            {
                if (LoginMsg.player_data[i].server_id.Equals(selectServer.server_id))
                {
                    return LoginMsg.player_data[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 获取玩家角色数据
    /// </summary>
    public DBPlayerData GetDbPlayerData(string serverID)
    {
        // Same lookup as above but with an explicit server id; it does not depend on selectServer.
        if (LoginMsg == null)
        {
            return null;
        }
        for (int i = 0; i < LoginMsg.player_data.Count; i++)
        {
            if (LoginMsg.player_data[i].server_id.Equals(serverID))
            {
                return LoginMsg.player_data[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 最佳服务器
    /// </summary>
    public Server GetLastServerData()
    {
        // Tries the login reply's last_server_id first, then the first server with recommend "2",
        // then the first entry. For example, with a last id of "7" and no server "7" in the list,
        // the first recommended server wins.
        if (LoginMsg != null)
        {
            for (int i = 0; i < ServerListMsg.server_list.Count; i++)
            {
                if (ServerListMsg.server_list[i].server_id == LoginMsg.last_server_id)
                {
                    // Logs through LogError even though a server was found.
                    RENMERIODebuger.LogError(ServerListMsg.server_list[i].name + "  " + ServerListMsg.server_list[i].server_id + "last_server_id: " + LoginMsg.last_server_id);
                    return ServerListMsg.server_list[i];
                }
            }
        }
        for (int i = 0; i < ServerListMsg.server_list.Count; i++)
        {
            if (ServerListMsg.server_list[i].recommend == "2")
            {
                return ServerListMsg.server_list[i];
            }
        }
        return ServerListMsg.server_list[0];
    }


    #endregion

    #region 密钥验证和认证阶段

    /// <summary>
    /// 登录成功标记  {websocket 登录成功}
    /// </summary>
    private void MSG_CLIENT_LOGIN_RES(byte[] _msgData)
    {
        // Handles the socket login reply; error codes not listed in the switch are ignored.
        MSG.ClientLoginResMsg _msg = GameSocketManager.ProtoBuf_Deserialize<MSG.ClientLoginResMsg>(_msgData);
        switch (_msg.errorCode)
        {
            // Only LOGIN_ERR_OK clears the pending retry flag. Other codes leave any retry scheduled by
            // LOGIN_ERR_GAMESVR in place.
            case (uint)MSG.LOGIN_ERRCODE.LOGIN_ERR_ACCESSTOKEN: //token验证失败
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LoginAccesstokenError);
                RENMERIODebuger.Log("token验证失败");
                break;
            case (uint)MSG.LOGIN_ERRCODE.LOGIN_ERR_OK: //登录成功
                _handleLoginError = false;
                RENMERIODebuger.Log("登录成功");
                break;
            case (uint)MSG.LOGIN_ERRCODE.LOGIN_ERR_OVERTIME: //登录超时
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.LoginOvertimeError);
                RENMERIODebuger.Log("登录超时");
                break;
            // Matched through LoginErrorType rather than LOGIN_ERRCODE, so both enums must share
            // the numeric value for this case to fire.
            case (uint)LoginErrorType.Error_Other_DevicesLogin: //发生顶号现象
                Singleton<ProxyLogin>.Instance.OpenDialogERROR_MSG(LoginErrorType.Error_Other_DevicesLogin);
                // Flagged before the socket stops. The OK button of the second dialog hands
                // control to GameBehaviour.BeReplaceAccount.
                BeRepeatState = true;
                TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, TextUtil.BeRepeatLogin, TextUtil.OK, () =>
                {
                    UnitySingleton<GameBehaviour>.Instance.BeReplaceAccount();
                });
                Singleton<GameSocketManager>.Instance.StopSocketConnect(GameSocketType.GameServer);
                break;
            case (uint)MSG.LOGIN_ERRCODE.LOGIN_ERR_GAMESVR: //发生登录游戏服错误
                _handleLoginErrorGameSvr();
                break;
            case (uint)MSG.LOGIN_ERRCODE.LOGIN_NOTICE_REPEAT:
                RENMERIODebuger.Log("您进行了顶号");
                break;
        }
    }

    /// <summary>
    /// 处理登录游戏服错误
    /// </summary>
    bool _handleLoginError = false;
    /// <summary>
    /// Seconds accumulated by Update since the game server reported LOGIN_ERR_GAMESVR. Login is resent
    /// once the total reaches 3.
    /// </summary>
    float _handleLoginErrorTiming = 0;
    /// <summary>
    /// Resetting the timer means a second error during the wait starts the 3-second count again.
    /// </summary>
    private void _handleLoginErrorGameSvr()
    {
        _handleLoginError = true;
        _handleLoginErrorTiming = 0;
    }

    /// <summary>
    /// Runs every frame from Update. At 60 fps, deltaTime is about 0.0167, so about 180 frames pass
    /// before the login is resent once through ConcatennonSucceed. The flag is then cleared, so
    /// each error causes a single resend.
    /// </summary>
    private void _handleLoginErrGameSvrLogic()
    {
        if (_handleLoginError)
        {
            _handleLoginErrorTiming += Time.deltaTime;
            if (_handleLoginErrorTiming >= 3)
            {
                ConcatennonSucceed(null);
                _handleLoginErrorTiming = 0;
                _handleLoginError = false;
            }
        }
    }
    #endregion

    #region HTTP请求enter_game

    /// <summary>
    /// 请求进入游戏
    /// </summary>
    public void ReqEnterGame()
    {
        // Needs a successful HTTP login and a role on selectServer, because LoginMsg.uid and
        // dbData.player_id are read without null checks. The waiting UI is given
        // ActionUtils.ReReqEnterGame as its action.
        WaitingUI.Instance.OpenWaitingUI(ActionUtils.ReReqEnterGame, 5, 93);
        DBPlayerData dbData = Instance.GetDbPlayerData();
        BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new Uri(GameConfigInfo.Instance.WebIp() + enterGameUrl), BestHTTP.HTTPMethods.Post, ResEnterGame);

        request.AddField("uid", LoginMsg.uid);
        request.AddField("player_id", dbData.player_id);

        request.Send();
    }

    /// <summary>
    /// On success it stores the game server address and service URLs, then connects. On failure it
    /// shows an OK dialog whose text is the server's error_msg, unless PromptConfig has a prompt
    /// for the code.
    /// </summary>
    private void ResEnterGame(BestHTTP.HTTPRequest originalRequest, BestHTTP.HTTPResponse response)
    {
        UnityEngine.Debug.LogError("ResEnterGameResEnterGameResEnterGame");
        JsonData _joleResEnterGame = LitJson.JsonMapper.ToObject(response.DataAsText);
        RENMERIODebuger.Log(_joleResEnterGame.ToJson());
        // LitJson's explicit int conversion requires return_code to be stored as an integer in the
        // reply.
        int code = (int)_joleResEnterGame["return_code"];

        if (code != (int)LoginErrorType.Suceess)
        {
            RENMERIODebuger.LogError(_joleResEnterGame["error_msg"].ToString());
            OpenDialogERROR_MSG((LoginErrorType)code, false, _joleResEnterGame["error_msg"].ToString(), null, true);
            WaitingUI.Instance.CloseWaitingUI();
        }
        else
        {
            //返回游戏服ip
            GameConfigInfo.Instance.SetGameServerIp((string)_joleResEnterGame["data"]["ip"]);
            // The port arrives as a JSON string and is parsed here. The ip and port must be set
            // before ReqConnectGameServer reads them.
            GameConfigInfo.Instance.SetGameServerPort(Int32.Parse((string)_joleResEnterGame["data"]["port"]));
            UnityEngine.Debug.LogError("端口 ： " + GameConfigInfo.Instance.GameServerPort());
            // 接口域名
            GameConfigInfo.Instance.SetGameRankWebIp((string)_joleResEnterGame["php_service"]["game_rank"]);
            GameConfigInfo.Instance.SetDynmaticWebIp((string)_joleResEnterGame["php_service"]["game_dynamic"]);
            GameConfigInfo.Instance.SetBattleRecordWebIp((string)_joleResEnterGame["php_service"]["battle_record"]);
            GameConfigInfo.Instance.SetPostHeadWebIp((string)_joleResEnterGame["php_service"]["head_icon_url"]);
            GameConfigInfo.Instance.SetChargeIp((string)_joleResEnterGame["php_service"]["game_payment"]);

            // 计算动态url并保存到引用中
            Singleton<ProxyDynamic>.Instance.InitUrl();
            // 计算引导url并保存到引用中
            Singleton<ProxyTrial>.Instance.InitUrl();
            // 计算聊天ur
            Singleton<ProxyChat>.Instance.InitUrl();

            // login_key and timestamp are stored before connecting because ConcatennonSucceed
            // reads them when it builds the socket login request.
            login_key = (string)_joleResEnterGame["data"]["login_key"];
            timestamp = _joleResEnterGame["data"]["timestamp"].ToJson();

            // Last step of the enter-game path; it starts the socket connection and login.
            ReqConnectGameServer();
        }
    }
    #endregion

    #region 服务器时间
    //--- 时间驱动逻辑
    public override void Update()
    {
        // Each frame advances the local server clock and the login-retry timer.
        base.Update();
        _updateServerTimeLogic();
        _handleLoginErrGameSvrLogic();
    }

    /// <summary>
    /// 通过服务器时间获取时间
    /// </summary>
    public DateTime GetServerTime()
    {
        // Before the first sync, _curTime is 0, so the result comes from a zero value.
        return ToolUtils.GetDateFromLong((long)_curTime);
    }

    /// <summary>
    /// 检取当前服务器的时间戳
    /// </summary>
    public int GetTotalSeconds()
    {
        return ToolUtils.GetTimeStamp(GetServerTime());
    }

    /// <summary>
    /// Turns true on the first time-sync reply and is not reset here.
    /// </summary>
    public bool GetServerSuccess()
    {
        return _getServerSuccess;
    }

    /// <summary>
    /// 请求服务器时间
    /// </summary>
    public void MSG_REQ_SERVER_TIME()
    {
        // The request carries no body; the reply arrives in MSG_SYNC_SERVER_TIME.
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_SYNC_SERVER_TIME_REQ, null, GameSocketType.GameServer);
    }

    /// <summary> 
    /// 服务器返回的时间
    /// </summary>
    private void MSG_SYNC_SERVER_TIME(byte[] _msgData)
    {
        MSG.SyncServerTimeMsg _msg = GameSocketManager.ProtoBuf_Deserialize<MSG.SyncServerTimeMsg>(_msgData);
        _getServerSuccess = true;
        // Each sync overwrites the local clock. Between syncs, _updateServerTimeLogic advances it.
        _curTime = _msg.cur_time;

        Messenger.Broadcast(MSG_UI.UPDATE_SERVER_TIME.ToString());
    }

    //-- 服务器时间
    private bool _getServerSuccess = false;
    private double _curTime = 0;
    private double _allSecond = 0;
    public void _updateServerTimeLogic()
    {
        if (_getServerSuccess)
        {
            // Grows by 1000 per real second. For example, a 0.02 s frame adds 20.
            _curTime += Time.deltaTime * 1000;
        }
    }
    #endregion


    #region 通信验证阶段(Main)
    /// <summary>
    /// 链接游戏服务器
    /// </summary>
    /// <param name="succeedCallback"></param>
    public void ConnectGameSever(Action<object> succeedCallback)
    {
        // Uses the game server ip and port stored by ResEnterGame; succeedCallback runs once the
        // socket connects.
        Singleton<GameSocketManager>.Instance.StartSocketConnect(GameSocketType.GameServer, GameConfigInfo.Instance.GameServerIp(), GameConfigInfo.Instance.GameServerPort(), succeedCallback);
    }

    private bool _enterWorldMsg = false;
    public bool HaveXuanRenJieMian;
    /// <summary>
    /// Set in LoadingToMainMenu and read later by _loadSceneSync and the 95% loading callback, so
    /// it has to be decided before loading starts.
    /// </summary>
    private LoginToType _loginToType;
    /// <summary>
    /// Becomes true when the main scene finishes loading; Init resets it.
    /// </summary>
    public bool LoadingToOK;

    public void ReqConnectGameServer()
    {
        // If the game server socket is already connected, the connect step is skipped and the
        // login request is sent at once.
        bool isConnected = Singleton<GameSocketManager>.Instance.GetSocketBase(GameSocketType.GameServer).IsSocketConnected();

        if (isConnected)
        {
            ConcatennonSucceed(null);
        }
        else
        {
            ConnectGameSever(ConcatennonSucceed);
        }
    }

    /// <summary>
    /// Used directly, as the connect callback, and by the 3-second retry; obj is ignored. It needs
    /// the role on selectServer and a numeric player_id and timestamp, since both are parsed
    /// without checks.
    /// </summary>
    public void ConcatennonSucceed(object obj)
    {
        ClientLoginReqMsg _clientLoginReq = new ClientLoginReqMsg();
        _clientLoginReq.player_id = UInt32.Parse(GetDbPlayerData().player_id);
        _clientLoginReq.accesstoken = Singleton<ProxyLogin>.Instance.login_key;
        _clientLoginReq.timestamp = UInt64.Parse(Singleton<ProxyLogin>.Instance.timestamp);

        Debug.LogError("连接游戏服成功2 ： ClientLoginReqMsg");
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_CLIENT_LOGIN_REQ, _clientLoginReq, GameSocketType.GameServer);
    }

    public bool EnterWorldMsg
    {
        get { return _enterWorldMsg; }
        set { _enterWorldMsg = value; }
    }

    /// <summary>
    /// Returns at once if the state is already EnterWorldLogin, so a repeated enter-world call does
    /// not start loading a second time.
    /// </summary>
    public void OnEnterWorld()
    {
        if (Singleton<ProxyLogin>.Instance.LoginStateType == LoginStateType.EnterWorldLogin)
        {
            return;
        }
        Singleton<ProxyLogin>.Instance.LoginStateType = LoginStateType.EnterWorldLogin;
        EnterWorldMsg = true;
        LoadingUI.Instance.OnReqSuccess();
        WaitingUI.Instance.CloseWaitingUI(5);
        LoadingToMainMenu();

    }

    /// <summary>
    /// Chooses the destination in this order: the first guide stage if the new-player stage is not
    /// passed and the guide is on, then battle reconnection if requested, otherwise the main scene.
    /// </summary>
    public void LoadingToMainMenu()
    {
        _loginToType = LoginToType.ToMainScene;
        if (!Singleton<ProxyStage>.Instance.IsPass((int)GameConfig.Instance.GuideStaticData.NewPlayerStageId) && GameConfig.Instance.GuideStaticData.GuideEnable)
        {
            _loginToType = LoginToType.ToFirstStage;
        }
        else if (Singleton<ProxyUser>.Instance.NeedReconnectBattle)
        {
            _loginToType = LoginToType.ToReconnectBattle;
        }
        else
        {
            _loginToType = LoginToType.ToMainScene;
        }

        HaveXuanRenJieMian = false;

        if (_loginToType == LoginToType.ToFirstStage)
        {
            Singleton<ProxyStage>.Instance.MSG_CHALLENGE_BATTLE_REQ(GameConfig.Instance.GuideStaticData.NewPlayerStageId);

        }
        else if (_loginToType == LoginToType.ToReconnectBattle)
        {
            Singleton<GameSocketManager>.Instance.StartSocketConnect(GameSocketType.BattleServer, Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.ip, Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.port, Singleton<ProxyRoom>.Instance.ConnectBattleServerSuccess);
            // Cleared after the battle socket connect starts, so a later login does not reconnect
            // to the same battle again.
            Singleton<ProxyUser>.Instance.NeedReconnectBattle = false;
        }

        else if (_loginToType == LoginToType.ToMainScene)
        {
            BattleMono.Instance.SceneMono.LoadSceneControl.LoadSceneSync(
                GameConfig.Instance.SceneValue.MainSceneName, LoadSceneMode.Additive, _loadSceneSync);
        }
        else
        {
            BattleMono.Instance.SceneMono.LoadSceneControl.LoadSceneSync(
                GameConfig.Instance.SceneValue.MainSceneName, LoadSceneMode.Additive, _loadSceneSync);
        }

        // At 95% loading progress, the login and role-choice UIs close. MainUI opens only when the
        // destination is the main scene.
        List<LoadingTriggerPoint> triggerPointList = new List<LoadingTriggerPoint>();
        LoadingTriggerPoint point95 = new LoadingTriggerPoint();
        point95.ProgressToTrigger = 0.95f;
        point95.ProgressToCallback = () =>
        {
            Singleton<UIManager>.Instance.CloseUI(UIType.LoginUI);
            Singleton<UIManager>.Instance.CloseUI(UIType.RoleChoicesUI);
            //打开到主场景对应的界面
            if (_loginToType == LoginToType.ToMainScene)
            {
                Singleton<UIManager>.Instance.OpenUI(UIType.MainUI);
            }
        };
        triggerPointList.Add(point95);
        WaitingUI.Instance.CloseWaitingUI();
        // The fourth argument is the inverse of EnterWorldMsg. On the OnEnterWorld path it is
        // false, because EnterWorldMsg was set to true just before.
        LoadingUI.Instance.StartLoading(triggerPointList, null, true, Instance.EnterWorldMsg ? false : true, true);
    }

    /// <summary>
    /// Scene-load callback. It clears the battle mode's unloading flag if a battle mode exists and
    /// opens StageUI2 for players who have not passed the last newcomer stage while the guide is
    /// on. It then syncs the loading bar to the scene load percentage and marks loading as
    /// finished.
    /// </summary>
    private void _loadSceneSync()
    {
        if (Singleton<BattleManager>.Instance.BattleMode != null)
        {
            Singleton<BattleManager>.Instance.BattleMode.Unloading = false;
        }
        //新手场景迁移
        if (_loginToType == LoginToType.ToMainScene && !Singleton<ProxyStage>.Instance.IsPass((int)GameConfig.Instance.GuideStaticData.NewerLastStageId) && GameConfig.Instance.GuideStaticData.GuideEnable)
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.StageUI2);
        }

        LoadingUI.Instance.SetCurValue(BattleMono.Instance.SceneMono.LoadSceneControl.Percent);
        Messenger.Broadcast(MSG_TEST.MST_TEST_LOGIN_TO_MAINMENU.ToString());

        LoadingToOK = true;
    }

    #endregion

    #region 客户端登出

    /// <summary>
    /// 发送客户端登出
    /// </summary>
    public void MSG_GAME_CLIENT_LOGOUT()
    {
        // The logout request is sent as an empty message on the game server socket.
        EmptyMsg _msg = new EmptyMsg();
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_GAME_CLIENT_LOGOUT, _msg, GameSocketType.GameServer);
    }
    #endregion

    #region 登录弹框
    /// <summary>
    /// The text is the localized PromptConfig description for the error code, or error_msg when no
    /// prompt exists. okCancle shows OK/Exit, where Exit quits the application. Otherwise
    /// hasKuangIfOnlyOk shows an OK dialog, and with neither flag a small tip is shown.
    /// </summary>
    public void OpenDialogERROR_MSG(LoginErrorType error_type, bool okCancle = false, string error_msg = "error", Action ok_callback = null, bool hasKuangIfOnlyOk = false)
    {
        PromptConfig.prompt prompt = PromptConfig.FindpromptById((int)error_type);
        string errorMsg = error_msg;
        if (prompt != null)
        {
            errorMsg = LanguageConfig.Get(prompt.desc);
        }
        if (okCancle)
        {
            TooltipUI.Instance.OpenOKCancelTooltip(errorMsg, TextUtil.OK, TextUtil.Exit, ok_callback, () =>
            {
                Application.Quit();
            });
        }
        else if (hasKuangIfOnlyOk)
        {
            TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, errorMsg, TextUtil.OK, null, null);
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, errorMsg);
        }
    }
    #endregion
}

/// <summary>
/// 玩家游戏角色数据
/// </summary>
public class DBPlayerData
{
    /// <summary>
    /// 服务器id
    /// </summary>
    public string server_id;
    /// <summary>
    /// 玩家id
    /// </summary>
    public string player_id;
    /// <summary>
    /// 玩家名字
    /// </summary>
    public string player_name;
    /// <summary>
    /// 玩家等级
    /// </summary>
    public string player_lv;
    /// <summary>
    /// 皮肤ID
    /// </summary>
    public string player_skin;
}

/// <summary>
/// 服务器列表
/// </summary>
public class ServerListMsg
{
    /// <summary>
    /// Starts empty, so GetServerListByID finds nothing before the first login.
    /// </summary>
    public List<Server> server_list = new List<Server>();
}

/// <summary>
/// 服务器信息
/// </summary>
public class Server
{
    /// <summary>
    /// 服务器ID
    /// </summary>
    public string server_id;
    /// <summary>
    /// 服务器名称
    /// </summary>
    public string name;
    /// <summary>
    /// 服务器状态
    /// </summary>
    public string state;
    /// <summary>
    /// 2 ： 推荐
    /// </summary>
    public string recommend;
}

/// <summary>
/// HTTP登录返回数据
/// </summary>
public class LoginMsg
{
    /// <summary>
    /// 返回码
    /// </summary>
    public int return_code;
    /// <summary>
    /// 错误描述
    /// </summary>
    public string error_msg;
    /// <summary>
    /// 服务器列表
    /// </summary>
    public List<Server> server_list;
    /// <summary>
    /// 用户ID
    /// </summary>
    public string uid;
    /// <summary>
    /// 玩家在不同服的角色列表
    /// </summary>
    public List<DBPlayerData> player_data;
    /// <summary>
    /// 最后登录服务器
    /// </summary>
    public string last_server_id;
}
