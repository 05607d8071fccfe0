/*
 * Runs one battle on the client, from entry to exit. On entry it builds one input handler per
 * player and the helper objects. It then loads the battle scene and preloads the map, characters,
 * effects and UI in steps tied to loading-bar progress. Field heroes are placed only once a local
 * loading-finished flag and a server players-ready notice have both arrived. During play, server
 * action messages are turned into character actions and fed to BattleSkillsProcess, whose finish
 * callbacks queue effect lists that Update runs once no lock or skill is active. At the end,
 * players are split into winners and losers by camp, and a timed chain of animations hands off to
 * the battle-type behaviour.
 */
using System.Collections.Generic;
using UnityEngine;
using MSG;
using System;

/// <summary>
/// OnEnterBattle must run before Update, LateUpdate or FixedUpdate, because those loop over
/// _battleInputBases, which is created there. OnRemoveBattle empties that dictionary again, so
/// between battles the per-frame loops find no handlers. Most shared state lives in the ProxyRoom,
/// ProxyBattle and BattleManager singletons, which these methods read directly instead of receiving
/// it as arguments.
/// </summary>
public class BattleModeBase : IBattleMode, IBattleControl
{
    #region 属性
    /// <summary>
    /// Set by OnRoundBegin when the round's player id equals the local player's id, and cleared in
    /// Init. _refreshCanBeAttack reads it through BattleManager's BattleMode to pick which
    /// attackable state to show.
    /// </summary>
    public bool IsSelfRound;
    /// <summary>
    /// Holds the player id from the most recent NotifyRoundBeginMsg. Neither OnEnterBattle nor
    /// OnRemoveBattle resets it, so until the first round of a new battle it still holds the last
    /// value from the previous battle.
    /// </summary>
    public uint PlayerIdInRound;
    /// <summary>
    /// 是否有敌方血量变化
    /// </summary>
    private bool _oppoSummonerHurtInMyRound;
    /// <summary>
    /// The setter broadcasts only on a false-to-true change. Setting true twice in a row announces
    /// once, and setting false is silent. OnEnterBattle and OnRoundEnd reset it to false, so the
    /// first hurt in each later round broadcasts again.
    /// </summary>
    public bool OppoSummonerHurtInMyRound
    {
        get { return _oppoSummonerHurtInMyRound; }
        set
        {
            bool temp = _oppoSummonerHurtInMyRound;
            _oppoSummonerHurtInMyRound = value;
            if (value && !temp)
            {
                Messenger.Broadcast(MSG_UI.OPPO_SUMMONER_HURT_IN_MY_ROUND.ToString());
            }
        }
    }

    #region 标记指示器
    /// <summary>
    /// These getters expose objects that Init and OnEnterBattle create anew for each battle. Before
    /// the first OnEnterBattle all of them except EffectResultHelper return null.
    /// </summary>
    public BattleSkillsProcess BattleSkillsProcess
    {
        get { return _battleSkillsProcess; }
    }
    public Dictionary<uint, BattleInputBase> BattleInputBases
    {
        get { return _battleInputBases; }
    }
    public BattleInputBase MyBattleInputBase
    {
        get { return _myBattleInputBase; }
    }
    public RecommendedOperateHelper RecommendedOperateHelper
    {
        get { return _recommendedOperateHelper; }
    }
    /// <summary>
    /// This is the only helper with a setter. Replacing it after OnEnterBattle means OnRemoveBattle
    /// calls ReleaseListener on the new object, not on the one whose AddListener was called.
    /// </summary>
    public SkillOperateControl SkillOperateControl
    {
        get { return _skillOperateControl; }
        set { _skillOperateControl = value; }
    }
    public SkillTriggerConditionListener SkillTriggerConditionListener
    {
        get { return _skillTriggerConditionListener; }
    }
    public EffectResultHelper EffectResultHelper
    {
        get { return _effectResultHelper; }
    }
    public BattleTypeBehaviour BattleTypeBehaviour
    {
        get { return _battleTypeBehaviour; }
    }
    #endregion

    #region 回合相关数据
    /// <summary>
    /// Init creates a new skill processor for every battle. Update advances it each frame, and
    /// every server action handler below passes its results to it.
    /// </summary>
    private BattleSkillsProcess _battleSkillsProcess;

    /// <summary>
    /// 键值playerId<Input处理器>
    /// </summary>
    private Dictionary<uint, BattleInputBase> _battleInputBases;
    /// <summary>
    /// Points at the dictionary entry whose player id matches GetMyPlayerData. OnEnterBattle does
    /// not clear it first, so if no player matches, it keeps the handler from an earlier battle.
    /// </summary>
    private BattleInputBase _myBattleInputBase;
    private RecommendedOperateHelper _recommendedOperateHelper;
    private SkillOperateControl _skillOperateControl;
    private SkillTriggerConditionListener _skillTriggerConditionListener;
    private BattleTypeBehaviour _battleTypeBehaviour;
    /// <summary>
    /// Created once with this object and reused across battles. It runs queued effects whose target
    /// is not a hero.
    /// </summary>
    private EffectResultHelper _effectResultHelper = new EffectResultHelper();
    /// <summary>
    /// 已经进入对战
    /// </summary>
    private bool _enterBattle;
    /// <summary>
    /// Backing flag for RoundBegin. It is true from the first OnRoundBegin until OnEnterBattle or
    /// OnRemoveBattle resets it.
    /// </summary>
    private bool _roundBegin;
    /// <summary>
    /// Remembers the last value assigned to RoundCount, so the setter can skip the broadcast when a
    /// write does not change the count.
    /// </summary>
    private int _oldRoundCount;
    private int _roundCount;
    /// <summary>
    /// Broadcasts only when the flag turns from false to true. OnRoundBegin sets it true every
    /// round, but nothing sets it false between rounds, so the message fires once per battle, at
    /// the first round.
    /// </summary>
    public bool RoundBegin
    {
        get { return _roundBegin; }
        set
        {
            if (_roundBegin != value)
            {
                if (value) //! 回合开始
                {
                    Messenger.Broadcast(MSG_TEST.MSG_TEST_FIRST_ROUND_BEGIN.ToString());
                }
            }
            _roundBegin = value;
        }
    }
    /// <summary>
    /// Sends ROUND_COUNT_CHANGED with the new value only when it differs from the previous write.
    /// For example, 0 to 1 broadcasts 1, and writing 1 again is silent. OnRemoveBattle's reset to 0
    /// broadcasts 0 only if rounds were counted.
    /// </summary>
    public int RoundCount
    {
        get { return _roundCount; }
        set
        {
            _roundCount = value;
            if (_oldRoundCount != _roundCount)
            {
                Messenger.Broadcast<int>(MSG_BATTLE.ROUND_COUNT_CHANGED.ToString(), _roundCount);
            }
            _oldRoundCount = value;
        }
    }
    /// <summary>
    /// 魔法使用中,禁止一系列操作
    /// </summary>
    private bool _banOperateBattle;
    /// <summary>
    /// Plain flag with no side effects. OnEnterBattle and OnRemoveBattle set it false, and the code
    /// that sets it true is outside this class.
    /// </summary>
    public bool BanOperateBattle
    {
        get { return _banOperateBattle; }
        set { _banOperateBattle = value; }
    }
    #endregion
    #endregion

    #region 初始化数据

    /// <summary>
    /// 战场格子数据
    /// </summary>
    private List<BattleGridConfig.battlegrid> _sceneDatas = new List<BattleGridConfig.battlegrid>();
    /// <summary>
    /// Filled by Init with the grid rows whose scene_id matches the battle scene's battle_scene_id.
    /// PreLoad_BuildMap hands the list to MapControl.BuildMap.
    /// </summary>
    public List<BattleGridConfig.battlegrid> SceneDatas
    {
        get { return _sceneDatas; }
    }
    /// <summary>
    /// 当前战斗场景
    /// </summary>
    private string _curBattleScene = "scene_jinzita";
    /// <summary>
    /// Holds its initial value until Init finds matching grid rows or a test scene name.
    /// PreLoad_Scene loads this scene and HandleScene unloads it.
    /// </summary>
    public string CurBattleScene
    {
        get { return _curBattleScene; }
    }
    /// <summary>
    /// False from OnEnterBattle until _readyOk, when loading has finished and both sides are ready.
    /// OnRemoveBattle sets it false again.
    /// </summary>
    public bool InitBattleFinish;
    /// <summary>
    /// Init sets this to 1 first; it changes only if a stage lookup succeeds or the start message
    /// supplies an id.
    /// </summary>
    private uint _sceneId;
    private BattleSceneConfig.battlescene _battleSceneData;

    /// <summary>
    /// 所有玩家都Ready OK
    /// </summary>
    private bool _playersReadyOk;
    /// <summary>
    /// Set by PreLoadOver once loading is complete. WaittingReadyLogic calls ReadyOk only when this
    /// and _playersReadyOk are both true, whichever came first.
    /// </summary>
    private bool _waittingPlayersReadyOk;

    /// <summary>
    /// One-shot action run by _loadSceneCallback and then set to null. _preLoad stores PreLoadObj
    /// here before the scene load starts, so the load callback continues the preload chain.
    /// </summary>
    private System.Action _loadSceneAction;
    public System.Action LoadSceneAction
    {
        get { return _loadSceneAction; }
        set { _loadSceneAction = value; }
    }
    /// <summary>
    /// True while Load_FieldHeros is placing heroes one by one on timers. The last timer callback
    /// clears it.
    /// </summary>
    public bool LoadingFieldHeros;
    private List<msg_FieldHero> _fieldHeros;

    /// <summary>
    /// HandleScene sets this true, and _loadSceneCallback clears it. That callback serves both
    /// scene loads and unloads, so the flag is false after either finishes.
    /// </summary>
    public bool Unloading;
    /// <summary>
    /// Set true at the end of loading in PreLoadOver, and false on enter and remove.
    /// </summary>
    public bool Preloaded;

    /// <summary>
    /// PreLoad_Model fills these lists and PreLoad_Fx reads them, so the model step must run before
    /// the effect step.
    /// </summary>
    private List<ResModelConfig.resmodel> _preLoadModeDatas = new List<ResModelConfig.resmodel>();
    /// <summary>
    /// _preLoadCardDatas and _preLoadCardLvs are parallel lists: entry i of each describes the same
    /// card. PreLoad_Fx reads them pairwise to get skills at the right level.
    /// </summary>
    private List<CardConfig.card> _preLoadCardDatas = new List<CardConfig.card>();
    private List<int> _preLoadCardLvs = new List<int>();

    /// <summary>
    /// TimerManager ids from field-hero loading. OnRemoveBattle stops every non-zero id, so pending
    /// hero timers do not fire after the battle is torn down.
    /// </summary>
    private List<int> _timeIndex = new List<int>();
    #endregion
    #region 结束阶段相关数据
    /// <summary>
    /// Filled by OnBattleEnd from camp ids and read by _battleEnd0 and _battleEnd1 to choose win or
    /// lose animations.
    /// </summary>
    private List<uint> _loseId = new List<uint>();
    private List<uint> _winId = new List<uint>();
    #endregion


    #region 缓存结果处理
    /// <summary>
    /// 缓存的结果
    /// </summary>
    private List<List<msg_EffectResultData>> _bufferEffects = new List<List<msg_EffectResultData>>();
    private bool _isReceiverSkillExcuteOverCallback; //! 回调执行中
    #endregion

    /// <summary>
    /// Order matters here. Init runs first because it creates the skill processor, listeners and
    /// behaviour that the following calls use. The input handlers are built next, then flags are
    /// reset, and the recommended-operation helper is created last for the local player.
    /// </summary>
    public void OnEnterBattle()
    {
        Init();
        LoadingFieldHeros = false;
        // Goes through the property, so ROUND_COUNT_CHANGED is sent only if a previous battle left
        // a non-zero count.
        RoundCount = 0;
        Preloaded = false;

        _skillTriggerConditionListener.AddListener();
        _skillOperateControl.AddListener();

        _battleSkillsProcess.OnEnterBattle();

        _battleInputBases = new Dictionary<uint, BattleInputBase>();
        // One BattleInputBase is created per entry in ProxyRoom.PlayerDatas and initialised with
        // that player's id.
        for (int iInputControl = 0; iInputControl < Singleton<ProxyRoom>.Instance.PlayerDatas.Count; iInputControl++)
        {
            BattleInputBase battleInputBase = new BattleInputBase();
            battleInputBase.Init(Singleton<ProxyRoom>.Instance.PlayerDatas[iInputControl].player_id);
            // With duplicate player ids, the later handler replaces the earlier one under the same
            // key, so the dictionary holds one handler per id.
            if (!_battleInputBases.ContainsKey(Singleton<ProxyRoom>.Instance.PlayerDatas[iInputControl].player_id))
            {
                _battleInputBases.Add(Singleton<ProxyRoom>.Instance.PlayerDatas[iInputControl].player_id, null);
            }
            _battleInputBases[Singleton<ProxyRoom>.Instance.PlayerDatas[iInputControl].player_id] = battleInputBase;
            //! 自己的操作者
            if (Singleton<ProxyRoom>.Instance.PlayerDatas[iInputControl].player_id == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
            {
                // The handler whose id matches the local player also becomes MyBattleInputBase,
                // used for local selection such as the re-select in OnHeroAttack.
                _myBattleInputBase = battleInputBase;
            }
        }
        // Handlers get OnEnterBattle only after the dictionary is complete, so each one can see
        // the full set of players.
        foreach (KeyValuePair<uint, BattleInputBase> kv in BattleInputBases)
        {
            kv.Value.OnEnterBattle();
        }
        _enterBattle = true;
        //! 有可能战斗开始的回合不是自己回合
        RoundBegin = false;
        BanOperateBattle = false;
        InitBattleFinish = false;
        OppoSummonerHurtInMyRound = false;
        // Clears both ready flags, so a ready notice left over from an earlier battle cannot start
        // ReadyOk in this one.
        InitPlayersReadyOk();
        // A new helper is made per battle; OnRemoveBattle calls End on it.
        _recommendedOperateHelper = new RecommendedOperateHelper();
        _recommendedOperateHelper.Init(Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
    }

    /// <summary>
    /// Teardown in order: stop timers, release listeners, reset flags, start unloading the scene,
    /// close the battle socket and UI, then notify the behaviour and handlers. Finally it
    /// broadcasts ON_REMOVE_BATTLE and drops queued effects.
    /// </summary>
    public void OnRemoveBattle()
    {
        // Only non-zero ids are passed to TimerManager.Stop. The list is then cleared whether or
        // not any were stopped.
        if (_timeIndex.Count > 0)
        {
            for (int iTimeIndex = 0; iTimeIndex < _timeIndex.Count; iTimeIndex++)
            {
                if (_timeIndex[iTimeIndex] != 0)
                {
                    TimerManager.Instance.Stop(_timeIndex[iTimeIndex]);
                }
            }
            _timeIndex.Clear();
        }
        LoadingFieldHeros = false;
        // Turns pop-ups back on; PreLoad turned them off during the battle.
        Singleton<SummerExpManager>.Instance.SetPopEnable(true);
        RoundCount = 0;
        _enterBattle = false;
        //! 退出战斗恢复快捷键监听
        _skillOperateControl.ReleaseListener();
        _battleSkillsProcess.OnRemoveBattle();

        RoundBegin = false;
        BanOperateBattle = false;

        // Starts the switch back to the main scene, or the unload before returning to login.
        // _loadSceneCallback runs when it completes.
        HandleScene();

        //!关闭连接
        Singleton<GameSocketManager>.Instance.StopSocketConnect(GameSocketType.BattleServer, "OnRemoveBattle");

        Singleton<UIManager>.Instance.CloseUI(UIType.BattleUI, false, false);

        // MainUI opens only when the battle is neither restarting nor going back to login.
        if (!Singleton<ProxyBattle>.Instance.Restart && !Singleton<BattleManager>.Instance.RemoveBattleToLogin)
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.MainUI);
        }

        InitBattleFinish = false;

        //关闭类型功能
        BattleTypeBehaviour.OnRemoveBattle();


        // Handlers get OnRemoveBattle before the dictionary is cleared. Afterwards the Update,
        // LateUpdate and FixedUpdate loops find nothing until the next OnEnterBattle.
        foreach (KeyValuePair<uint, BattleInputBase> kv in BattleInputBases)
        {
            kv.Value.OnRemoveBattle();
        }
        _battleInputBases.Clear();
        _recommendedOperateHelper.End();

        Messenger.Broadcast(MSG_BATTLE.ON_REMOVE_BATTLE.ToString());

        Preloaded = false;
        // Effect lists still waiting in the queue are dropped, so they are not run in a later
        // battle; Init clears them as well.
        _bufferEffects.Clear();
    }

    #region private

    /// <summary>
    /// Builds the per-battle objects, then picks a battle-type behaviour and a scene. It fills
    /// _sceneDatas with the matching grid rows and sets _curBattleScene from the scene config or a
    /// test override.
    /// </summary>
    protected virtual void Init()
    {
        _bufferEffects.Clear();
        IsSelfRound = false;
        _battleSkillsProcess = new BattleSkillsProcess();
        _skillOperateControl = new SkillOperateControl();
        _skillTriggerConditionListener = new SkillTriggerConditionListener();

        // The behaviour is picked from battle_type: 1 match, 3 open room, 0 stage, 2 train, 5
        // study, 6 expedition. Any other value leaves the field as it was before this call.
        if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.battle_type == 1)
        {
            _battleTypeBehaviour = new BattleTypeMatch();
        }
        else if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.battle_type == 3)
        {
            _battleTypeBehaviour = new BattleTypeOpenRoom();
        }
        else if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.battle_type == 0)
        {
            _battleTypeBehaviour = new BattleTypeStage();
        }
        else if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.battle_type == 2)
        {
            _battleTypeBehaviour = new BattleTypeTrain();
        }
        else if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.battle_type == 5)
        {
            _battleTypeBehaviour = new BattleTypeStudy();
        }
        else if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.battle_type == 6)
        {
            _battleTypeBehaviour = new BattleTypeExpedition();//禁锢之塔，不同类型单独处理
        }
        _battleTypeBehaviour.Init();

        // Default scene id, kept when a stage battle's stage row cannot be found.
        _sceneId = 1;
        // Stage battles (type 0) read the scene from the stage config row; every other type takes
        // scene_id from the start message.
        if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.battle_type == 0)
        {
            //! 关卡战斗时，场景ID应该从关卡表里读
            BattleStageConfig.battlestage stageData = BattleStageConfig.FindbattlestageById((int)Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.stage_id, false);
            if (stageData != null)
            {
                _sceneId = (uint)stageData.scene_id;
            }
        }
        else
        {
            _sceneId = Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.scene_id;
        }

        _battleSceneData = BattleSceneConfig.FindbattlesceneById((int)_sceneId, false);
        Dictionary<int, BattleGridConfig.battlegrid> gridDataDict = BattleGridConfig.GetDict();
        // An empty or missing grid table logs an error and returns early. The test scene override
        // below is then skipped, and _sceneDatas keeps its previous contents.
        if (gridDataDict == null || gridDataDict.Count == 0)
        {
            RENMERIODebuger.LogError("数据出错，创建地图失败");
            return;
        }

        // Cleared before the refill so grid rows from a previous battle do not build up.
        _sceneDatas.Clear();
        foreach (var kv in gridDataDict)
        {
            if (kv.Value.scene_id == _battleSceneData.battle_scene_id)
            {
                _sceneDatas.Add(kv.Value);
            }
        }
        // The scene model name is taken only when at least one grid row matched; otherwise
        // _curBattleScene keeps its current value.
        if (_sceneDatas != null && _sceneDatas.Count > 0)
        {
            _curBattleScene = _battleSceneData.scene_model;
        }
        else
        {
            RENMERIODebuger.LogError("battle scene表数据出错");
        }
        // A non-empty test scene name overrides whatever the config chose.
        if (!string.IsNullOrEmpty(GameConfig.Instance.Test_SceneName))
        {
            _curBattleScene = GameConfig.Instance.Test_SceneName;
        }
    }


    private void InitPlayersReadyOk()
    {
        _playersReadyOk = false;
        _waittingPlayersReadyOk = false;
    }

    /// <summary>
    /// Called from Update every frame. Clearing the waiting flag before ReadyOk makes it fire once
    /// per battle, and the two flags may arrive in either order.
    /// </summary>
    public void WaittingReadyLogic()
    {
        if (_waittingPlayersReadyOk && _playersReadyOk)
        {
            _waittingPlayersReadyOk = false;
            ReadyOk();
        }
    }

    /// <summary>
    /// Records the server's players-ready notice. ReadyOk waits until PreLoadOver has also set the
    /// waiting flag.
    /// </summary>
    public void NotifyPlayersReadyOk()
    {
        _playersReadyOk = true;
    }

    /// <summary>
    /// Closes the lobby and menu UIs, shows the loading view for the battle type, and starts the
    /// scene load. Pop-ups stay disabled until OnRemoveBattle turns them back on.
    /// </summary>
    virtual protected void PreLoad()
    {
        Singleton<UIManager>.Instance.CloseUI(UIType.ReconnectBattleUI);
        Singleton<UIManager>.Instance.CloseUI(UIType.StageChapterUI2);
        Singleton<UIManager>.Instance.CloseUI(UIType.StageStudyUI);
        Singleton<UIManager>.Instance.CloseUI(UIType.StageUI2);
        Singleton<UIManager>.Instance.CloseUI(UIType.MatchUI);
        Singleton<UIManager>.Instance.CloseUI(UIType.SystemUnlockUI, false, false);
        Singleton<UIManager>.Instance.CloseUI(UIType.CompareNotesUI);
        Singleton<UIManager>.Instance.CloseUI(UIType.CompareTipUI);
        Singleton<UIManager>.Instance.CloseUI(UIType.ChatUI);
        Singleton<UIManager>.Instance.CloseUI(UIType.RankUI);
        Singleton<UIManager>.Instance.CloseUI(UIType.FriendInfoUI, false, false);
        Singleton<UIManager>.Instance.CloseUIs();
        // Stage battles (type 0) show StageLoadingUI; all others show VSUI. _readyOk later closes
        // both.
        if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.battle_type == 0)
        {
            //!由于此时是关卡类型战斗，会有足够的时间展示对战界面，场景脱离主场景加载
            Singleton<UIManager>.Instance.OpenUI(UIType.StageLoadingUI);
        }
        else
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.VSUI);
        }
        WaitingUI.Instance.CloseWaitingUI();
        _preLoad();
        Singleton<ProxyStudy>.Instance.isOpen = false;
        Singleton<SummerExpManager>.Instance.SetPopEnable(false);
    }
    /// <summary>
    /// PreLoadObj is stored before the load starts, so _loadSceneCallback can run it once the
    /// battle scene is in.
    /// </summary>
    private void _preLoad()
    {
        _loadSceneAction = PreLoadObj;
        PreLoad_Scene();
    }

    /// <summary>
    /// Sets up the preload steps with their progress thresholds: map 0.1, summoners and ancients
    /// 0.15, operation effects 0.25, models 0.55, skill effects 0.65, UI 0.75, field heroes 0.85.
    /// The map comes before the characters because their spawn cells come from MapControl. The
    /// model step comes before the effect step because it fills the lists the effect step reads.
    /// PreLoadOver is passed as the finish callback.
    /// </summary>
    private void PreLoadObj()
    {
        List<LoadingTriggerPoint> loadingTriggerPoints = new List<LoadingTriggerPoint>();
        LoadingTriggerPoint item1 = new LoadingTriggerPoint();
        item1.ProgressToTrigger = 0.1f;
        item1.ProgressToCallback = PreLoad_BuildMap;
        loadingTriggerPoints.Add(item1);
        LoadingTriggerPoint item2 = new LoadingTriggerPoint();
        item2.ProgressToTrigger = 0.15f;
        item2.ProgressToCallback = PreLoad_OtherChar;
        loadingTriggerPoints.Add(item2);
        LoadingTriggerPoint item3 = new LoadingTriggerPoint();
        item3.ProgressToTrigger = 0.25f;
        item3.ProgressToCallback = PreLoad_OpearteFx;
        loadingTriggerPoints.Add(item3);
        LoadingTriggerPoint item4 = new LoadingTriggerPoint();
        item4.ProgressToTrigger = 0.55f;
        item4.ProgressToCallback = PreLoad_Model;
        loadingTriggerPoints.Add(item4);
        LoadingTriggerPoint item5 = new LoadingTriggerPoint();
        item5.ProgressToTrigger = 0.65f;
        item5.ProgressToCallback = PreLoad_Fx;
        loadingTriggerPoints.Add(item5);
        LoadingTriggerPoint item6 = new LoadingTriggerPoint();
        item6.ProgressToTrigger = 0.75f;
        item6.ProgressToCallback = PreLoad_UI;
        loadingTriggerPoints.Add(item6);
        LoadingTriggerPoint item7 = new LoadingTriggerPoint();
        item7.ProgressToTrigger = 0.85f;
        item7.ProgressToCallback = PreLoadFieldHeros;


        loadingTriggerPoints.Add(item7);

        LoadingUI.Instance.StartLoading(loadingTriggerPoints, PreLoadOver, false, false, false, false);
        // Passes 1 to SetCurValue right after starting the loading run.
        LoadingUI.Instance.SetCurValue(1);
    }

    /// <summary>
    /// Uses the grid rows and scene row that Init collected, so Init must have found them before
    /// this step runs.
    /// </summary>
    virtual public void PreLoad_BuildMap()
    {
        Singleton<BattleManager>.Instance.SceneControl.MapControl.BuildMap(_sceneDatas, _battleSceneData);
    }
    /// <summary>
    /// Spawns the summoner of the first player whose id differs from the local player's, then
    /// stops. With more than two players only that one opponent is placed. It runs from
    /// _loadFieldHerosOver after the field heroes are out.
    /// </summary>
    virtual public void LoadOppoSummoner()
    {
        for (int iPlayerBattleData = 0; iPlayerBattleData < Singleton<ProxyRoom>.Instance.PlayerDatas.Count; iPlayerBattleData++)
        {
            PlayerBattleData playerBattleData = Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerBattleData];
            if (playerBattleData.player_id != Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
            {
                LoadSummoner(Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerBattleData]);
                break;
            }
        }
    }
    /// <summary>
    /// 预加载召唤师
    /// </summary>
    virtual public void LoadSummoner(PlayerBattleData playerBatleData, bool preload = false)
    {
        // Creates one summoner per cell from GetSummonerIndexs. With preload true, no spawn cell
        // is set, and the character is made in preload mode and hidden at once.
        List<Vector2Int> indexs = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSummonerIndexs(playerBatleData.player_id);
        for (int iIndexs = 0; iIndexs < indexs.Count; iIndexs++)
        {
            CharacterUtilData characterUtilData = new CharacterUtilData();
            characterUtilData.CharacterType = CharacterType.Summoner;
            if (!preload)
            {
                characterUtilData.SpawnIndex = indexs[iIndexs];
            }
            characterUtilData.CardId = 0;
            characterUtilData.CardIndex = -1;
            characterUtilData.HeroIndex = -1;
            characterUtilData.LevelId = 1;
            characterUtilData.MaxHelth = (int)playerBatleData.role_hpmax;
            characterUtilData.CurHealth = (int)playerBatleData.role_hp;
            characterUtilData.PlayerId = playerBatleData.player_id;
            characterUtilData.GroupId = playerBatleData.camp_id;
            int iSides = 0;

            // Each side whose player_id matches supplies a model: its player_skin figure if that
            // exists, or else the default figure. If several sides match, the last one wins.
            for (iSides = 0; iSides < Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides.Count; iSides++)
            {
                if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[iSides].player_id == playerBatleData.player_id)
                {
                    SummonerFigureConfig.summonerfigure temp = SummonerFigureConfig.FindsummonerfigureById((int)Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[iSides].player_skin, false);
                    if (temp != null)
                    {
                        characterUtilData.ModelId = temp.model;
                    }
                    else
                    {
                        temp = SummonerFigureConfig.FindsummonerfigureById(GlobalValue.DefaultSummonerFigureId, false);
                        characterUtilData.ModelId = temp.model;
                    }
                }
            }
            // A model id still at 0 means no side matched. Only stage battles (type 0) fill it in:
            // the local player from the skin stored in the login data, which must parse as an
            // integer, and others from the stage's summoner_model.
            if (characterUtilData.ModelId == 0)
            {
                if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.battle_type == 0)
                {
                    //! 关卡对战
                    if (playerBatleData.player_id == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
                    {
                        DBPlayerData dbPlayerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
                        SummonerFigureConfig.summonerfigure temp = SummonerFigureConfig.FindsummonerfigureById(int.Parse(dbPlayerData.player_skin), false);
                        characterUtilData.ModelId = temp.model;
                    }
                    else
                    {
                        BattleStageConfig.battlestage temp = BattleStageConfig.FindbattlestageById((int)Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.stage_id, false);
                        if (temp != null)
                        {
                            characterUtilData.ModelId = temp.summoner_model;
                        }
                    }
                }
            }

            // The last two arguments are preload and its opposite, so a preloaded summoner is
            // built without being shown and is then hidden.
            CharacterBase characterBase = Singleton<BattleManager>.Instance.SceneCharacterControl.CreateCharacter(characterUtilData, preload, !preload) as CharacterBase;
            if (preload)
            {
                characterBase.UnSpawnInBattle();
            }
        }
    }

    /// <summary>
    /// For each player, it places the summoner and then an ancient on each default spawn cell. The
    /// local summoner is spawned for real; other summoners are only preloaded here, because
    /// LoadOppoSummoner spawns them later.
    /// </summary>
    virtual public void PreLoad_OtherChar()
    {
        for (int iPlayerBattleData = 0; iPlayerBattleData < Singleton<ProxyRoom>.Instance.PlayerDatas.Count; iPlayerBattleData++)
        {
            // The local player gets preload false and everyone else gets preload true.
            LoadSummoner(Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerBattleData], (Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerBattleData].player_id == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id ? false : true));
            List<Vector2Int> indexs = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetDefaultSpawnIndexs(Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerBattleData].player_id);
            for (int iIndexs = 0; iIndexs < indexs.Count; iIndexs++)
            {
                CharacterUtilData characterUtilData = new CharacterUtilData();
                characterUtilData.CharacterType = CharacterType.Ancient;
                characterUtilData.SpawnIndex = indexs[iIndexs];
                characterUtilData.CardId = 0;
                characterUtilData.CardIndex = -1;
                characterUtilData.HeroIndex = -1;
                characterUtilData.LevelId = 1;
                characterUtilData.MaxHelth = (int)Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerBattleData].role_hpmax;
                characterUtilData.CurHealth = (int)Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerBattleData].role_hp;
                characterUtilData.PlayerId = Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerBattleData].player_id;
                characterUtilData.GroupId = Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerBattleData].camp_id;

                // The ancient's model comes from the magic container given by the player's
                // artifact: model_self for the local player and model_oppo for others. With no vs
                // data or container row, ModelId keeps its default.
                PlayerVSData temp = Singleton<ProxyRoom>.Instance.GetVsData(Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerBattleData].player_id);
                if (temp != null)
                {
                    int summonerFigureId = (int)temp.artifact;
                    MagicContainerConfig.magiccontainer summonerFigureData = MagicContainerConfig.FindmagiccontainerById(summonerFigureId, false);
                    if (summonerFigureData != null)
                    {
                        if (Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerBattleData].player_id == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
                        {
                            characterUtilData.ModelId = summonerFigureData.model_self;
                        }
                        else
                        {
                            characterUtilData.ModelId = summonerFigureData.model_oppo;
                        }
                    }
                }
                Singleton<BattleManager>.Instance.SceneCharacterControl.CreateCharacter(characterUtilData);
            }
        }
    }

    /// <summary>
    /// Loads the battle scene additively and passes the main scene name in the fourth argument. The
    /// last argument is false when restarting. Restart is read first and only then cleared, and
    /// NextStageInBattleResult is cleared too.
    /// </summary>
    virtual public void PreLoad_Scene()
    {
        bool isStageFight = Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.battle_type == 0;
        BattleMono.Instance.SceneMono.LoadSceneControl.LoadSceneSync(_curBattleScene, UnityEngine.SceneManagement.LoadSceneMode.Additive, _loadSceneCallback, GameConfig.Instance.SceneValue.MainSceneName, isStageFight, Singleton<ProxyBattle>.Instance.Restart ? false : true);
        Singleton<ProxyBattle>.Instance.Restart = false;
        Singleton<ProxyBattle>.Instance.NextStageInBattleResult = false;
    }

    /// <summary>
    /// Shared by the battle-scene load and by HandleScene's unload. It clears the restart and
    /// unloading flags and syncs the loading bar to the loader's percent. It then runs and clears
    /// the one-shot action, so after the first load the action is null unless LoadSceneAction set a
    /// new one.
    /// </summary>
    private void _loadSceneCallback()
    {
        Singleton<ProxyBattle>.Instance.Restarting = false;
        Unloading = false;
        LoadingUI.Instance.SetCurValue(BattleMono.Instance.SceneMono.LoadSceneControl.Percent);
        if (_loadSceneAction != null)
        {
            _loadSceneAction.Invoke();
            _loadSceneAction = null;
        }
        Messenger.Broadcast(MSG_TEST.MST_TEST_BATTLE_TO.ToString());
    }

    /// <summary>
    /// Each operation and grid effect is created once and returned at once to its pool with
    /// UnSpawn. This leaves one instance per effect name in the pool before the battle starts.
    /// </summary>
    virtual public void PreLoad_OpearteFx()
    {
        FxBase fx = null;

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxGridAtkableSelf.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxGridMoveableSelf.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxGridSelectedSelf.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);


        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxGridAtkableOppo.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxGridMoveableOppo.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxGridSelectedOppo.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);


        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxGridAtktar.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxGridMoveableGrid_Self.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxGridMoveableGrid_Oppo.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);


        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxBuffTauntHit.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxBuffStateBuff.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxBuffStateDeBuff.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxCanAssignOrUse.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxPreAssign.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxCanExternSpawnOppo.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxCanExternSpawnSelf.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);


        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxCardKuang.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.Fx_Lose_ShuiJing_Self.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.Fx_Lose_ShuiJing_Oppo.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.Fx_Pre_Dead.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.Fx_Swap.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.Fx_UI_DROP_CARD_EMPTY.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.Fx_Default_Hit.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.Fx_FaLiYongDong.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxUseBattleCardPa.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxBornSelf.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxBornOppo.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxRange.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxCardDestroy.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FlashFx.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FlashFx2.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.fx_com_feidian.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.fx_com_chouka.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);

        fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.fx_com_bukejiaohuan.ToString(), new FxUtilData()) as FxBase;
        fx.Pool.UnSpawn(fx);
    }

    /// <summary>
    /// 该模型是进战斗前会展示的所有模型
    /// </summary>
    public void PreLoad_Model()
    {
        // Builds the preload set from both sides' decks: decode the cards, map each card id to a
        // config row and hero id, then gather the distinct models. It creates and hides one
        // character per model and leaves the model and card lists for PreLoad_Fx.
        List<string> resourcesPaths = new List<string>();
        List<int> heroIds = new List<int>();

        List<int> preloadCardIds = new List<int>();
        List<int> preCardLvs = new List<int>();
        // Each side's base64_cards is decoded into id and level pairs. Ids are deduplicated across
        // sides and keep the first level seen. For example, side A's card 7 at level 2 and side
        // B's card 7 at level 3 keep level 2.
        for (int iData = 0; iData < Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides.Count; iData++)
        {
            PlayerVSData temp = Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[iData];

            List<Define.CardGroupIDAndLv> cardCollections = ToolUtils.ToHexCardGroupAndLV(temp.base64_cards);

            for (int iCard = 0; iCard < cardCollections.Count; iCard++)
            {
                if (!preloadCardIds.Contains(cardCollections[iCard].id))
                {
                    preloadCardIds.Add(cardCollections[iCard].id);
                    preCardLvs.Add(cardCollections[iCard].lv);
                }
            }
        }
        _preLoadCardDatas.Clear();
        _preLoadCardLvs.Clear();
        // For each card id, the first CardConfig row whose str_id matches is taken. Its dictionary
        // key is recorded as a hero id, and the break stops after that first match.
        for (int iPreLoad = 0; iPreLoad < preloadCardIds.Count; iPreLoad++)
        {
            Dictionary<int, CardConfig.card> cardDatasDict = CardConfig.GetDict();

            foreach (var kv in cardDatasDict)
            {
                if (kv.Value.str_id == preloadCardIds[iPreLoad])
                {
                    if (!heroIds.Contains(kv.Key))
                    {
                        heroIds.Add(kv.Key);
                    }

                    // The card row and its level are added together, or neither is, so the two
                    // lists stay index-aligned.
                    if (!_preLoadCardDatas.Contains(kv.Value))
                    {
                        _preLoadCardDatas.Add(kv.Value);
                        _preLoadCardLvs.Add(preCardLvs[iPreLoad]);
                    }

                    break;
                }
            }
        }
        // Hero rows map to model ids, and heroes that share a model give one entry.
        List<int> modelIds = new List<int>();
        for (int iHeroId = 0; iHeroId < heroIds.Count; iHeroId++)
        {
            HeroConfig.hero heroData = HeroConfig.FindheroById(heroIds[iHeroId]);
            if (heroData != null)
            {
                if (!modelIds.Contains(heroData.model_id))
                {
                    modelIds.Add(heroData.model_id);
                }
            }
        }

        _preLoadModeDatas.Clear();
        for (int iModelId = 0; iModelId < modelIds.Count; iModelId++)
        {
            ResModelConfig.resmodel modelData = ResModelConfig.FindresmodelById(modelIds[iModelId], false);

            if (!_preLoadModeDatas.Contains(modelData))
            {
                _preLoadModeDatas.Add(modelData);
            }
        }

        // One character per distinct model is created in preload mode and hidden, so later spawns
        // of that model use already-loaded assets.
        for (int iModelId = 0; iModelId < modelIds.Count; iModelId++)
        {
            CharacterUtilData heroData = new CharacterUtilData();

            heroData.ModelId = modelIds[iModelId];
            CharacterBase characterBase = Singleton<BattleManager>.Instance.SceneCharacterControl.CreateCharacter(heroData, true, false, false) as CharacterBase;
            if (characterBase != null)
            {
                characterBase.UnSpawnInBattle();
            }

        }
    }
    /// <summary>
    /// Gathers effect display ids from model attack effects and from card skills, turns them into
    /// resource names, and creates and pools each one. It then does the same for FxRandom child
    /// effects and for buff effects named by the skills' need_buff.
    /// </summary>
    public void PreLoad_Fx()
    {
        List<string> resourcesPaths = new List<string>();
        List<int> fxIds = new List<int>();
        List<string> resourcesPathsChild = new List<string>();
        List<SkillConfig.skill> skillDatas = new List<SkillConfig.skill>();
        // An attack_effect_display of 0 means the model has no attack effect and is skipped.
        for (int iModelData = 0; iModelData < _preLoadModeDatas.Count; iModelData++)
        {
            if (_preLoadModeDatas[iModelData].attack_effect_display != 0)
            {
                if (!fxIds.Contains(_preLoadModeDatas[iModelData].attack_effect_display))
                {
                    fxIds.Add(_preLoadModeDatas[iModelData].attack_effect_display);
                }
            }
        }
        for (int iPreLoadCardDatas = 0; iPreLoadCardDatas < _preLoadCardDatas.Count; iPreLoadCardDatas++)
        {
            // The skill ids depend on the card's level, which is why the level list is kept
            // aligned with the card list.
            List<int> skillIds = CardUtil.GetSkillIds(_preLoadCardDatas[iPreLoadCardDatas], _preLoadCardLvs[iPreLoadCardDatas]);
            if (skillIds != null)
            {
                for (int iSkillIds = 0; iSkillIds < skillIds.Count; iSkillIds++)
                {
                    if (skillIds[iSkillIds] != 0)
                    {
                        SkillConfig.skill skillData = SkillConfig.FindskillById(skillIds[iSkillIds], false);
                        if (skillData != null)
                        {
                            if (!fxIds.Contains(skillData.skill_effect_display_id))
                            {
                                fxIds.Add(skillData.skill_effect_display_id);
                            }
                            if (!skillDatas.Contains(skillData))
                            {
                                skillDatas.Add(skillData);
                            }
                        }
                    }
                }
            }
        }
        for (int iFxId = 0; iFxId < fxIds.Count; iFxId++)
        {
            // Id 0 and ids with no config row are skipped without error.
            if (fxIds[iFxId] == 0)
            {
                continue;
            }
            EffectDisplayConfig.effectdisplay fxData = EffectDisplayConfig.FindeffectdisplayById(fxIds[iFxId], false);
            if (fxData == null)
            {
                continue;
            }
            // Summoner cast rows are kept only for skins used in this battle. Rows with a matching
            // DisplayID are collected, and rows whose SummonerID is not among the sides'
            // player_skin values are removed. For example, with skins {3, 5} and rows for 3, 4 and
            // 5, the row for 4 is dropped.
            if (fxData.Summoner_CastID != 0)
            {
                //! 加载SummonCast
                List<SummonerCastConfig.summonercast> allSummonerCastData = new List<SummonerCastConfig.summonercast>();
                Dictionary<int, SummonerCastConfig.summonercast> summonerCastDataDict = SummonerCastConfig.GetDict();
                foreach (var kv in summonerCastDataDict)
                {
                    if (kv.Value.DisplayID == fxData.Summoner_CastID)
                    {
                        allSummonerCastData.Add(kv.Value);
                    }
                }
                //!这个位置需要处理召唤师插入
                List<int> totalSkinIds = new List<int>();
                for (int iTotalSkinIds = 0; iTotalSkinIds < Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides.Count; iTotalSkinIds++)
                {
                    if (!totalSkinIds.Contains((int)Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[iTotalSkinIds].player_skin))
                    {
                        totalSkinIds.Add((int)Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[iTotalSkinIds].player_skin);
                    }
                }
                List<SummonerCastConfig.summonercast> allSummonerCastDataTemp = new List<SummonerCastConfig.summonercast>();
                for (int iAllSummonerCastData = 0; iAllSummonerCastData < allSummonerCastData.Count; iAllSummonerCastData++)
                {
                    if (!totalSkinIds.Contains(allSummonerCastData[iAllSummonerCastData].SummonerID))
                    {
                        allSummonerCastDataTemp.Add(allSummonerCastData[iAllSummonerCastData]);
                    }
                }
                for (int iAllSummonerCastDataTemp = 0; iAllSummonerCastDataTemp < allSummonerCastDataTemp.Count; iAllSummonerCastDataTemp++)
                {
                    allSummonerCastData.Remove(allSummonerCastDataTemp[iAllSummonerCastDataTemp]);
                }

                for (int iSummonerCastData = 0; iSummonerCastData < allSummonerCastData.Count; iSummonerCastData++)
                {
                    if (!string.IsNullOrEmpty(allSummonerCastData[iSummonerCastData].fxS_name))
                    {
                        if (!resourcesPaths.Contains(allSummonerCastData[iSummonerCastData].fxS_name))
                        {
                            resourcesPaths.Add(allSummonerCastData[iSummonerCastData].fxS_name);
                        }
                    }
                }

            }
            // Each of the six named effect fields adds its resource once. Empty names are skipped,
            // and names already present are not added twice.
            if (!string.IsNullOrEmpty(fxData.fx1_name))
            {
                if (!resourcesPaths.Contains(fxData.fx1_name))
                {
                    resourcesPaths.Add(fxData.fx1_name);
                }
            }

            if (!string.IsNullOrEmpty(fxData.fx2_name))
            {
                if (!resourcesPaths.Contains(fxData.fx2_name))
                {
                    resourcesPaths.Add(fxData.fx2_name);
                }
            }

            if (!string.IsNullOrEmpty(fxData.fx3_name))
            {
                if (!resourcesPaths.Contains(fxData.fx3_name))
                {
                    resourcesPaths.Add(fxData.fx3_name);
                }
            }

            if (!string.IsNullOrEmpty(fxData.fx4_name))
            {
                if (!resourcesPaths.Contains(fxData.fx4_name))
                {
                    resourcesPaths.Add(fxData.fx4_name);
                }
            }

            if (!string.IsNullOrEmpty(fxData.hit_fx_name))
            {
                if (!resourcesPaths.Contains(fxData.hit_fx_name))
                {
                    resourcesPaths.Add(fxData.hit_fx_name);
                }
            }

            if (!string.IsNullOrEmpty(fxData.bullet_fx_name))
            {
                if (!resourcesPaths.Contains(fxData.bullet_fx_name))
                {
                    resourcesPaths.Add(fxData.bullet_fx_name);
                }
            }
        }

        // One FxUtilData instance is reused for every creation in both pooling loops.
        FxUtilData fxUtilData = new FxUtilData();
        for (int iResourcesPath = 0; iResourcesPath < resourcesPaths.Count; iResourcesPath++)
        {
            FxBase fxBase = null;
            fxBase = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(resourcesPaths[iResourcesPath], fxUtilData) as FxBase;
            if (fxBase != null)
            {
                // If a created effect carries FxRandom, its alternative effect names are collected
                // for a second pass. Names already in either list are skipped, so no resource is
                // created twice.
                FxRandom FxRandom = fxBase.GetComponent<FxRandom>();
                if (FxRandom != null)
                {
                    if (FxRandom.RandomFxNames != null)
                    {
                        for (int iRandom_FxNames = 0; iRandom_FxNames < FxRandom.RandomFxNames.Count; iRandom_FxNames++)
                        {
                            if (!resourcesPathsChild.Contains(FxRandom.RandomFxNames[iRandom_FxNames]) && !resourcesPaths.Contains(FxRandom.RandomFxNames[iRandom_FxNames]))
                            {
                                resourcesPathsChild.Add(FxRandom.RandomFxNames[iRandom_FxNames]);
                            }
                        }
                    }
                }
                fxBase.Pool.UnSpawn(fxBase);
            }
        }

        // need_buff splits into nested integer lists; every non-zero id is looked up in
        // BuffDisplayConfig. If buff_fx splits into rows of one item, the whole buff_fx string is
        // the path. If its rows have two items, each row is an integer stage and a path, and the
        // paths are used.
        for (int iskillDatas = 0; iskillDatas < skillDatas.Count; iskillDatas++)
        {
            List<List<int>> buffIdss = ToolUtils.GetSplitStringToInt(skillDatas[iskillDatas].need_buff);
            if (buffIdss != null)
            {
                for (int iBuffIdsss = 0; iBuffIdsss < buffIdss.Count; iBuffIdsss++)
                {
                    if (buffIdss[iBuffIdsss] != null)
                    {
                        for (int iBuffIdss = 0; iBuffIdss < buffIdss[iBuffIdsss].Count; iBuffIdss++)
                        {
                            if (buffIdss[iBuffIdsss][iBuffIdss] != 0)
                            {
                                BuffDisplayConfig.buffdisplay buffDisplayData = BuffDisplayConfig.FindbuffdisplayById(buffIdss[iBuffIdsss][iBuffIdss], false);
                                if (buffDisplayData != null)
                                {
                                    List<List<string>> buffFxData = ToolUtils.GetSplitStringToString(buffDisplayData.buff_fx);

                                    if (buffFxData.Count > 0 && buffFxData[0].Count == 1)
                                    {
                                        if (!resourcesPathsChild.Contains(buffDisplayData.buff_fx))
                                        {
                                            resourcesPathsChild.Add(buffDisplayData.buff_fx);
                                        }
                                    }
                                    else if (buffFxData.Count > 0 && buffFxData[0].Count == 2)
                                    {
                                        for (int iBuffFxData = 0; iBuffFxData < buffFxData.Count; iBuffFxData++)
                                        {
                                            int buffStage = int.Parse(buffFxData[iBuffFxData][0]);
                                            string buffFxPath = buffFxData[iBuffFxData][1];
                                            if (!resourcesPathsChild.Contains(buffFxPath))
                                            {
                                                resourcesPathsChild.Add(buffFxPath);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Second pass: random children and buff effects are created and returned to their pools
        // like the main list.
        for (int i = 0; i < resourcesPathsChild.Count; i++)
        {
            FxBase fxBase = null;
            fxBase = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(resourcesPathsChild[i], fxUtilData) as FxBase;
            if (fxBase != null)
            {
                fxBase.Pool.UnSpawn(fxBase);
            }
        }
    }

    /// <summary>
    /// BattleUI is opened before the lobby screens are closed, and DestroyHideUIs then releases the
    /// hidden UIs.
    /// </summary>
    public void PreLoad_UI()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.BattleUI);

        Singleton<UIManager>.Instance.CloseUI(UIType.TournamentUI, true, true);
        Singleton<UIManager>.Instance.CloseUI(UIType.ArenaUI, true, true);
        Singleton<UIManager>.Instance.CloseUI(UIType.ReconnectBattleUI, true, true);
        Singleton<UIManager>.Instance.CloseUI(UIType.MainUI, true, true);
        if (GameConfig.Instance.CameraTestUI)
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.CameraTestUI);
        }

        Singleton<UIManager>.Instance.DestroyHideUIs();
    }

    /// <summary>
    /// Preloads the model of every hero already on the field, with standby animation, and hides it.
    /// The real placement happens later in Load_FieldHeros after both sides are ready.
    /// </summary>
    public void PreLoadFieldHeros()
    {
        _fieldHeros = Singleton<ProxyRoom>.Instance.NotifyBattleBeginMsg.field_heros;
        for (int iFieldHero = 0; iFieldHero < _fieldHeros.Count; iFieldHero++)
        {
            _loadHero(_fieldHeros[iFieldHero], true, true);
        }
    }

    /// <summary>
    /// Spawns the opponent summoner only after the field heroes, then broadcasts
    /// LOAD_FIELD_HEROS_OVER. A non-zero appear time delays both by that amount, and the timer id
    /// is recorded so OnRemoveBattle can stop it.
    /// </summary>
    private void _loadFieldHerosOver()
    {
        if (BattleTypeBehaviour.FieldHeroSyncAppearTime() != 0)
        {
            int time = TimerManager.Instance.Excute(BattleTypeBehaviour.FieldHeroSyncAppearTime(), () =>
            {
                LoadOppoSummoner();
                Messenger.Broadcast(MSG_BATTLE.LOAD_FIELD_HEROS_OVER.ToString());
            });
            _timeIndex.Add(time);
        }
        else
        {
            LoadOppoSummoner();
            Messenger.Broadcast(MSG_BATTLE.LOAD_FIELD_HEROS_OVER.ToString());
        }
    }
    /// <summary>
    /// With an appear time of 0, all field heroes spawn at once and the finish step runs. Otherwise
    /// hero i is scheduled at appearTime × i + OppoSummonerDelayTime. For example, an appear time
    /// of 0.5, a delay of 1 and three heroes fire at 1.0, 1.5 and 2.0 seconds.
    /// </summary>
    public void Load_FieldHeros()
    {
        _fieldHeros = Singleton<ProxyRoom>.Instance.NotifyBattleBeginMsg.field_heros;
        if (BattleTypeBehaviour.FieldHeroSyncAppearTime() == 0)
        {
            for (int iFieldHero = 0; iFieldHero < _fieldHeros.Count; iFieldHero++)
            {
                // Heroes are spawned for real (preload false) and play their standby animation.
                _loadHero(_fieldHeros[iFieldHero], false, true);
            }
            _loadFieldHerosOver();
        }
        else
        {
            //! 逐个召唤
            LoadingFieldHeros = true;
            // Timer callbacks do not capture their loop index. They share this counter, and each
            // one loads _fieldHeros[_tempInt] and then advances it, so the order depends on the
            // timers firing in schedule order.
            _tempInt = 0;
            for (int iFieldHero = 0; iFieldHero < _fieldHeros.Count; iFieldHero++)
            {
                float delayTime = 0;
                delayTime = BattleTypeBehaviour.OppoSummonerDelayTime();

                int time = TimerManager.Instance.Excute(BattleTypeBehaviour.FieldHeroSyncAppearTime() * iFieldHero + delayTime, () =>
                {
                    _loadHero(_fieldHeros[_tempInt]);
                    // The callback that finds the counter on the last index ends staggered loading
                    // and runs the finish step.
                    if (_tempInt == _fieldHeros.Count - 1)
                    {
                        LoadingFieldHeros = false;
                        _loadFieldHerosOver();
                    }
                    else
                    {
                        _tempInt++;
                    }
                });
                _timeIndex.Add(time);
            }
        }
    }

    /// <param name="preload">预加载：预加载会将展示状态设置为false，否则为true</param>
    private void _loadHero(msg_FieldHero fieldHero, bool preload = false, bool playStandby = false)
    {
        // The server gives the position as column and row. The column becomes x and the row y
        // before conversion to a local grid index.
        Vector2Int spawnIndex = BattleUtil.GetLocalGridIndex(new Vector2Int((int)fieldHero.pos.column, (int)fieldHero.pos.row));
        CharacterUtilData characterUtilData = new CharacterUtilData();
        // Only a real spawn copies the battle state from the message: cell, indices, level, owner,
        // hp, attack, acted-this-round flags and skill cooldown. A preload sets just the card,
        // model and standby flag.
        if (!preload)
        {
            characterUtilData.CharacterType = CharacterType.Hero;
            characterUtilData.SpawnIndex = spawnIndex;
            characterUtilData.CardIndex = (int)fieldHero.card_index;
            characterUtilData.HeroIndex = (int)fieldHero.hero_idx;
            characterUtilData.LevelId = (uint)fieldHero.hero_lv;
            characterUtilData.PlayerId = fieldHero.player_id;
            characterUtilData.GroupId = fieldHero.camp_id;
            characterUtilData.CurHealth = (int)fieldHero.hero_hp;
            // The starting maximum health is the hero's current hp from the message.
            characterUtilData.InitMaxHealth = characterUtilData.CurHealth;
            characterUtilData.CurAttack = (int)fieldHero.hero_atk;
            characterUtilData.SyncMoved = fieldHero.is_moved;
            characterUtilData.SyncAttacked = fieldHero.is_attacked;
            characterUtilData.SyncCounterAttacked = fieldHero.is_backatked;
            characterUtilData.SyncTakeSkillCd = fieldHero.skill_cd;

        }
        characterUtilData.FirstStandAnim = playStandby;
        characterUtilData.CardId = fieldHero.hero_id;
        CardConfig.card cardData = CardConfig.FindcardById((int)fieldHero.hero_id, false);
        HeroConfig.hero heroData = HeroConfig.FindheroById((int)fieldHero.hero_id);
        // The model comes from HeroConfig looked up with the hero_id, the same id stored as
        // CardId.
        characterUtilData.ModelId = heroData.model_id;

        // The preload flag and its opposite go in the second and third arguments; the last
        // argument is false when the standby animation is played.
        CharacterBase character = Singleton<BattleManager>.Instance.SceneCharacterControl.CreateCharacter(characterUtilData, preload, preload ? false : true, false, playStandby ? false : true) as CharacterBase;
        if (!preload)
        {
            // Buffs are rebuilt only after the character exists. They target it by grid position
            // and hero index.
            SyncBuff(fieldHero);
            if (character != null)
            {
                character.UpdateDisplay();
            }
        }
        else
        {
            // Preloaded heroes are hidden right after creation.
            character.UnSpawnInBattle();
        }
    }

    /// <summary>
    /// A null list is ignored; otherwise each grid's buffs are rebuilt in list order.
    /// </summary>
    public void SyncGridBuffs(List<msg_FieldGridBuff> fieldGridBuff)
    {
        if (fieldGridBuff == null)
        {
            return;
        }
        for (int iFieldGridBuff = 0; iFieldGridBuff < fieldGridBuff.Count; iFieldGridBuff++)
        {
            SyncGridBuff(fieldGridBuff[iFieldGridBuff]);
        }
    }

    /// <summary>
    /// Turns each stored grid buff into a synthetic ADDBUFF effect result aimed at the grid's cell.
    /// Its ext_list is copied, and it goes through the same BuffFactory as live effects. No player
    /// id is set on these grid buffs.
    /// </summary>
    private void SyncGridBuff(msg_FieldGridBuff fieldGridBuff)
    {
        for (int iFieldGridBuff = 0; iFieldGridBuff < fieldGridBuff.buffs.Count; iFieldGridBuff++)
        {
            MSG.msg_EffectResultData effectResultData = new MSG.msg_EffectResultData();
            effectResultData.e_value = fieldGridBuff.buffs[iFieldGridBuff]._idx;
            effectResultData.e_type = (int)EFFECT_TYPE.EFFECT_TYPE_ADDBUFF;
            for (int iFieldGridBuffExt = 0; iFieldGridBuffExt < fieldGridBuff.buffs[iFieldGridBuff].ext_list.Count; iFieldGridBuffExt++)
            {
                effectResultData.ext_list.Add(fieldGridBuff.buffs[iFieldGridBuff].ext_list[iFieldGridBuffExt]);
            }
            effectResultData.target = new TargetData();
            effectResultData.target.pos = new PosData();
            effectResultData.target.pos.column = fieldGridBuff.pos.column;
            effectResultData.target.pos.row = fieldGridBuff.pos.row;
            effectResultData.target.t_type = (int)TARGET_TYPE.TARGET_GRID;
            BuffFactory.CreateBuff(effectResultData);
        }
    }

    /// <summary>
    /// Same conversion as SyncGridBuff, but each effect targets a hero by position and hero index
    /// and also carries the owner's player id.
    /// </summary>
    public void SyncBuff(msg_FieldHero fieldHero)
    {
        for (int iFieldHeroBuffIndex = 0; iFieldHeroBuffIndex < fieldHero.buffs.Count; iFieldHeroBuffIndex++)
        {
            msg_EffectResultData effectResultData = new msg_EffectResultData();
            effectResultData.e_value = fieldHero.buffs[iFieldHeroBuffIndex]._idx;
            effectResultData.e_type = (int)EFFECT_TYPE.EFFECT_TYPE_ADDBUFF;
            for (int iFieldHeroBuffExt = 0; iFieldHeroBuffExt < fieldHero.buffs[iFieldHeroBuffIndex].ext_list.Count; iFieldHeroBuffExt++)
            {
                effectResultData.ext_list.Add(fieldHero.buffs[iFieldHeroBuffIndex].ext_list[iFieldHeroBuffExt]);
            }
            effectResultData.target = new TargetData();
            effectResultData.target.pos = new PosData();
            effectResultData.target.pos.column = fieldHero.pos.column;
            effectResultData.target.pos.row = fieldHero.pos.row;
            effectResultData.target.t_type = (int)TARGET_TYPE.TARGET_HERO;
            effectResultData.target.t_idx = (uint)fieldHero.hero_idx;
            effectResultData.player_id = (int)fieldHero.player_id;
            BuffFactory.CreateBuff(effectResultData);
        }
    }

    /// <summary>
    /// Marks the scene as unloading and starts the loading view. The battle scene name goes in the
    /// fourth argument, where PreLoad_Scene passes the main scene name.
    /// </summary>
    public void HandleScene()
    {
        Unloading = true;
        if (Singleton<BattleManager>.Instance.RemoveBattleToLogin)
        {
            // When returning to login, an empty scene name is passed as the first argument and the
            // last argument is always true.
            LoadingUI.Instance.StartLoading(null, null, true, false, true, false);
            BattleMono.Instance.SceneMono.LoadSceneControl.LoadSceneSync("", UnityEngine.SceneManagement.LoadSceneMode.Additive, _loadSceneCallback, _curBattleScene, false, true);
        }
        else
        {
            LoadingUI.Instance.StartLoading(null, null, true, false, true, false);
            // When not going to login, the main scene is loaded. Restart makes the last argument
            // false, as in PreLoad_Scene.
            BattleMono.Instance.SceneMono.LoadSceneControl.LoadSceneSync(GameConfig.Instance.SceneValue.MainSceneName, UnityEngine.SceneManagement.LoadSceneMode.Additive, _loadSceneCallback, _curBattleScene, false, Singleton<ProxyBattle>.Instance.Restart ? false : true);
        }
    }
    #endregion

    #region NetMsg
    /// <summary>
    /// Finish callback of the staged loading. It flags that loading is done and locks play until
    /// both sides are ready. The client-ok request goes out through the battle-type behaviour.
    /// ReadyOk then follows from WaittingReadyLogic once NotifyPlayersReadyOk has also been called.
    /// </summary>
    virtual public void PreLoadOver()
    {
        //! 关闭加载界面需要开始倒计时
        _waittingPlayersReadyOk = true;
        // This lock stays on until _readyOk clears it.
        Singleton<BattleManager>.Instance.Lock_PlayersReady = true;
        _battleTypeBehaviour.MSG_NOTIFY_CLIENT_OK_REQ();
        WaitingUI.Instance.CloseWaitingUI(3);
        Preloaded = true;
    }

    /// <summary>
    /// Runs a short loading pass with one trigger at progress 1 and no step callback; it ends in
    /// _readyOk. The colour fade goes from transparent white to opaque white over
    /// BattleEnter_JianBianTime1.
    /// </summary>
    virtual public void ReadyOk()
    {
        List<LoadingTriggerPoint> loadingTriggerPoints = new List<LoadingTriggerPoint>();
        LoadingTriggerPoint item1 = new LoadingTriggerPoint();
        item1.ProgressToTrigger = 1;
        item1.ProgressToCallback = null;
        loadingTriggerPoints.Add(item1);

        LoadingUI.Instance.StartLoading(loadingTriggerPoints, _readyOk, false, false, true, true);
        LoadingUI.Instance.SetCurValue(1);
        LoadingUI.Instance.ChangeJianBianValue(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), 0, GameConfig.Instance.BattleEnter_JianBianTime1, 0);

    }

    /// <summary>
    /// Unlocks play and closes the VS and stage loading views, then marks setup finished. After
    /// that it places the field heroes and only then rebuilds grid buffs from NotifyBattleBeginMsg.
    /// </summary>
    virtual public void _readyOk()
    {
        Debug.LogError("两边都准备妥当 ，开始");
        Singleton<BattleManager>.Instance.Lock_PlayersReady = false;

        Singleton<UIManager>.Instance.CloseUI(UIType.VSUI, true, false);

        Singleton<UIManager>.Instance.CloseUI(UIType.StageLoadingUI, true, false);

        Singleton<UIManager>.Instance.CloseSecondUIs();

        InitBattleFinish = true;
        BattleTypeBehaviour.OnPreLoadOver();

        Messenger.Broadcast(MSG_UI.ON_PRELOAD_OVER.ToString());
        Load_FieldHeros();
        SyncGridBuffs(Singleton<ProxyRoom>.Instance.NotifyBattleBeginMsg.field_grids);
    }

    /// <summary>
    /// 开启战斗了(预加载完成)
    /// </summary>
    virtual public void OnBattleBegin()
    {
        // Starts the whole loading chain: PreLoad, the scene load, the callback that runs
        // PreLoadObj, the staged steps, and finally PreLoadOver.
        PreLoad();
    }

    virtual public void OnBattleEnd(MSG.NotifyBattleEndMsg msg)
    {
        // Both lists are cleared so results from an earlier end do not carry over.
        _winId.Clear();
        _loseId.Clear();
        //!统计赢的ID和失败的ID
        if (Singleton<ProxyBattle>.Instance.NotifyBattleEndMsg.win_id == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)//阵营为0或1表示两队是谁赢了
        {
            // The winner is read from ProxyBattle's stored NotifyBattleEndMsg, not from msg, which
            // is only forwarded. If win_id equals the local camp, players in that camp win. For
            // example, with a local camp of 0 and win_id 0, camp 0 wins; with win_id 1, the other
            // camps win.
            for (int iPlayerData = 0; iPlayerData < Singleton<ProxyRoom>.Instance.PlayerDatas.Count; iPlayerData++)
            {
                if (Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerData].camp_id == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
                {
                    _winId.Add(Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerData].player_id);
                }
                else
                {
                    _loseId.Add(Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerData].player_id);
                }
            }
        }
        else
        {
            for (int iPlayerData = 0; iPlayerData < Singleton<ProxyRoom>.Instance.PlayerDatas.Count; iPlayerData++)
            {
                if (Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerData].camp_id != Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
                {
                    _winId.Add(Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerData].player_id);
                }
                else
                {
                    _loseId.Add(Singleton<ProxyRoom>.Instance.PlayerDatas[iPlayerData].player_id);
                }
            }
        }
        // The end notice is broadcast before any end animation starts.
        Messenger.Broadcast(MSG_BATTLE_END.NOTIFY_BATTLE_END.ToString(), msg);
        //延迟1秒，等待战斗结果特效
        if (Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id == Singleton<ProxyBattle>.Instance.NotifyBattleEndMsg.win_id)
        {
            // A local win waits 1 second before the end animations; a loss starts them at once.
            TimerManager.Instance.Excute(1, _battleEnd0);
        }
        else
        {
            _battleEnd0();
        }

        // The behaviour is told right away, even while the animation chain is still waiting on its
        // timer.
        _battleTypeBehaviour.OnBattleEnd(msg);
    }

    private void _battleEnd0()
    {
        // Summoners whose player is in the lose list play "lose"; every other summoner plays
        // "win".
        List<CharacterBase> summoners = Singleton<BattleManager>.Instance.SceneCharacterControl.GetCharacterByCharacterType(CharacterType.Summoner);
        for (int iSummoner = 0; iSummoner < summoners.Count; iSummoner++)
        {
            if (_loseId.Contains(summoners[iSummoner].CharacterUtilData.PlayerId))
            {
                summoners[iSummoner].Animator.Play("lose");
            }
            else
            {
                summoners[iSummoner].Animator.Play("win");
            }
        }

        Messenger.Broadcast(MSG_UI.MSG_UI_BATTLE_END.ToString());

        Singleton<UIManager>.Instance.CloseUI(UIType.BattleUI, false, false);

        // Counts losing heroes that are still active and plays their death display. Inactive
        // heroes are skipped and not counted.
        int count = 0;
        for (int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
        {
            CharacterBase c = Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i];
            if (_loseId.Contains(c.CharacterUtilData.PlayerId) && c.CharacterUtilData.CharacterType == CharacterType.Hero)
            {
                if (c.gameObject.activeSelf)
                {
                    c.OnDieDisplay();
                    count++;
                }
            }
        }

        // Losing ancients show their body display here and play their lose sequence in
        // _battleEnd1.
        List<CharacterBase> ancients = Singleton<BattleManager>.Instance.SceneCharacterControl.GetCharacterByCharacterType(CharacterType.Ancient);
        for (int iAncient = 0; iAncient < ancients.Count; iAncient++)
        {
            if (_loseId.Contains(ancients[iAncient].CharacterUtilData.PlayerId))
            {
                ancients[iAncient].CharacterDefine.ShowBodyDisplay(true);
            }
        }

        // Waits 1.3 seconds only if at least one hero death was shown. For example, a local win
        // with deaths reaches OnBattleEnd3 after 1 + 1.3 + 2.2 = 4.5 seconds, and a loss with none
        // after 2.2.
        TimerManager.Instance.Excute(count == 0 ? 0 : 1.3f, _battleEnd1);
    }

    private void _battleEnd1()
    {
        // Runs OnLose on each losing ancient, then waits 2.2 seconds before the behaviour's final
        // end step.
        List<CharacterBase> ancients = Singleton<BattleManager>.Instance.SceneCharacterControl.GetCharacterByCharacterType(CharacterType.Ancient);
        for (int iAncient = 0; iAncient < ancients.Count; iAncient++)
        {
            if (_loseId.Contains(ancients[iAncient].CharacterUtilData.PlayerId))
            {
                ancients[iAncient].CharacterDefine.OnLose();
            }
        }
        TimerManager.Instance.Excute(2.2f, _battleEnd3);
    }

    private void _battleEnd3()
    {
        // Final step of the end chain; the battle-type behaviour decides what follows.
        _battleTypeBehaviour.OnBattleEnd3();
    }

    /// <summary>
    /// 新回合开始
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="reConnect">是否为重连</param>
    virtual public void OnRoundBegin(MSG.NotifyRoundBeginMsg msg, bool reConnect = false)
    {
        // Only the first round after entry broadcasts through this setter, since nothing sets it
        // false between rounds.
        RoundBegin = true;
        PlayerIdInRound = msg.player_id;
        // RoundCount goes up only on the local player's rounds. For example, rounds for opponent,
        // local, opponent, local give 2.
        if (msg.player_id == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            IsSelfRound = true;
            RoundCount++;
        }
        else
        {
            IsSelfRound = false;
        }

        // Every character and grid is told whose round starts; the reconnect flag is passed on to
        // characters only.
        foreach (CharacterBase character in Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters)
        {
            character.OnRoundStart(msg.player_id, reConnect);
        }

        for (int iGrid = 0; iGrid < Singleton<BattleManager>.Instance.SceneControl.MapControl.AllGrids.Count; iGrid++)
        {
            Singleton<BattleManager>.Instance.SceneControl.MapControl.AllGrids[iGrid].OnRoundStart(msg.player_id);
        }

        // Selection is refreshed for the local player's handler whoever owns the round.
        Singleton<BattleManager>.Instance.BattleMode.RefreshCurSelect(Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);

        Messenger.Broadcast(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), IsSelfRound);

        _battleTypeBehaviour.OnRoundBegin(IsSelfRound);

        // Round-start results go to the skill processor. When it finishes, the resulting effects
        // are queued in _bufferEffects instead of being run here.
        _battleSkillsProcess.ReceiverSkillResult(msg.results, null, null, _receiverSkillExcuteOverCallback, msg.effects, true);

        Messenger.Broadcast(MSG_BATTLE.ON_BATTLE_ROUND_START.ToString(), msg.player_id);
        Messenger.Broadcast(MSG_BATTLE.ON_BATTLE_YUE_QIAN.ToString(), new Vector2Int(-1, -1));
        Messenger.Broadcast<NotifyRoundBeginMsg>(MSG_UI.MSG_UI_RECORD_ROUND_BEGIN.ToString(), msg);

    }

    /// <summary>
    /// Scratch flag for CreateFx_Born: true when the model has its own born display, so the generic
    /// born effect is skipped.
    /// </summary>
    private bool _tempBool;
    /// <summary>
    /// Shared counter for the staggered hero timers in Load_FieldHeros.
    /// </summary>
    private int _tempInt;
    /// <summary>
    /// 玩家回合结束 true则执行回合结束逻辑那边需要等待逻辑执行完毕才能调用这个方法，否则返回false
    /// </summary>
    /// <returns></returns>
    public bool OnRoundEnd()
    {
        // Returns false while movement, skills, hits, locks or card draws and card uses are
        // running, or while no round-end message is stored yet. Nothing changes in that case, so
        // the call can simply be made again later.
        if (BattleUtil.HaveMovingAndSkillingAndHitting())
        {
            return false;
        }
        if (Singleton<BattleManager>.Instance.HaveOtherLock(false, false))
        {
            return false;
        }
        if (Singleton<ProxyRoom>.Instance.UI_DrawingCard_Self || Singleton<ProxyRoom>.Instance.UI_DrawingCard_Oppo || Singleton<ProxyRoom>.Instance.UI_UsingCard_Oppo || Singleton<ProxyRoom>.Instance.UI_ExistPreUseCard_Oppo)
        {
            return false;
        }

        if (Singleton<ProxyBattle>.Instance.NotifyRoundEndMsg == null)
        {
            return false;
        }
        // Cleared before processing so the next hurt in a later round can broadcast again.
        OppoSummonerHurtInMyRound = false;
        // The finish callback broadcasts ON_BATTLE_ROUND_END with the round player from the stored
        // NotifyRoundBeginMsg, read when the callback runs, and then queues the effects.
        _battleSkillsProcess.ReceiverSkillResult(Singleton<ProxyBattle>.Instance.NotifyRoundEndMsg.results, null, null, (List<msg_EffectResultData> effects) => {
            Messenger.Broadcast(MSG_BATTLE.ON_BATTLE_ROUND_END.ToString(), Singleton<ProxyBattle>.Instance.NotifyRoundBeginMsg.player_id);
            _receiverSkillExcuteOverCallback(effects);
        }, Singleton<ProxyBattle>.Instance.NotifyRoundEndMsg.effects, false);
        Messenger.Broadcast(MSG_BATTLE.ON_BATTLE_YUE_QIAN.ToString(), new Vector2Int(-1, -1));
        Messenger.Broadcast(MSG_UI.MSG_UI_ON_HUIHE_END.ToString());
        // Round end is sent to the recommended-operation helper right away, before the round-end
        // results finish.
        Singleton<BattleManager>.Instance.BattleMode.RecommendedOperateHelper.OnRoundEnd();

        return true;
    }
    #region 回调函数处理
    /// <summary>
    /// Polled from Update each frame. While a lock is active or any character is casting a skill,
    /// the queue waits. Otherwise the whole queue is drained oldest first in one frame; for
    /// example, three queued lists all run in the same Update.
    /// </summary>
    private void receiverSkillExcuteOverCallbackLogic()
    {
        if (_bufferEffects.Count > 0)
        {
            if (Singleton<BattleManager>.Instance.HaveOtherLock(false,false))
            {
                return;
            }
            if (Singleton<BattleManager>.Instance.HaveCharacterSkilling())
            {
                return;
            }
            while (_bufferEffects.Count > 0)
            {

                // Each list is run before it is removed from the head of the queue.
                _receiverSkillExcuteOverCallbackReally(_bufferEffects[0]);
                _bufferEffects.RemoveAt(0);
            }
        }
    }
    /// <summary>
    /// Sends each effect to a helper as a one-element list. Hero targets go to the helper of the
    /// default character on the target cell, or else to the cell's ancient. If neither exists, or a
    /// helper along the chain is missing, the effect is skipped. Non-hero targets use this object's
    /// shared EffectResultHelper.
    /// </summary>
    private void _receiverSkillExcuteOverCallbackReally(List<msg_EffectResultData> effects)
    {
        BattleUtil.Log_EffectResults(effects);

        for (int iEffects = 0; iEffects < effects.Count; iEffects++)
        {
            if (effects[iEffects].target.t_type == (int)TARGET_TYPE.TARGET_HERO)
            {
                // Server column and row become x and y, as in _loadHero.
                Vector2Int index = BattleUtil.GetLocalGridIndex(new Vector2Int((int)effects[iEffects].target.pos.column, (int)effects[iEffects].target.pos.row));
                SceneGrid sceneGrid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(index);
                if (sceneGrid != null && sceneGrid.GetDefaultCharacter(false) != null)
                {
                    if (sceneGrid.GetDefaultCharacter(false).CharacterSkillBase != null && sceneGrid.GetDefaultCharacter(false).CharacterSkillBase.OtherEffDisplayBase != null && sceneGrid.GetDefaultCharacter(false).CharacterSkillBase.OtherEffDisplayBase.EffectResultHelper != null)
                    {
                        sceneGrid.GetDefaultCharacter(false).CharacterSkillBase.OtherEffDisplayBase.EffectResultHelper.Excute(new List<MSG.msg_EffectResultData> { effects[iEffects] }, null);
                    }
                }
                else if (sceneGrid != null && sceneGrid.GetAncient() != null)
                {
                    if (sceneGrid.GetAncient().CharacterSkillBase != null && sceneGrid.GetAncient().CharacterSkillBase.OtherEffDisplayBase != null && sceneGrid.GetAncient().CharacterSkillBase.OtherEffDisplayBase.EffectResultHelper != null)
                    {
                        sceneGrid.GetAncient().CharacterSkillBase.OtherEffDisplayBase.EffectResultHelper.Excute(new List<MSG.msg_EffectResultData> { effects[iEffects] }, null);
                    }
                }
            }
            else
            {
                EffectResultHelper.Excute(new List<MSG.msg_EffectResultData> { effects[iEffects] }, null);
            }

        }
    }
    /// <summary>
    /// Only enqueues. Effects handed to this callback run later from Update, through
    /// receiverSkillExcuteOverCallbackLogic.
    /// </summary>
    private void _receiverSkillExcuteOverCallback(List<msg_EffectResultData> effects)
    {
        _bufferEffects.Add(effects);
    }
    #endregion
    /// <summary>
    /// Builds hero data from the summon message, spawns the hero with born effects, and sends the
    /// summon results through the skill processor. An unknown player id only logs an error. The
    /// record broadcasts, the user-operate notice and the summon broadcast happen in both cases,
    /// and the method returns true either way.
    /// </summary>
    public bool OnSummonHero(MSG.ActionCallResMsg msg)
    {
        MSG.ActionCallResMsg cmLocal = msg;
        PlayerBattleData playerBatleData = Singleton<ProxyRoom>.Instance.GetPlayerData(cmLocal.player_id);
        if (playerBatleData != null)
        {
            Vector2Int spawnIndex = BattleUtil.GetLocalGridIndex(new Vector2Int((int)cmLocal.callpos.column, (int)cmLocal.callpos.row));
            CharacterUtilData characterUtilData = new CharacterUtilData();
            characterUtilData.CharacterType = CharacterType.Hero;
            characterUtilData.SpawnIndex = spawnIndex;
            characterUtilData.CardId = (int)cmLocal.card_id;
            characterUtilData.CardIndex = (int)cmLocal.card_idx;
            characterUtilData.HeroIndex = cmLocal.hero_idx;
            characterUtilData.LevelId = cmLocal.card_lv;
            characterUtilData.PlayerId = cmLocal.player_id;
            characterUtilData.GroupId = Singleton<ProxyRoom>.Instance.GetPlayerData(cmLocal.player_id).camp_id;

            CardConfig.card cardData = CardConfig.FindcardById((int)cmLocal.card_id, false);
            HeroConfig.hero heroData = HeroConfig.FindheroById((int)cmLocal.card_id);
            characterUtilData.ModelId = heroData.model_id;
            // Random born animation needs three things: the behaviour allows special effects, the
            // model has a non-empty texie_born, and complex_born_anim is non-zero.
            bool playRandomAnim = false;
            ResModelConfig.resmodel modelData = ResModelConfig.FindresmodelById(characterUtilData.ModelId, false);
            if (modelData != null && BattleTypeBehaviour.CanCharacterTeXie())
            {
                if (!string.IsNullOrEmpty(modelData.texie_born))
                {
                    if (modelData.complex_born_anim != 0)
                    {
                        playRandomAnim = true;
                    }
                }
            }
            CharacterBase character = Singleton<BattleManager>.Instance.SceneCharacterControl.CreateCharacter(characterUtilData, false, true, false, true, BattleTypeBehaviour.CanCharacterTeXie(), playRandomAnim) as CharacterBase;
            // Remembers the new hero; OnHeroAttack re-selects it for the local player after a hero
            // skill.
            Singleton<BattleManager>.Instance.SceneOperateControl.ReSelectCharWhenMovedOrSpawn = character;
            // Generic born effect per camp, unless the model defines its own born display.
            CreateFx_Born(ResModelConfig.FindresmodelById(characterUtilData.ModelId, false), spawnIndex, characterUtilData.GroupId);

            //! 处理技能结果
            _battleSkillsProcess.ReceiverSkillResult(cmLocal.results, null, null, _receiverSkillExcuteOverCallback, cmLocal.effects, true);
            Messenger.Broadcast(MSG_BATTLE.ON_BATTLE_ANY_USE.ToString(), new Vector2Int(-1, -1));
        }
        else
        {
            RENMERIODebuger.LogError("召唤英雄出错了呢");
        }

        Messenger.Broadcast<ActionCallResMsg>(MSG_UI.MSG_UI_RECORD_SUMMON_HERO.ToString(), msg);
        OnBattleUserOperate(msg.player_id);
        Messenger.Broadcast(MSG_UI.MSG_UI_SUMMON_HERO.ToString(), msg.player_id);
        return true;
    }

    /// <summary>
    /// Before any busy check, MSG_BATTLE_ON_BEFORE_SUMMON is broadcast with the mover's cell. A
    /// call that then returns false because something is busy has still broadcast it.
    /// </summary>
    virtual public bool OnHeroMove(MSG.ActionMoveResMsg msg)
    {
        if (Singleton<BattleManager>.Instance.SceneCharacterControl != null)
        {
            CharacterBase movingCharacter = Singleton<BattleManager>.Instance.SceneCharacterControl.FindCharacterByHeroId(msg.hero_idx);
            if (movingCharacter != null)
            {
                Messenger.Broadcast(MSG_BATTLE.MSG_BATTLE_ON_BEFORE_SUMMON.ToString(), movingCharacter.CharacterMoveBase.CurIndex);
            }
        }
        if (Singleton<ProxyRoom>.Instance.UI_DrawingCard_Self || Singleton<ProxyRoom>.Instance.UI_DrawingCard_Oppo || Singleton<ProxyRoom>.Instance.UI_UsingCard_Oppo || Singleton<ProxyRoom>.Instance.UI_ExistPreUseCard_Oppo)
        {
            return false;
        }
        if (Singleton<BattleManager>.Instance.HaveOtherLock(false, false))
        {
            return false;
        }
        if (Singleton<BattleManager>.Instance.HaveCharacterSkilling())
        {
            return false;
        }
        if (Singleton<BattleManager>.Instance.HaveCharacterHitting())
        {
            return false;
        }
        CharacterBase character = Singleton<BattleManager>.Instance.SceneCharacterControl.FindCharacterByHeroId(msg.hero_idx);

        if (character == null)
        {
            RENMERIODebuger.LogError("没有找到移动者 : " + Time.time);
            return false;
        }

        // The mover's starting cell is saved, so a swapped hero can be sent there.
        Vector2Int index = character.CharacterMoveBase.CurIndex;
        if (character != null && character.CharacterSkillBase != null)
        {
            if (character.CharacterSkillBase.Skilling)
            {
                return false;
            }
        }

        Messenger.Broadcast(MSG_BATTLE.MSG_BATTLE_ON_BEFORE_MOVE.ToString(), character.CharacterMoveBase.CurIndex);

        // Clears the moving player's selection if it points at the mover's current cell.
        CharacterBase curSelectCharacter = Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[msg.player_id].CurSelect as CharacterBase;
        if (curSelectCharacter != null)
        {
            if (curSelectCharacter.CharacterMoveBase.CurIndex == character.CharacterMoveBase.CurIndex)
            {
                Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[msg.player_id].CurSelect = null;
            }
        }

        Singleton<BattleManager>.Instance.BattleMode.RecommendedOperateHelper.OnMoveBegin();//移动前先把推荐操作提示清空
        // The completion callback applies the acted-this-round flags from the message and
        // refreshes attack highlights. It then sends the move results to the skill processor, so
        // those results start only after the mover arrives.
        if (character.CharacterMoveBase.TriggerMove(BattleUtil.GetLocalGridIndex(new Vector2Int((int)msg.to.column, (int)msg.to.row)), (CharacterBase obj) =>
        {
            Singleton<BattleManager>.Instance.BattleMode.RecommendedOperateHelper.OnMoveEnd();
            obj.CharacterUtilData.CharacterEffState.MovedInThisRound = msg.is_moved;
            obj.CharacterUtilData.CharacterEffState.NormalAttackedInThisRound = msg.is_attacked;
            //重置一下战斗状态
            _refreshCanBeAttack(obj, obj.CharacterUtilData.PlayerId);
            //! 处理技能结果
            _battleSkillsProcess.ReceiverSkillResult(msg.results, null, null, _receiverSkillExcuteOverCallback, msg.effects, false);
        }))
        {

        }

        // A non-zero to_hero_idx means a swap. That hero moves to the mover's saved starting cell
        // and refreshes its own highlights; if it cannot be found, only an error is logged.
        if (msg.to_hero_idx != 0)
        {
            CharacterBase targetCharacter = Singleton<BattleManager>.Instance.SceneCharacterControl.FindCharacterByHeroId(msg.to_hero_idx);
            if (targetCharacter == null)
            {
                RENMERIODebuger.LogError("没有找到交换者");
            }
            else
            {
                targetCharacter.CharacterMoveBase.TriggerMove(index, (CharacterBase obj) => { _refreshCanBeAttack(obj, obj.CharacterUtilData.PlayerId); });

            }
        }

        Messenger.Broadcast<ActionMoveResMsg>(MSG_UI.MSG_UI_RECORD_MOVE.ToString(), msg);
        OnBattleUserOperate(msg.player_id);
        return true;
    }

    /// <summary>
    /// Broadcasts which player acted and tells the recommended-operation helper. Summon, move,
    /// attack and card handlers all call this.
    /// </summary>
    public void OnBattleUserOperate(uint playerId)
    {
        //! 广播玩家使用信息
        Messenger.Broadcast(MSG_UI.MSG_UI_BATTLE_USER_OPERATE.ToString(), playerId);
        this.RecommendedOperateHelper.OnBattleUserOperate(playerId);
    }

    /// <summary>
    /// 刷新某个角色的属性可攻击性
    /// </summary>
    public void _refreshCanBeAttack(CharacterBase character, uint playerId)
    {
        // For every character that the given character can attack, the state is set. If it is not
        // the local player's round, or the character is not the local player's, the target shows
        // as attackable for display only. If both are true, the target becomes normally or
        // magically attackable. Its grid is then highlighted for playerId, and characters that
        // cannot be attacked are left unchanged.
        bool canAttack = false;
        foreach (CharacterBase characterItem in Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters)
        {
            CharacterBase otherCharacter = characterItem;
            canAttack = BattleUtil.JudgeCanAttack(character, otherCharacter);

            if (canAttack)
            {
                if (!Singleton<BattleManager>.Instance.BattleMode.IsSelfRound)
                {
                    otherCharacter.ChangeOperateStateType(CharacterOperateStateType.CanBeAttacked_ButShow);
                }
                else if (character.CharacterUtilData.PlayerId != Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
                {
                    otherCharacter.ChangeOperateStateType(CharacterOperateStateType.CanBeAttacked_ButShow);
                }
                else
                {
                    otherCharacter.ChangeOperateStateType(CharacterOperateStateType.CanBeNormalAttackedOrMagicAttacked);
                }
                //! 高亮
                SceneGrid gridIndexTemp = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(otherCharacter.CharacterMoveBase.CurIndex);
                gridIndexTemp.ChangeGridState(GridStateType.CanBeAttackChar, playerId);
            }
        }
    }

    virtual public bool OnHeroAttack(MSG.ActionAttackResMsg msg)
    {
        CharacterBase attackCharacter = Singleton<BattleManager>.Instance.SceneCharacterControl.FindCharacterByHeroId(msg.hero_idx);
        if (attackCharacter != null)
        {
            // A moving or repelled attacker blocks the attack. When the attacker cannot be found,
            // the check is skipped and the attack still goes ahead.
            if (attackCharacter.CharacterMoveBase.Moving || attackCharacter.CharacterMoveBase.Repeling)
            {
                return false;
            }
        }
        if (Singleton<BattleManager>.Instance.HaveCharacterSkilling())
        {
            return false;
        }
        if (Singleton<BattleManager>.Instance.HaveCharacterHitting())
        {
            return false;
        }
        if (Singleton<BattleManager>.Instance.HaveOtherLock(false, false))
        {
            return false;
        }

        if (attackCharacter != null)
        {
            Messenger.Broadcast(MSG_BATTLE.MSG_BATTLE_ON_BEFORE_SUMMON.ToString(), attackCharacter.CharacterMoveBase.CurIndex);
        }

        // The player's displayed cost is updated from the message before the results are
        // processed.
        Singleton<ProxyBattle>.Instance.BattleUIDatas[msg.player_id].CurCost = msg.curr_cost;
        OnHeroAttackOk(msg.player_id);

        TargetData fromData = new TargetData();
        fromData.t_type = (int)TARGET_TYPE.TARGET_HERO;
        fromData.pos = msg.from;
        // The attacker's position is passed as the source. With no finish callback, attack results
        // never go through _bufferEffects.
        _battleSkillsProcess.ReceiverSkillResult(msg.results, msg.target, fromData, null, null, false);

        //播放技能特效
        if (attackCharacter != null)
        {
            attackCharacter.CharacterUtilData.CharacterEffState.NormalAttackedInThisRound = msg.is_attacked;
            attackCharacter.CharacterUtilData.CharacterEffState.MovedInThisRound = msg.is_moved;
        }
        for (int iPlaySkillEffect = 0; iPlaySkillEffect < msg.results.Count; iPlaySkillEffect++)
        {
            SkillConfig.skill skillData = SkillConfig.FindskillById((int)msg.results[iPlaySkillEffect].skill_id, false);
            if (skillData != null)
            {
                // Only skills with the UseHeroSkill trigger make the attacker show its skill use and
                // restart its cooldown from use_cd.
                if (skillData.trigger == (int)Define.SkillTriggerConditionType.UseHeroSkill)
                {
                    // Broadcast with the local cell of the result target and the skill id.
                    Messenger.Broadcast(MSG_BATTLE.ON_USE_SKILL.ToString(), BattleUtil.GetLocalGridIndex(new Vector2Int((int)msg.results[iPlaySkillEffect].target.pos.column, (int)msg.results[iPlaySkillEffect].target.pos.row)), (int)msg.results[iPlaySkillEffect].skill_id);
                    //如果发动者存活，那么发动者会发动这个技能
                    if (attackCharacter != null)
                    {
                        attackCharacter.CharacterUtilData.TakeSkillCd = skillData.use_cd;
                        attackCharacter.CharacterSkillBase.OnUseTakeSkill((int)msg.results[iPlaySkillEffect].skill_id);

                    }
                    // For the local player's attack, the remembered character is selected again:
                    // CurSelect is cleared, then SelectCharacterMonitor is called with it.
                    if (msg.player_id == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
                    {
                        IPoolObject tt = Singleton<BattleManager>.Instance.SceneOperateControl.ReSelectCharWhenMovedOrSpawn;
                        if (tt != null && Singleton<BattleManager>.Instance.BattleMode != null && Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase != null)
                        {
                            Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.CurSelect = null;
                            Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.SelectCharacterMonitor(tt);
                        }
                    }
                }
            }
        }
        Messenger.Broadcast<ActionAttackResMsg>(MSG_UI.MSG_UI_RECORD_ATTACK.ToString(), msg);
        OnBattleUserOperate(msg.player_id);
        return true;
    }

    /// <summary>
    /// Empty hook that OnHeroAttack calls after updating cost and before processing results;
    /// subclasses can override it.
    /// </summary>
    virtual protected void OnHeroAttackOk(uint playerId)
    {

    }

    virtual public bool OnUseStrategyCard(MSG.ActionUseResMsg msg)
    {
        //移除卡片
        Singleton<ProxyRoom>.Instance.HandCardToMuChang(msg.player_id, (uint)msg.cardid, (uint)msg.level, (uint)msg.idx);
        // Moves the card out of the hand first, then looks it up in the card areas by its index.
        BattleCard card = Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[msg.player_id].FindByIndex((uint)msg.idx);

        Singleton<ProxyBattle>.Instance.BattleUIDatas[msg.player_id].CurCost = msg.curr_cost;

        Messenger.Broadcast(MSG_UI.MSG_UI_REMOVE_BATTLE_CARDS.ToString(), msg.player_id, card);

        float time = 0;
        // msg.target goes in the slot that OnHeroAttack uses for the source position, and the
        // target slot is null. Effects are queued through the finish callback.
        _battleSkillsProcess.ReceiverSkillResult(msg.results, null, msg.target, _receiverSkillExcuteOverCallback, msg.effects, false);
        Messenger.Broadcast(MSG_BATTLE.ON_USE_STRATEGY_CARD.ToString());
        Messenger.Broadcast<Vector2Int>(MSG_BATTLE.ON_BATTLE_ANY_USE.ToString(), new Vector2Int(-1, -1));
        Messenger.Broadcast<Vector2Int>(MSG_BATTLE.ON_BATTLE_YUE_QIAN.ToString(), new Vector2Int(-1, -1));
        Messenger.Broadcast<uint, int, int>(MSG_UI.MSG_UI_ON_USE_CARD.ToString(), msg.player_id, (int)msg.cardid, (int)msg.level);

        Messenger.Broadcast<ActionUseResMsg>(MSG_UI.MSG_UI_RECORD_USE_CARD.ToString(), msg);
        OnBattleUserOperate(msg.player_id);
        return true;
    }

    /// <summary>
    /// Both click handlers return false and do nothing in this class.
    /// </summary>
    public bool OnClickCharacter(CharacterBase character, uint playerId = 0, bool reallyClick = true)
    {
        return false;
    }
    public bool OnClickSceneGrid(SceneGrid sceneGrid, uint playerId)
    {
        return false;
    }
    #endregion

    /// <summary>
    /// Per-frame order: advance the skill processor, drain queued effects, update the input
    /// handlers, check readiness, update recommendations. _battleInputBases must exist, so this
    /// runs only after OnEnterBattle.
    /// </summary>
    virtual public void Update()
    {
        // 战斗技能处理器执行
        if (_battleSkillsProcess != null)
        {
            _battleSkillsProcess.Update();
        }
        // Runs after the processor's Update, so effects queued during it can run in the same frame
        // when nothing is locked.
        receiverSkillExcuteOverCallbackLogic();
        foreach (KeyValuePair<uint, BattleInputBase> kv in _battleInputBases)
        {
            kv.Value.Update();
        }

        WaittingReadyLogic();

        if (_recommendedOperateHelper != null)
        {
            _recommendedOperateHelper.Update();
        }
    }
    virtual public void LateUpdate()
    {
        // Passes LateUpdate to every player's input handler.
        foreach (KeyValuePair<uint, BattleInputBase> kv in _battleInputBases)
        {
            kv.Value.LateUpdate();
        }
    }

    virtual public void FixedUpdate()
    {
        // Passes FixedUpdate to every player's input handler.
        foreach (KeyValuePair<uint, BattleInputBase> kv in _battleInputBases)
        {
            kv.Value.FixedUpdate();
        }
    }

    /// <summary>
    /// 出身行为
    /// </summary>
    /// <param name="modelData"></param>
    /// <param name="reallyIndex"></param>
    /// <param name="campId">避免从动画角色身上获取导致报错</param>
    public void CreateFx_Born(ResModelConfig.resmodel modelData, Vector2Int reallyIndex, uint campId)
    {
        // Does nothing when the cell does not exist. The generic self or opponent born effect is
        // created only when the model lacks a born display id with a config row; which one is
        // chosen by comparing the camp with the local player's camp.
        SceneGrid grid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(reallyIndex);
        if (grid != null)
        {
            FxUtilData fxUtilData = new FxUtilData();
            fxUtilData.FxType = FxType.Normal;
            fxUtilData.Pos = grid.CharPos;
            fxUtilData.space = Space.Self;
            FxBase fx = null;
            _tempBool = false;
            if (modelData != null)
            {
                if (modelData.born_display_id != 0)
                {
                    EffectDisplayConfig.effectdisplay fxDisplayData = EffectDisplayConfig.FindeffectdisplayById(modelData.born_display_id, false);
                    if (fxDisplayData != null)
                    {
                        _tempBool = true;
                    }
                }
            }
            if (!_tempBool)
            {
                if (campId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
                {
                    fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxBornSelf.ToString(), fxUtilData) as FxBase;
                }
                else
                {
                    fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxBornOppo.ToString(), fxUtilData) as FxBase;
                }
            }
        }
    }
    /// <summary>
    /// Tells the input handler of the given player id to refresh its current selection.
    /// </summary>
    virtual public void RefreshCurSelect(uint roundPlayerId)
    {
        BattleInputBases[roundPlayerId].OnChangeCurSelect(true);
    }

    /// <summary>
    /// Empty hook with no behaviour in this class.
    /// </summary>
    virtual public void OnFocusCard()
    {

    }
}
