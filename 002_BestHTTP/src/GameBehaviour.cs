/*
 * Drives the game's lifetime from one component: Init builds the shared singletons in a fixed
 * order, loads a common asset bundle and opens the first UIs. Update and LateUpdate then tick a
 * chosen set of managers each frame, quitting closes the sockets, and resuming re-requests the
 * server time. Logout tears a session down in one of three ways, depending on whether a battle is
 * running or the login screen is showing, and hands off to _logOut2 either directly or as a
 * scene-load callback. LanteBex_Bootstrap calls Init after its own scene setup.
 */
using System;
using System.Collections.Generic;
using static Define;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// 游戏主脚本初始化控制 -向其他脚本添加相关内容
/// </summary>
public class GameBehaviour : UnitySingleton<GameBehaviour> {

    #region 变量
    /// <summary>  
    /// 私有成员变量  
    /// </summary>  

    AssetBundle ass;
    UnityEngine.Object[] _common;
    private List<CharacterBase> _debugCharacters = new List<CharacterBase>();

    #endregion

    #region 函数
    public GameBehaviour()
    {
        

    }

    public void Init()                               // 初始化所有类 并且加载全局资源
    {
        // Each None call only reaches Singleton<T>.Instance, so each line makes sure that object
        // and its Init override exist by this point. The sequence therefore sets the construction
        // order for any singleton not touched earlier; ResourcesManager, for example, is already
        // built in LanteBex_Bootstrap.StartGame1.
        Singleton<HotManager>.Instance.None();
        
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // LoadOther returns a plain object, so the as-cast gives null instead of throwing when the
        // result is not an AssetBundle. The bundle and all its loaded assets are held in fields
        // for the life of this component.
        ass = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadOther("Prefabs/UI/UI/commonui") as UnityEngine.AssetBundle;
        if(ass != null)
        _common = ass.LoadAllAssets();

        UnityEngine.Debug.LogError("王小明4.22 17.52");
        Singleton<VersionUpdateManagerr>.Instance.None();
        Singleton<ResourcesManager>.Instance.None();
        PlatformSdk.SetUp();
        
        Singleton<PoolManager>.Instance.None();
        Singleton<GameSocketManager>.Instance.None();
        Singleton<UIManager>.Instance.None();
        Singleton<ProxyLogin>.Instance.None();
        Singleton<ProxyUser>.Instance.None();
        Singleton<LanguageResManager>.Instance.None();
        
        Singleton<ProxyCard>.Instance.None();
        Singleton<ProxyCollect>.Instance.None();

        Singleton<ProxyRoom>.Instance.None();
        Singleton<ProxyBattle>.Instance.None();
        Singleton<ProxyStage>.Instance.None();
        Singleton<ProxyRank>.Instance.None();
        
        Singleton<ProxyItem>.Instance.None();
        Singleton<ProxyEmail>.Instance.None();
        Singleton<ProxyTask>.Instance.None();
        Singleton<ProxyStore>.Instance.None();
        Singleton<ProxyArena>.Instance.None();
        Singleton<ProxyAchievement>.Instance.None();

        Singleton<ProxyChat>.Instance.None(); 
        Singleton<ProxyFriend>.Instance.None();
        Singleton<ProxyLanguage>.Instance.None();
        Singleton<ProxyGM>.Instance.None();


        Singleton<BattleManager>.Instance.None();
        Singleton<MouseFxManager>.Instance.None();
        Singleton<GyroManager>.Instance.None();
        Singleton<AudioManager>.Instance.None();
        Singleton<GuideManager>.Instance.None();
        Singleton<SystemManager>.Instance.None();
        Singleton<ProxyActivity>.Instance.None();
        Singleton<ProxyTeam>.Instance.None();
        Singleton<ProxyGuide>.Instance.None();
        Singleton<ProxyDynamic>.Instance.None();
        Singleton<ProxyStudy>.Instance.None();
        Singleton<ProxyShop>.Instance.None();
        Singleton<ProxyExpedition>.Instance.None();
        Singleton<BattlePlaybackManager>.Instance.None();
        Singleton<ProxyHeartBeat>.Instance.None();
        Singleton<ProxyTrial>.Instance.None();

        Singleton<ProxyPay>.Instance.None();
        Singleton<NoticeRollController>.Instance.None();
        Singleton<ProxyLuckDraw>.Instance.None();



        // These three UIs open at start-up in any scene; LoginUI replaces StartUI only when the
        // active scene is named Game.
        Singleton<UIManager>.Instance.OpenUI(UIType.TooltipUI);
        Singleton<UIManager>.Instance.OpenUI(UIType.ItemInfoUI);
        Singleton<UIManager>.Instance.OpenUI(UIType.PictureUI);
        if(SceneManager.GetActiveScene().name == "Game")
        {
            Singleton<UIManager>.Instance.CloseUI(UIType.StartUI);
            Singleton<UIManager>.Instance.OpenUI(UIType.LoginUI);
        }
        
    }

    /// <summary>
    /// Managers are ticked in this order every frame, so a change one makes is visible to those
    /// after it in the same frame. Singletons not listed get no per-frame call from here.
    /// </summary>
    void Update()
    {
        Singleton<ProxyStage>.Instance.Update();
        Singleton<ProxyLogin>.Instance.Update();
        Singleton<ProxyUser>.Instance.Update();
        Singleton<GuideManager>.Instance.Update();
        Singleton<BattleManager>.Instance.Update();
        Singleton<GyroManager>.Instance.Update();
        Singleton<ReadStateManager>.Instance.Update();
        Singleton<GameSocketManager>.Instance.Update();
        Singleton<MouseFxManager>.Instance.Update();
        Singleton<ProxyHeartBeat>.Instance.Update();
        if(Input.GetKeyDown(KeyCode.Q) && Input.GetKey(KeyCode.LeftShift))
        {
            MSG.UseItemResMsg msg = new MSG.UseItemResMsg();
            MSG.RewardConTent reward = new MSG.RewardConTent();
            reward.rewardtype = 9;
            reward.rewardid = 1002;
            reward.rewardnum = 1;
            msg.reward.Add(reward);
            Singleton<AwardManager>.Instance.Reward(msg);
        }
        Singleton<BattlePlaybackManager>.Instance.Update();
        Singleton<ResourcesManager>.Instance.Update();
        Singleton<ProxyRoom>.Instance.Update();
    }

    private void LateUpdate()
    {
        Singleton<BattleManager>.Instance.LateUpdate();
    }

    /// <summary>
    /// Both sockets are stopped before resources are ended; then unused assets are unloaded and a
    /// collection is forced.
    /// </summary>
    void OnApplicationQuit() {
        Singleton<GameSocketManager>.Instance.StopSocketConnect(GameSocketType.GameServer, "OnApplicationQuit");
        Singleton<GameSocketManager>.Instance.StopSocketConnect(GameSocketType.BattleServer, "OnApplicationQuit battleserver");
        Singleton<ResourcesManager>.Instance.End();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// isPause is false on resume. OnApplicationFocus makes the same request on regaining focus, so
    /// either callback can send it.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        //切回前台时
        if(!isPause)
        {
            //刷新服务器时间
            Singleton<ProxyLogin>.Instance.MSG_REQ_SERVER_TIME();
        }
    }

    void OnApplicationFocus(bool isFocus)
    {
        //切回前台时
        if (isFocus)
        {
            //刷新服务器时间
            Singleton<ProxyLogin>.Instance.MSG_REQ_SERVER_TIME();
        }
    }

    /// <summary>
    /// inLoginUI and the battle state pick the path. During a battle, the battle is removed with
    /// _logOut2 as its scene-load action. Away from the login screen, the main scene loads
    /// additively with _logOut2 as its callback. On the login screen, _logOut2 runs at once.
    /// </summary>
    public void Logout(bool inLoginUI = false)
    {
        // A null list excludes nothing, so every UI in the normal stack closes; top-layer UIs are
        // not in that stack and stay open.
        Singleton<UIManager>.Instance.CloseUIs(null);

        Singleton<ProxyLogin>.Instance.MSG_GAME_CLIENT_LOGOUT();

        // Only the game server socket is stopped here, whereas OnApplicationQuit also stops the
        // battle socket.
        Singleton<GameSocketManager>.Instance.StopSocketConnect(GameSocketType.GameServer, string.Empty); //断开游戏socket


        if (Singleton<BattleManager>.Instance.IsEnterBattle)
        {
            // The flag is set before RemoveBattle so the removal can see it, and the data clearing
            // in _logOut2 is deferred by handing it over as LoadSceneAction.
            Singleton<BattleManager>.Instance.RemoveBattleToLogin = true;
            Singleton<BattleManager>.Instance.BattleMode.LoadSceneAction = _logOut2;
            Singleton<BattleManager>.Instance.RemoveBattle();
        }
        else if(!inLoginUI)
        {
            BattleMono.Instance.SceneMono.LoadSceneControl.LoadSceneSync(string.Empty, LoadSceneMode.Additive, _logOut2, GameConfig.Instance.SceneValue.MainSceneName);
            LoadingUI.Instance.StartLoading(null, null, true, false, true);
        }
        else
        {
        }
        
        Singleton<GameSocketManager>.Instance.logout();

        if (inLoginUI)
        {
            // LoginUI is closed first because _logOut2 ends by opening it again; LoadingUI is
            // closed after that reset.
            Singleton<UIManager>.Instance.CloseUI(UIType.LoginUI);
            _logOut2();
            Singleton<UIManager>.Instance.CloseUI(UIType.LoadingUI);
        }

    }

    /// <summary>
    /// Syncs the loading bar to the scene load progress and deletes the two PlayerPrefs keys named
    /// by ProxyAnnoucement. It then empties the cached data of each listed proxy, resets the login
    /// flags to Unlogin and swaps StartUI for LoginUI.
    /// </summary>
    private void _logOut2()
    {
        LoadingUI.Instance.SetCurValue(BattleMono.Instance.SceneMono.LoadSceneControl.Percent);
        PlayerPrefs.DeleteKey(Singleton<ProxyAnnoucement>.Instance.SaveKey);
        PlayerPrefs.DeleteKey(Singleton<ProxyAnnoucement>.Instance.SavaTime);

        Singleton<ProxyStore>.Instance.ClearAllDatas();
        Singleton<ProxyFriend>.Instance.ClearAllDatas();
        Singleton<ProxyChat>.Instance.ClearAllDatas();
        Singleton<ProxyItem>.Instance.ClearAllDatas();
        Singleton<ProxyCard>.Instance.ClearAllDatas();
        Singleton<ProxyUser>.Instance.Clear();
        Singleton<ProxyGuide>.Instance.ClearAll();
        Singleton<ProxyDynamic>.Instance.ClearAll();
        Singleton<ProxyCollect>.Instance.ClearAllDatas();
        Singleton<ProxyEmail>.Instance.ClearAllDatas();
        Singleton<ProxyExpedition>.Instance.ClearAllDatas();
        Singleton<ProxyLevelRank>.Instance.ClearAllDatas();
        Singleton<ProxyRank>.Instance.ClearAllDatas();
        Singleton<ProxyShop>.Instance.ClearAllDatas();
        Singleton<ProxyStage>.Instance.ClearAllDatas();
        Singleton<ProxyTask>.Instance.ClearAllDatas();
        Singleton<ProxyTrial>.Instance.ClearAllDatas();
        Singleton<ProxyAchievement>.Instance.ClearAllDatas();

        Singleton<SystemManager>.Instance.ClearAll();
        Singleton<SDKManager>.Instance.Clear();
        Singleton<ProxyLogin>.Instance.EnterWorldMsg = false;
        Singleton<ProxyLogin>.Instance.LoginStateType = LoginStateType.Unlogin;
        Singleton<UIManager>.Instance.CloseUI(UIType.StartUI);
        Singleton<UIManager>.Instance.OpenUI(UIType.LoginUI);
    }

    public void BeReplaceAccount()
    {
        // Behaves exactly like a logout started away from the login screen, with inLoginUI false.
        Logout();
        
    }
    #endregion
}
