/*
 * Client-side campaign progress, kept in a singleton. When the server's initial battle list
 * arrives, it builds one Stage per battle table row and applies the server progress (current
 * level, reward mask, stars) to those objects. Later updates apply progress the same way and queue
 * any stage that has just become open. For each battle type it also keeps the last stage level id
 * recorded, set from server data and whenever a challenge is sent, so GetCurStageLv can find the
 * furthest level. A challenge request stores a callback that the next challenge reply runs once.
 * Update sends the first-stage challenge when _needLoadFirstStage is true and the scene loader is
 * idle.
 */
using MSG;
using System.Collections.Generic;
using System;

public class ProxyStage : Singleton<ProxyStage>, IProxy
{
    /// <summary>
    /// Lets _InitConfig build the stages from the table only once, until ClearAllDatas resets it.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// Stage objects keyed by battle id. The dictionary stays empty until the first
    /// MSG_INIT_BATTLE_LIST, so every lookup returns null before then.
    /// </summary>
    private Dictionary<int, Stage> _stages = new Dictionary<int, Stage>();

    /// <summary>
    /// Battle ids that went from not open to Open during an update, oldest first. PopStageUnlock
    /// and GetFirstUnlockStage read only the head, and RemoveUnlockStage takes ids out.
    /// </summary>
    private List<int> _recordStages = new List<int>();

    /// <summary>
    /// Last stage level id recorded per battle type. Type 0 collects levels whose stage config has
    /// a boss_id above 0.
    /// </summary>
    Dictionary<int, int> _curStageDic = new Dictionary<int, int>();

    /// <summary>
    /// Callback for the pending challenge. A new request overwrites an earlier one that has not
    /// been answered yet.
    /// </summary>
    private Action _challengeBattleCallback;

    /// <summary>
    /// StageLvId and CardGroup hold the values sent by the most recent MSG_CHALLENGE_BATTLE_REQ.
    /// </summary>
    public uint StageLvId;
    public uint CardGroup;
    private bool _needLoadFirstStage;

    public ProxyStage()
    {
    }

    public override void Init()
    {
        base.Init();
        AddListener();
        _needLoadFirstStage = false;
    }

    //解除管理引用
    public override void Remove()
    {
        base.Remove();
        ReleaseListener();
    }

    /// <summary>
    /// 监听
    /// </summary>
    public void AddListener()
    {
        MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_INIT_BATTLE_LIST, MSG_INIT_BATTLE_LIST);
        MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_UPDATE_BATTLE_DATA, MSG_UPDATE_BATTLE_DATA);
        MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_GET_BATTLE_REWARD_RES, MSG_GET_CHAPTER_REWARD_RES);
        MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_CHALLENGE_BATTLE_RES, MSG_CHALLENGE_BATTLE_RES);
    }

    /// <summary>
    /// 移除监听
    /// </summary>
    public void ReleaseListener()
    {
        MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_INIT_BATTLE_LIST, MSG_INIT_BATTLE_LIST);
        MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_UPDATE_BATTLE_DATA, MSG_UPDATE_BATTLE_DATA);
        MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_GET_BATTLE_REWARD_RES, MSG_GET_CHAPTER_REWARD_RES);
        MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_CHALLENGE_BATTLE_RES, MSG_CHALLENGE_BATTLE_RES);
    }

    /// <summary>
    /// 进入战斗记录
    /// </summary>
    public void OnEnterBattle()
    {
    }

    /// <summary>
    /// 离开战斗记录, 有可能是通关
    /// </summary>
    public void OnRemoveBattle()
    {
    }

    /// <summary>
    /// 获取存储战役数据
    /// </summary>
    /// <param name="stageId"></param>
    /// <returns></returns>
    public Stage GetStageById(int stageId)
    {
        return _stages.ContainsKey(stageId) ? _stages[stageId] : null;
    }

    //设置战役数据
    void SetStageData(SyncBattleMsg syncBattleMsg)
    {
        // Applies one server battle record to its Stage and ignores battle ids that are not in the
        // table. RewardMask becomes true for any non-zero mask, while RewardMaskStage keeps the
        // raw value.
        int stageId = (int)syncBattleMsg.battle_id;
        if (_stages.ContainsKey(stageId))
        {
            _stages[stageId].CurLv = syncBattleMsg.curr_stage;
            _stages[stageId].RewardMask = syncBattleMsg.reward_mask > 0;
            _stages[stageId].RewardMaskStage = syncBattleMsg.reward_mask;
            _stages[stageId].SetStageLevelStar(syncBattleMsg.star_list);

            // Only stages with progress (CurLv above 0) update the current level for their config
            // type. Stages that have not been played do not overwrite it.
            if (_stages[stageId].CurLv > 0)
            {
                RecordStageLv(_stages[stageId].Config.type, syncBattleMsg.curr_stage);
            }
        }
    }

    /// <summary>
    /// 获取战役开放奖励
    /// </summary>
    /// <param name="stage"></param>
    /// <returns></returns>
    public List<int> getCurrentReward(Stage stage)
    {
        // Returns a new empty list; nothing is added to it.
        List<int> rewards = new List<int>();

        return rewards;
    }

    /// <summary>
    /// Records a level id under a type found from the tables. Levels whose stage config has boss_id
    /// above 0 go under type 0, and the others go under their battle's type. When neither the stage
    /// config nor its battle config is found, an error is logged and nothing is recorded.
    /// </summary>
    void RecordStageLv(int stageLv)
    {
        BattleStageConfig.battlestage stageLvConfig = BattleStageConfig.FindbattlestageById(stageLv);
        if (stageLvConfig != null && stageLvConfig.boss_id > 0)
        {
            //罗宾模拟战是不在战役配置表中的
            RecordStageLv(0, stageLv);
        }
        else
        {
            BattleConfig.battle battleConfig = stageLvConfig != null ? BattleConfig.FindbattleById(stageLvConfig.battle_id) : null;

            if (battleConfig != null)
            {
                RecordStageLv(battleConfig.type, stageLv);
            }
            else
            {
                //这里可能是非表格数据导致的,前期记录数据
                RENMERIODebuger.LogError(" 查找不到对应战役配置, id: " + stageLv);
            }
        }
    }

    /// <summary>
    /// Adds or overwrites the entry for this type, so only the last level recorded for each type is
    /// kept.
    /// </summary>
    void RecordStageLv(int type, int stageLv)
    {
        if (_curStageDic.ContainsKey(type))
        {
            _curStageDic[type] = stageLv;
        }
        else
        {
            _curStageDic.Add(type, stageLv);
        }
    }

    /// <summary>
    /// Picks the type whose recorded level id is largest and resolves that level. For example,
    /// {1:1005, 2:2003} picks type 2, because 2003 &gt; 1005. On a tie, the first type met in
    /// enumeration wins. With an empty dictionary, or only ids of 0 or below, type stays -1 and the
    /// lookup returns null.
    /// </summary>
    public StageLevel GetCurStageLv()
    {
        int type = -1;
        int stagelv = 0;
        foreach (var keyValue in _curStageDic)
        {
            if (keyValue.Value > stagelv)
            {
                type = keyValue.Key;
                stagelv = keyValue.Value;
            }
        }
        return GetCurStageLv(type);
    }

    /// <summary>
    /// Resolves the recorded level id to a StageLevel: stage config, then its battle_id, then the
    /// Stage, then the level. It returns null and logs a message when the type was never recorded
    /// or any link in that chain is missing.
    /// </summary>
    public StageLevel GetCurStageLv(int type)
    {
        StageLevel stageLv = null;
        if (_curStageDic.ContainsKey(type))
        {
            int stageLv_id = _curStageDic[type];
            BattleStageConfig.battlestage battlestageConfig = BattleStageConfig.FindbattlestageById(stageLv_id);

            if (battlestageConfig != null)
            {
                Stage stage = GetStage(battlestageConfig.battle_id);
                if (stage != null)
                {
                    stageLv = stage.GetStageLevel(stageLv_id);
                }
            }
        }

        if (stageLv == null)
        {
            RENMERIODebuger.LogALNOZO("查找不到当前战役, type:" + type);
        }

        return stageLv;
    }

    /// <summary>
    /// 战役是否过期
    /// </summary>
    public bool IsPass(int stageLvId)
    {
        // Walks the same config-to-Stage chain and returns false, instead of throwing, whenever a
        // link is missing.
        BattleStageConfig.battlestage battlestageConfig = BattleStageConfig.FindbattlestageById(stageLvId);
        Stage stage = battlestageConfig != null ? GetStage(battlestageConfig.battle_id) : null;
        StageLevel stageLv = stage != null ? stage.GetStageLevel(stageLvId) : null;
        return stageLv != null && stageLv.IsPass();
    }

    /// <summary>
    /// True only when the id matches the last entry in its Stage's level list. Unknown ids and
    /// Stages with no levels give false.
    /// </summary>
    public bool IsLastStageLevel(int stageLvId)
    {
        bool result = false;

        BattleStageConfig.battlestage battlestageConfig = BattleStageConfig.FindbattlestageById(stageLvId);
        Stage stage = battlestageConfig != null ? GetStage(battlestageConfig.battle_id) : null;

        if (stage != null)
        {
            List<StageLevel> stageLvs = stage.GetStageLevels();
            if (stageLvs != null && stageLvs.Count > 0)
            {
                result = stageLvs[stageLvs.Count - 1].Config.id == stageLvId;
            }
        }

        return result;
    }

    /// <summary>
    /// 是否需要弹出解闭锁界面
    /// </summary>
    /// <returns></returns>
    public bool PopStageUnlock()
    {
        // Only the head of the unlock queue is checked; -1 stands for an empty queue and matches
        // no stage. The result is true when that stage's config has a non-empty lock_pic.
        int stageId = _recordStages.Count > 0 ? _recordStages[0] : -1;

        bool hasStage = _stages.ContainsKey(stageId);
        bool isLocked = false;
        if (hasStage)
        {
            isLocked = !string.IsNullOrEmpty(_stages[stageId].Config.lock_pic);
        }

        return isLocked;
    }

    /// <summary>
    /// Returns the Stage at the head of the unlock queue, or null when the queue is empty.
    /// </summary>
    public Stage GetFirstUnlockStage()
    {
        int stageId = _recordStages.Count > 0 ? _recordStages[0] : -1;
        return GetStageById(stageId);
    }

    public void RemoveUnlockStage(int stageId)
    {
        if (_recordStages.Contains(stageId))
        {
            _recordStages.Remove(stageId);
        }
    }

    private void RecordNewUnlockStage(int stageId)
    {
        // The Contains check keeps each id in the queue at most once.
        if (!_recordStages.Contains(stageId))
            _recordStages.Add(stageId);
    }
    //第一次打开才会配置战役数据
    void _InitConfig()
    {
        // Builds one Stage per battle config only on the first call after startup or after
        // ClearAllDatas. Later battle lists reuse the same Stage objects.
        if (!isInit)
        {
            // Clearing first keeps Add from throwing on a duplicate key if the dictionary was
            // filled before.
            _stages.Clear();
            foreach (BattleConfig.battle config in BattleConfig.GetDict().Values)
            {
                _stages.Add(config.id, new Stage(config));
            }
            isInit = true;
        }
    }

    /// <summary>
    /// 获取资料片ID
    /// </summary>
    /// <returns></returns>
    public int[] GetExpansionIds()
    {
        // Copies the expansion config keys into an array sized to the table, in dictionary
        // enumeration order.
        int count = BattleExpansionConfig.GetDict().Count;
        int[] ids = new int[count];
        int pos = 0;
        foreach (var config in BattleExpansionConfig.GetDict())
        {
            if (pos < ids.Length)
            {
                ids[pos] = config.Key;
                pos++;
            }
            else
            {
                break;
            }
        }
        return ids;
    }

    /// <summary>
    /// 获取开放战役
    /// </summary>
    public List<Stage> GetStages(int expansionId, Define.StageType stageType)
    {
        // Wraps the single stage type in a list and uses the multi-type overload.
        return GetStages(expansionId, new List<int>() {(int) stageType});
    }

    /// <summary>
    /// 获取战役类型对应的战役
    /// </summary>
    public List<Stage> GetStages(int expansionId, List<int> stageTypes)
    {
        // Scans every stage and keeps those whose config matches expansionId and whose type is in
        // stageTypes. The order follows the dictionary, and the result is empty before the stages
        // are built.
        List<Stage> stageList = new List<Stage>();
        foreach (var keyValue in _stages)
        {
            Stage stage = keyValue.Value;
            if (stage.Config.expansion_id == expansionId && stageTypes.Contains(stage.Config.type))
            {
                stageList.Add(stage);
            }
        }
        return stageList;
    }

    public Stage GetStage(int stageId)
    {
        return _stages.ContainsKey(stageId) ? _stages[stageId] : null;
    }

    /// <summary>
    /// 检测资料片是否开启
    /// </summary>
    /// <param name="expansionId"></param>
    /// <returns></returns>
    public bool IsOpenExpansion(int expansionId)
    {
        BattleExpansionConfig.battleexpansion config = BattleExpansionConfig.FindbattleexpansionById(expansionId);
        // A missing config counts as closed; the expansion is open only when open equals 1.
        return config != null && config.open == 1;
    }

    public bool IsUnlockExpansion(int expansionId)
    {
        BattleExpansionConfig.battleexpansion config = BattleExpansionConfig.FindbattleexpansionById(expansionId);
        // Compares the player level in ProxyUser's SyncCharMsg with unlock_lv. A missing config
        // counts as locked.
        return config != null && Singleton<ProxyUser>.Instance.SyncCharMsg.level >= config.unlock_lv;
    }

    /// <summary>
    /// 获取解锁等级
    /// </summary>
    /// <param name="expansionId"></param>
    /// <returns></returns>
    public int GetExpansionUnlockLv(int expansionId)
    {
        BattleExpansionConfig.battleexpansion config = BattleExpansionConfig.FindbattleexpansionById(expansionId);
        // Returns 0 for an unknown expansion.
        return config != null ? config.unlock_lv : 0;
    }

    /// <summary>
    /// 挑战战役
    /// </summary>
    public void MSG_CHALLENGE_BATTLE_REQ(uint stageLvId, uint cardGroup = 0, Action callback = null)
    {
        // BanReconnectRoomFlag becomes true only when a guide entry has a non-zero LevelId equal
        // to this level. Its value is copied into no_reconnet and then reset to false before
        // sending, so it does not stay set afterwards.
        Singleton<ProxyRoom>.Instance.BanReconnectRoomFlag = false;
        // 引导关屏蔽房间断线重连
        var dict = GuideLstConfig.GetDict();
        foreach (var item in dict)
        {
            if (item.Value.LevelId != 0 && item.Value.LevelId == stageLvId)
            {
                Singleton<ProxyRoom>.Instance.BanReconnectRoomFlag = true;
                break;
            }
        }

        StageLvId = stageLvId;
        CardGroup = cardGroup;
        ReqChallengeBattleMsg argMsg = new ReqChallengeBattleMsg();
        argMsg.stage_id = stageLvId;
        argMsg.card_group = cardGroup;
        argMsg.no_reconnet = Singleton<ProxyRoom>.Instance.BanReconnectRoomFlag;
        Singleton<ProxyRoom>.Instance.BanReconnectRoomFlag = false;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_CHALLENGE_BATTLE_REQ, argMsg, GameSocketType.GameServer);

        // The level is recorded as current as soon as the request is sent, without waiting for a
        // reply.
        RecordStageLv((int)stageLvId);

        // Stored after sending. The reply handler runs it once and then clears it.
        _challengeBattleCallback = callback;
    }

    /// <summary>
    /// 挑战战役返回
    /// </summary>
    /// <param name="_msgData"></param>
    public void MSG_CHALLENGE_BATTLE_RES(byte[] _msgData)
    {
        // The reply body is not read: any challenge reply runs and clears the pending callback.
        if( _challengeBattleCallback != null )
        {
            _challengeBattleCallback();
            _challengeBattleCallback = null;
        }
    }

    /// <summary>
    /// 领取战役奖励
    /// </summary>
    /// <param name="stageId"></param>
    public void MSG_GET_BATTLE_REWARD_REQ(int stageId, int Index = 0)
    {
        // The payload is two ints in this order: stage id, then Index (default 0).
        msg_IntValues msg = new msg_IntValues();
        msg._value.Add(stageId);
        msg._value.Add(Index);
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_GET_BATTLE_REWARD_REQ, msg, GameSocketType.GameServer);
    }

    /// <summary>
    /// 收到战役初始化数据
    /// </summary>
    /// <param name="_msgData"></param>
    void MSG_INIT_BATTLE_LIST(byte[] _msgData)
    {
        // Stages must exist before SetStageData runs, because it ignores ids that are not yet in
        // _stages.
        _InitConfig();

        InitBattleListMsg initBattleListMsg = GameSocketManager.ProtoBuf_Deserialize<InitBattleListMsg>(_msgData);
        // A null message only logs an error, and the stages keep no server progress.
        if (initBattleListMsg == null)
        {
            RENMERIODebuger.LogError("InitBattleListMsg is null");
        }
        else
        {
            foreach (SyncBattleMsg syncBattleMsg in initBattleListMsg.battles)
            {
                SetStageData(syncBattleMsg);

				RENMERIODebuger.LogWarning(string.Format ("battleId:{0},curLevel:{1}", syncBattleMsg.battle_id, syncBattleMsg.curr_stage));
            }
        }
    }

    /// <summary>
    /// 收到通关数据
    /// </summary>
    /// <param name="_msgData"></param>
    void MSG_UPDATE_BATTLE_DATA(byte[] _msgData)
    {
        // isPreRecorded is captured before the update is applied, so the check below catches a
        // change of state. A known stage that was not open before and is Open after gets queued as
        // newly unlocked.
        SyncBattleMsg syncBattleMsg = GameSocketManager.ProtoBuf_Deserialize<SyncBattleMsg>(_msgData);
        int stageId = (int)syncBattleMsg.battle_id;
        bool isPreRecorded = _stages.ContainsKey(stageId) && !_stages[stageId].IsOpen();
        SetStageData(syncBattleMsg);
        if (isPreRecorded && _stages[stageId].Status == StageStatus.Open)
        {
            RecordNewUnlockStage(stageId);
        }
        // Broadcast on every update, whether or not the battle id is known.
        Messenger.Broadcast(MSG_UI.MSG_UI_UPDATE_STAGE_DATA.ToString());
    }

    /// <summary>
    /// 领取战役奖励返回
    /// </summary>
    /// <param name="_msgData"></param>
    void MSG_GET_CHAPTER_REWARD_RES(byte[] _msgData)
    {
        UseItemResMsg package = GameSocketManager.ProtoBuf_Deserialize<UseItemResMsg>(_msgData);
        // The reward goes to AwardManager and MSG_STAGE_REWARD is broadcast without any error-code
        // check.
        Singleton<AwardManager>.Instance.Reward(package);
        Messenger.Broadcast(MSG_STAGE.MSG_STAGE_REWARD.ToString());
    }

    public override void Update()
    {
        base.Update();
        _loadFirstStageLogic();
    }

    private void _loadFirstStageLogic()
    {
        // Waits until the scene loader is not in use, then sends one challenge for the new-player
        // stage with card group 0. Clearing the flag afterwards means the request goes out only
        // once.
        if (_needLoadFirstStage && !BattleMono.Instance.SceneMono.LoadSceneControl.Using)
        {
            Singleton<ProxyStage>.Instance.MSG_CHALLENGE_BATTLE_REQ(GameConfig.Instance.GuideStaticData.NewPlayerStageId, 0, _loadFirstStageCallback);
            _needLoadFirstStage = false;
        }
    }

    private void _loadFirstStageCallback()
    {
        // Closes waiting overlay key 3 when the first-stage challenge reply arrives.
        WaitingUI.Instance.CloseWaitingUI(3);
    }

    /// <summary>
    /// Resetting isInit makes the next MSG_INIT_BATTLE_LIST rebuild every Stage from the table.
    /// </summary>
    public void ClearAllDatas()
    {
        isInit = false;
        _stages.Clear();
        _recordStages.Clear();
        _curStageDic.Clear();
    }

    /// <summary>
    /// 获取脚本内容
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public string titlestartOne(string name)
    {
        string content = string.Empty;
        return content;
    }
}
