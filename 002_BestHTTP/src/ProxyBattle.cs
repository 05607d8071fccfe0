/*
 * Runs the client side of a card battle against the battle server, and queues most server messages
 * so that they are applied one at a time. Response handlers registered with MessageCenter
 * deserialize each payload. Most of them drop stale messages through ProxyRoom.SetCurMsgIdx, fire
 * any immediate UI broadcasts, and append the message to MsgBufferList. Each frame, Update hands
 * the head of that buffer to _handleMsg, which dispatches to a HANDLE_ method. A HANDLE_ method
 * returns false to leave its message queued and retry it next frame, which blocks everything
 * behind it. Request methods check round ownership and locks, convert local grid indices to server
 * indices and send protobuf messages. Update also ticks the change-card and HuiHeDaoJiShi timers
 * and runs any summon deferred through Bool_TriggerSummonHero.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using UnityEngine;
using static Define;
using MSG;
using ProtoBuf;
using static SDKManager;

public class ProxyBattle : Singleton<ProxyBattle>, IProxy
{
    /// <summary>
    /// Socket that every SendMsg in this class targets; OnEnterBattle assigns it.
    /// </summary>
    private GameSocketType _socketType;
    /// <summary>
    /// Full change-card wait, in seconds, as sent by the server; ChangeCardTiming is the part of it
    /// still remaining.
    /// </summary>
    public float ChangeCardTime;
    public float ChangeCardTiming;
    /// <summary>
    /// True while ChangeCardTimingLogic is counting ChangeCardTiming down. It is exposed as
    /// ChangeCardTimee and cleared when the countdown reaches zero or a round begins.
    /// </summary>
    private bool _changeCardTime;
    /// <summary>
    /// Set when the change-card notification is handled; in this class only OnRemoveBattle clears
    /// it.
    /// </summary>
    public bool NeedChangeCard;
    /// <summary>
    /// Set after a call request only while a guide is running. An action error, a completed summon
    /// and OnRemoveBattle clear it.
    /// </summary>
    public bool Bool_Reqing;
    public MSG.ResChangeHandCardMsg ResChangeHandCardMsg;
    public MSG.NotifyRoundBeginMsg NotifyRoundBeginMsg;
    /// <summary>
    /// Set when this client asks to end its turn. It is cleared when a round-begin callback runs,
    /// when a battle end is handled, and on entering or leaving a battle.
    /// </summary>
    public bool Reqing;
    public MSG.NotifyRoundEndMsg NotifyRoundEndMsg;
    /// <summary>
    /// Field-card visual, instantiated lazily on the first summon that needs it and reused for
    /// every later summon.
    /// </summary>
    private BattleCardInField _battleCardInField;
    /// <summary>
    /// Summon response held back until _summonHeroLogic can apply it; it is only meaningful while
    /// _bool_triggerSummonHero is true.
    /// </summary>
    private ActionCallResMsg _triggerSummonHeroMsg;
    /// <summary>
    /// While true, end-turn, call, move and attack requests are all refused, so nothing is sent
    /// until the pending summon has run.
    /// </summary>
    private bool _bool_triggerSummonHero;
    public bool BanReqAttack;
    private bool _banReqMove;
    /// <summary>
    /// When nonzero, attack requests are only sent from a cell holding a character whose card id
    /// equals this value; zero means no restriction.
    /// </summary>
    public int OnlyHeroAttackCardId;
    public MSG.ActionAttackResMsg ActionAttackResMsg;
    public MSG.ActionUseResMsg ActionUseResMsg;
    public MSG.NotifyBattleEndMsg NotifyBattleEndMsg;
    public bool Restart;
    public bool Restarting;
    public bool NextStageInBattleResult;
    public msg_BattleEndRes BattleEndRes;
    public MSG.UseItemResMsg UseItemResMsg;
    /// <summary>
    /// Scratch holder for _handleMsg's result, reset to false on each call.
    /// </summary>
    private bool _tempResult;
    /// <summary>
    /// Head of MsgBufferList for the current Update pass.
    /// </summary>
    private MsgKeyValue _tempMsg;
    /// <summary>
    /// Seconds left on the HuiHeDaoJiShi timer. It is seeded from the server's left_time and
    /// clamped at zero.
    /// </summary>
    public float HuiHeDaoJiShiTiming;
    private bool _huiHeDaoJiShi;
    private bool _operatingCardsPanel;
    public BattleCardTotalData PreBattleCardTotalValue;
    /// <summary>
    /// Per-player cost display data keyed by player id. The indexer lookups below throw
    /// KeyNotFoundException if a player's entry has not been added.
    /// </summary>
    private Dictionary<uint, BattleUIData> _battleUIDatas = new Dictionary<uint, BattleUIData>();
    private BattleSpeedCtrl _battleSpeedCtrl = new BattleSpeedCtrl();
    /// <summary>
    /// FIFO of received server messages waiting to be applied. Only index 0 is ever processed, and
    /// it is removed only when its handler returns true.
    /// </summary>
    public List<MsgKeyValue> MsgBufferList = new List<MsgKeyValue>();
    public Dictionary<uint, CardInHerpInfo> CardInHerpInfoWhenDraw = new Dictionary<uint, CardInHerpInfo>();

    public Dictionary<uint, BattleUIData> BattleUIDatas
    {
        get { return _battleUIDatas; }
        set { _battleUIDatas = value; }
    }

    public BattleSpeedCtrl BattleSpeedCtrl
    {
        get { return _battleSpeedCtrl; }
    }

    public bool ChangeCardTimee
    {
        get { return _changeCardTime; }
        set { _changeCardTime = value; }
    }

    public bool Bool_TriggerSummonHero
    {
        get { return _bool_triggerSummonHero; }
        set { _bool_triggerSummonHero = value; }
    }

    public bool BanReqMove
    {
        get { return _banReqMove; }
        set { _banReqMove = value; }
    }

    public bool OperatingCardsPanel
    {
        get { return _operatingCardsPanel; }
        set { _operatingCardsPanel = value; }
    }

    /// <summary>
    /// Registers every battle message observer and resets the buffer and change-card flags when the
    /// singleton starts.
    /// </summary>
    public override void Init()
    {
        base.Init();

        AddListener();
        MsgBufferList.Clear();
        ChangeCardTimee = false;
        OperatingCardsPanel = false;
    }

    /// <summary>
    /// Unregisters the observers so that the removed singleton stops receiving battle messages.
    /// </summary>
    public override void Remove()
    {
        base.Remove();

        ReleaseListener();
    }

    /// <summary>
    /// Each MSG_TYPE is paired with the method of the same name. ReleaseListener must list the same
    /// pairs, or a handler would stay subscribed after Remove.
    /// </summary>
    public void AddListener()
    {
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_NOTIFY_CHANGE_CARD, MSG_NOTIFY_CHANGE_CARD);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_CHANGE_HANDCARD_RES, MSG_CHANGE_HANDCARD_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_NOTIFY_ACTION_ERR, MSG_NOTIFY_ACTION_ERR);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_NOTIFY_ROUND_BEGIN, MSG_NOTIFY_ROUND_BEGIN);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_NOTIFY_ROUND_END, MSG_NOTIFY_ROUND_END);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_SYNC_CUR_ROUND_DATA, MSG_SYNC_CUR_ROUND_DATA);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_ACTION_CALL_RES, MSG_ACTION_CALL_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_ACTION_MOVE_RES, MSG_ACTION_MOVE_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_ACTION_ATTACK_RES, MSG_ACTION_ATTACK_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_ACTION_USE_RES, MSG_ACTION_USE_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_NOTIFY_BATTLE_END, MSG_NOTIFY_BATTLE_END);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_END_BATTLE_RES, MSG_END_BATTLE_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_STAGE_END_RES, MSG_STAGE_END_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_SYNC_MOUSE_EVENT, MSG_SYNC_MOUSE_EVENT);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_SET_AUTO_FIGHT_RES, MSG_SET_AUTO_FIGHT_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_RES_BATTLE_ROOM_CLOSE, MSG_RES_BATTLE_ROOM_CLOSE);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_FIGHT_PROCESS_DATA_RES, MSG_FIGHT_PROCESS_DATA_RES);
    }

    /// <summary>
    /// Mirrors AddListener pair for pair, passing the same method group so that each registration
    /// can be matched and removed.
    /// </summary>
    public void ReleaseListener()
    {
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_NOTIFY_CHANGE_CARD, MSG_NOTIFY_CHANGE_CARD);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_CHANGE_HANDCARD_RES, MSG_CHANGE_HANDCARD_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_NOTIFY_ACTION_ERR, MSG_NOTIFY_ACTION_ERR);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_NOTIFY_ROUND_BEGIN, MSG_NOTIFY_ROUND_BEGIN);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_NOTIFY_ROUND_END, MSG_NOTIFY_ROUND_END);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_SYNC_CUR_ROUND_DATA, MSG_SYNC_CUR_ROUND_DATA);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_ACTION_CALL_RES, MSG_ACTION_CALL_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_ACTION_MOVE_RES, MSG_ACTION_MOVE_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_ACTION_ATTACK_RES, MSG_ACTION_ATTACK_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_ACTION_USE_RES, MSG_ACTION_USE_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_NOTIFY_BATTLE_END, MSG_NOTIFY_BATTLE_END);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_END_BATTLE_RES, MSG_END_BATTLE_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_STAGE_END_RES, MSG_STAGE_END_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_SYNC_MOUSE_EVENT, MSG_SYNC_MOUSE_EVENT);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_SET_AUTO_FIGHT_RES, MSG_SET_AUTO_FIGHT_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_RES_BATTLE_ROOM_CLOSE, MSG_RES_BATTLE_ROOM_CLOSE);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_FIGHT_PROCESS_DATA_RES, MSG_FIGHT_PROCESS_DATA_RES);
    }

    /// <summary>
    /// Resets per-battle request flags, speed control and the HuiHeDaoJiShi timer, and closes
    /// activities. It does not reset the change-card state, which OnRemoveBattle clears.
    /// </summary>
    public void OnEnterBattle(GameSocketType socketType)
    {
        MsgBufferList.Clear();
        UseItemResMsg = null;
        Reqing = false;
        _socketType = GameSocketType.BattleServer;
        _battleSpeedCtrl.OnEnterBattle();
        ProxyActivity.Instance.CloseAllActivity();
        Bool_Reqing = false;
        BanReqAttack = false;
        BanReqMove = false;
        Bool_TriggerSummonHero = false;
        OnlyHeroAttackCardId = 0;
        InitHuiHeDaoJiShi();
    }

    /// <summary>
    /// Clears everything OnEnterBattle sets, plus the change-card timer, the stored battle-end
    /// result and ProxyRoom's message index. Every response handler checks that index through
    /// SetCurMsgIdx, so clearing it keeps a new battle's messages from being compared with the old
    /// battle's.
    /// </summary>
    public void OnRemoveBattle()
    {
        MsgBufferList.Clear();
        ChangeCardTime = 0f;
        ChangeCardTiming = 0f;
        _changeCardTime = false;
        NeedChangeCard = false;
        _tempResult = false;
        Reqing = false;
        _battleSpeedCtrl.OnRemoveBattle();
        Bool_Reqing = false;
        BanReqAttack = false;
        BanReqMove = false;
        OnlyHeroAttackCardId = 0;
        InitHuiHeDaoJiShi();
        Bool_TriggerSummonHero = false;
        ProxyRoom.Instance.ClearCurMsgIdx();
        BattleEndRes = null;
    }

    /// <summary>
    /// Unlike most responses, this notification is queued without a SetCurMsgIdx check; it only
    /// signals players ready and buffers the wait time.
    /// </summary>
    public void MSG_NOTIFY_CHANGE_CARD(byte[] _msgData)
    {
        BattleManager.Instance.BattleMode.NotifyPlayersReadyOk();
        msg_IntValue waitTime = GameSocketManager.ProtoBuf_Deserialize<msg_IntValue>(_msgData);
        MsgBufferList.Add(new MsgKeyValue(MSG_TYPE.MSG_NOTIFY_CHANGE_CARD, waitTime));
    }

    /// <summary>
    /// Stays queued while HaveOtherLock(false, false) reports a lock. Once handled, a server value
    /// of 15 sets both ChangeCardTime and ChangeCardTiming to 15 and starts the countdown.
    /// </summary>
    private bool HANDLE_MSG_NOTIFY_CHANGE_CARD(IExtensible msg)
    {
        if (BattleManager.Instance.HaveOtherLock(false, false))
            return false;

        msg_IntValue waitTime = msg as msg_IntValue;
        RENMERIODebuger.LogError("换牌等待时间 : " + waitTime._value);
        ChangeCardTime = waitTime._value;
        ChangeCardTiming = ChangeCardTime;
        ChangeCardTimee = true;
        NeedChangeCard = true;
        Messenger.Broadcast(MSG_BATTLE.MSG_BATTLE_NOTIFY_CHANGE_CARD.ToString());
        return true;
    }

    /// <summary>
    /// Runs every frame from Update. With 0.3 s left and a 0.5 s frame, ChangeCardTiming becomes
    /// -0.2, is clamped to 0 and the countdown stops.
    /// </summary>
    private void ChangeCardTimingLogic()
    {
        if (!ChangeCardTimee)
            return;

        ChangeCardTiming -= Time.deltaTime;
        if (ChangeCardTiming < 0f)
        {
            ChangeCardTiming = 0f;
            ChangeCardTimee = false;
        }
    }

    /// <summary>
    /// Sends an empty payload; the message type alone carries the meaning.
    /// </summary>
    public void MSG_NOTIFY_CLIENT_OK_REQ()
    {
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_NOTIFY_CLIENT_OK_REQ, new EmptyMsg(), _socketType);
    }

    /// <summary>
    /// Clears Bool_Reqing first so that the failed request no longer holds the request flag. Known
    /// error codes append a label to the log, unknown codes log only the prefix, and code 0 logs
    /// nothing.
    /// </summary>
    private void MSG_NOTIFY_ACTION_ERR(byte[] _msgData)
    {
        Bool_Reqing = false;
        NotifyActionErrMsg err = GameSocketManager.ProtoBuf_Deserialize<NotifyActionErrMsg>(_msgData);
        string log = "ERROR : " + err.errType + "\tMSG_NOTIFY_ACTION_ERR : ";
        switch (err.errType)
        {
            case 1: log += "不是己方回合"; break;
            case 2: log += "费用"; break;
            case 3: log += "卡牌"; break;
            case 4: log += "目标"; break;
            case 5: log += "技能"; break;
            case 6: log += "召唤点"; break;
            case 7: log += "英雄"; break;
            case 8: log += "位置"; break;
            case 99: log += "其他"; break;
        }
        if (err.errType != 0)
            RENMERIODebuger.LogError(log);
    }

    /// <summary>
    /// Sorts the caller's list in place into ascending order before sending, so the caller sees the
    /// reordering. For [3, 1, 2], pass i=0 swaps 1 to the front, giving [1, 3, 2], and pass i=1
    /// swaps 2 and 3, giving [1, 2, 3].
    /// </summary>
    public void MSG_CHANGE_HANDCARD_REQ(List<uint> idxs)
    {
        for (int i = 0; i < idxs.Count; i++)
        {
            for (int j = i; j < idxs.Count; j++)
            {
                if (idxs[j] < idxs[i])
                {
                    uint temp = idxs[j];
                    idxs[j] = idxs[i];
                    idxs[i] = temp;
                }
            }
        }

        ChangeHandCardMsg req = new ChangeHandCardMsg();
        foreach (uint idx in idxs)
            req.idxs.Add(idx);
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_CHANGE_HANDCARD_REQ, req, _socketType);
    }

    /// <summary>
    /// Applied at once rather than buffered. A message rejected by SetCurMsgIdx is dropped before
    /// any state changes.
    /// </summary>
    private void MSG_CHANGE_HANDCARD_RES(byte[] _msgData)
    {
        MSG.ResChangeHandCardMsg res = GameSocketManager.ProtoBuf_Deserialize<MSG.ResChangeHandCardMsg>(_msgData);
        if (!ProxyRoom.Instance.SetCurMsgIdx(res.msg_idx))
            return;

        // Only this client's own result is kept in ResChangeHandCardMsg; the broadcasts below fire
        // for either player.
        if (res.player_id == ProxyRoom.Instance.GetMyPlayerData().player_id)
            ResChangeHandCardMsg = res;

        // The broadcast order matters to listeners: the first record event, then the room's hand
        // update, then the per-player battle event, and last the second record event.
        Messenger.Broadcast<MSG.ResChangeHandCardMsg>(MSG_UI.MSG_UI_RECORD_CHANGE_CARD_FIRST.ToString(), res);
        ProxyRoom.Instance.OnChangeHandCard(res);
        Messenger.Broadcast<uint>(MSG_BATTLE.MSG_BATTLE_ON_CHANGE_HANDCARD.ToString(), res.player_id);
        Messenger.Broadcast<MSG.ResChangeHandCardMsg>(MSG_UI.MSG_UI_RECORD_CHANGE_CARD.ToString(), res);
    }

    /// <summary>
    /// Linear search of the last handled round-begin message. It returns null when no such message
    /// exists yet or no entry matches the id.
    /// </summary>
    public PlayerRoundData GetPlayerRoundData(uint playerId)
    {
        if (NotifyRoundBeginMsg == null || NotifyRoundBeginMsg.playerDatas == null)
            return null;

        for (int i = 0; i < NotifyRoundBeginMsg.playerDatas.Count; i++)
        {
            if (NotifyRoundBeginMsg.playerDatas[i].player_id == playerId)
                return NotifyRoundBeginMsg.playerDatas[i];
            if (playerId == ulong.MaxValue)
                return NotifyRoundBeginMsg.playerDatas[i];
        }
        return null;
    }

    /// <summary>
    /// The FIRST broadcasts and the HuiHeDaoJiShi timer start as soon as the message arrives. The
    /// full round-begin work waits in the buffer until HANDLE_MSG_NOTIFY_ROUND_BEGIN accepts it.
    /// </summary>
    private void MSG_NOTIFY_ROUND_BEGIN(byte[] _msgData)
    {
        BattleManager.Instance.BattleMode.NotifyPlayersReadyOk();
        MSG.NotifyRoundBeginMsg res = GameSocketManager.ProtoBuf_Deserialize<MSG.NotifyRoundBeginMsg>(_msgData);
        if (!ProxyRoom.Instance.SetCurMsgIdx(res.msg_idx))
            return;

        MsgBufferList.Add(new MsgKeyValue(MSG_TYPE.MSG_NOTIFY_ROUND_BEGIN, res));
        Messenger.Broadcast<bool>(MSG_UI.MSG_UI_ON_HUIHE_START_FIRST.ToString(),
            res.player_id == ProxyRoom.Instance.GetMyPlayerData().player_id);
        Messenger.Broadcast<MSG.NotifyRoundBeginMsg>(MSG_UI.MSG_UI_RECORD_ROUND_BEGIN_FIRST.ToString(), res);
        _battleSpeedCtrl.OnReceiveRoundBeginMsg(res);
        StartHuiHeDaoJiShi(res.player_id, res.left_time);
    }

    /// <summary>
    /// Returns false, keeping the message queued, while any character is moving, skilling or
    /// hitting, while a lock is held, or while a draw or opponent card-use animation is in
    /// progress. reConnect is true only on the sync path.
    /// </summary>
    private bool HANDLE_MSG_NOTIFY_ROUND_BEGIN(IExtensible msg, bool reConnect = false)
    {
        if (BattleUtil.HaveMovingAndSkillingAndHitting())
            return false;
        if (BattleManager.Instance.HaveOtherLock(true, false))
            return false;
        if (ProxyRoom.Instance.UI_DrawingCard_Self || ProxyRoom.Instance.UI_DrawingCard_Oppo ||
            ProxyRoom.Instance.UI_UsingCard_Oppo || ProxyRoom.Instance.UI_ExistPreUseCard_Oppo)
            return false;

        NotifyRoundBeginMsg = msg as MSG.NotifyRoundBeginMsg;
        _battleSpeedCtrl.OnExcuteRoundBeginMsg(NotifyRoundBeginMsg);

        // A reconnect skips the start banner and the 0.7 s delay and applies the round
        // immediately.
        bool showStart = !reConnect;
        if (showStart)
        {
            // Held during the banner and released by _showHuiHeStartCallback.
            BattleManager.Instance.Lock_RoundBegining = true;
            Messenger.Broadcast<bool>(MSG_UI.MSG_UI_ON_HUIHE_START_UI_SHOW.ToString(),
                NotifyRoundBeginMsg.player_id == ProxyRoom.Instance.GetMyPlayerData().player_id);
        }
        Messenger.Broadcast<bool>(MSG_UI.MSG_UI_ON_ROUND_BEGIN_BEFORE.ToString(), reConnect);

        if (showStart)
            TimerManager.Instance.Excute(0.7f, () => _showHuiHeStartCallback(reConnect));
        else
            _showHuiHeStartCallback(reConnect);
        return true;
    }

    /// <summary>
    /// Reads NotifyRoundBeginMsg when the callback runs, not when it was scheduled.
    /// </summary>
    private void _showHuiHeStartCallback(bool reConnect)
    {
        BattleManager.Instance.Lock_RoundBegining = false;
        PlayerRoundData roundData = GetPlayerRoundData(NotifyRoundBeginMsg.player_id);
        if (roundData != null)
        {
            // The displayed maximum excludes this round's bonus; for example, power 5 with
            // add_cost 2 gives MaxCost 3 and CurCost 5.
            BattleUIDatas[NotifyRoundBeginMsg.player_id].MaxCost = roundData.power - roundData.add_cost;
            BattleUIDatas[NotifyRoundBeginMsg.player_id].CurCost = roundData.power;
        }
        Reqing = false;
        ProxyRoom.Instance.OnRoundBegin(NotifyRoundBeginMsg.player_id);
        BattleManager.Instance.BattleMode.OnRoundBegin(NotifyRoundBeginMsg, reConnect);
        Messenger.Broadcast<bool>(MSG_UI.MSG_UI_ON_ROUND_BEGIN.ToString(), reConnect);
        BattleManager.Instance.BattleMode.OppoSummonerHurtInMyRound = NotifyRoundBeginMsg.is_enemy_drop_hp;
        BattleManager.Instance.BattleMode.RecommendedOperateHelper.OnRoundBegin();
        ChangeCardTimee = false;
        // Card buffs are synced only for a reconnect outside an in-battle reconnect, and the flag
        // is then cleared for the next round either way.
        if (reConnect && !ProxyRoom.Instance.IsInBattleReconnect)
            ProxyRoom.Instance.SyncCardBuff();
        ProxyRoom.Instance.IsInBattleReconnect = false;
    }

    /// <summary>
    /// Same payload type as a round begin but without a SetCurMsgIdx check. It is buffered under
    /// its own type so that _handleMsg routes it through the reconnect path.
    /// </summary>
    private void MSG_SYNC_CUR_ROUND_DATA(byte[] msgData)
    {
        BattleManager.Instance.BattleMode.NotifyPlayersReadyOk();
        MSG.NotifyRoundBeginMsg res = GameSocketManager.ProtoBuf_Deserialize<MSG.NotifyRoundBeginMsg>(msgData);
        Debug.LogError("MSG_SYNC_CUR_ROUND_DATA : " + res.left_time);
        MsgBufferList.Add(new MsgKeyValue(MSG_TYPE.MSG_SYNC_CUR_ROUND_DATA, res));
        StartHuiHeDaoJiShi(res.player_id, res.left_time);
    }

    /// <summary>
    /// Stores the message and reuses the round-begin handler with reConnect true, so the banner and
    /// delay are skipped.
    /// </summary>
    private bool HANDLE_MSG_SYNC_CUR_ROUND_DATA(IExtensible msg)
    {
        NotifyRoundBeginMsg = msg as MSG.NotifyRoundBeginMsg;
        return HANDLE_MSG_NOTIFY_ROUND_BEGIN(NotifyRoundBeginMsg, true);
    }

    /// <summary>
    /// Returns false without sending when it is not this client's round, while Lock_TeXie1 is held,
    /// or while a summon is pending.
    /// </summary>
    public bool MSG_ACTION_END_REQ()
    {
        if (!BattleManager.Instance.BattleMode.IsSelfRound)
        {
            RENMERIODebuger.LogError("不是自己的回合不能操作");
            return false;
        }
        if (BattleManager.Instance.Lock_TeXie1 || Bool_TriggerSummonHero)
            return false;

        ActionEndReqMsg req = new ActionEndReqMsg();
        Reqing = true;
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_ACTION_END_REQ, req, _socketType);
        return true;
    }

    /// <summary>
    /// Buffered after the index check; the FIRST broadcast fires immediately, before the round end
    /// is applied.
    /// </summary>
    private void MSG_NOTIFY_ROUND_END(byte[] _msgData)
    {
        MSG.NotifyRoundEndMsg res = GameSocketManager.ProtoBuf_Deserialize<MSG.NotifyRoundEndMsg>(_msgData);
        if (!ProxyRoom.Instance.SetCurMsgIdx(res.msg_idx))
            return;

        MsgBufferList.Add(new MsgKeyValue(MSG_TYPE.MSG_NOTIFY_ROUND_END, res));
        Messenger.Broadcast(MSG_UI.MSG_UI_ON_HUIHE_END_FIRST.ToString());
    }

    /// <summary>
    /// BattleMode.OnRoundEnd's result decides whether the message leaves the buffer or is retried
    /// next frame.
    /// </summary>
    private bool HANDLE_MSG_NOTIFY_ROUND_END(IExtensible msg)
    {
        NotifyRoundEndMsg = msg as MSG.NotifyRoundEndMsg;
        return BattleManager.Instance.BattleMode.OnRoundEnd();
    }

    /// <summary>
    /// Grid indices are converted to server form with x mapping to column and y to row. The target
    /// is a character's cell, a grid cell, or empty; with noNeedChoose false and no target, nothing
    /// is sent.
    /// </summary>
    public void MSG_ACTION_CALL_REQ(int needCost, uint index, Vector2Int spawnIndex, IPoolObject poolObj = null, bool noNeedChoose = true, SkillConfig.skill skill = null)
    {
        if (!BattleManager.Instance.BattleMode.IsSelfRound)
        {
            RENMERIODebuger.LogError("不是自己的回合不能操作");
            return;
        }
        if (BattleManager.Instance.Lock_TeXie1 || Bool_TriggerSummonHero)
            return;

        // A cost shortfall only broadcasts the not-enough-cost UI event; the method continues on
        // to build and send the request.
        if (BattleUIDatas[ProxyRoom.Instance.GetMyPlayerData().player_id].CurCost < needCost)
            Messenger.Broadcast(MSG_UI.MSG_UI_NO_ENOUGH_COST.ToString());

        ActionCallReqMsg req = new ActionCallReqMsg();
        req.index = index;
        PosData callPos = new PosData();
        spawnIndex = BattleUtil.GetServerGridIndex(spawnIndex);
        callPos.row = (uint)spawnIndex.y;
        callPos.column = (uint)spawnIndex.x;
        req.callpos = callPos;

        TargetData target = new TargetData();
        // Without a skill, t_type and t_card_type keep their default values.
        if (skill != null)
        {
            target.t_type = (uint)BattleUtil.GetTargetTypeByChooseType((OperateChooseType)skill.choose);
            target.t_card_type = (uint)BattleUtil.GetTargetCardTypeByChooseType((OperateChooseType)skill.choose);
        }

        CharacterBase character = poolObj as CharacterBase;
        if (character != null)
        {
            PosData pos = new PosData();
            Vector2Int serverIndex = BattleUtil.GetServerGridIndex(character.CharacterMoveBase.CurIndex);
            pos.row = (uint)serverIndex.y;
            pos.column = (uint)serverIndex.x;
            target.pos = pos;
            target.t_idx = 0;
        }
        else
        {
            SceneGrid grid = poolObj as SceneGrid;
            if (grid != null)
            {
                PosData pos = new PosData();
                Vector2Int serverIndex = BattleUtil.GetServerGridIndex(grid.GridIndex);
                pos.row = (uint)serverIndex.y;
                pos.column = (uint)serverIndex.x;
                target.pos = pos;
                target.t_idx = 0;
            }
            else if (!noNeedChoose)
            {
                return;
            }
        }
        req.target = target;

        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_ACTION_CALL_REQ, req, _socketType);
        // Bool_Reqing is only set during a guide; otherwise this request leaves no pending flag.
        if (GuideManager.Instance.IsGuiding)
            Bool_Reqing = true;
    }

    /// <summary>
    /// The first summon-record broadcast fires on receipt; the summon itself waits in the buffer.
    /// </summary>
    private void MSG_ACTION_CALL_RES(byte[] _msgData)
    {
        Debug.LogError("MSG_ACTION_CALL_RES : " + Time.time);
        ActionCallResMsg res = GameSocketManager.ProtoBuf_Deserialize<ActionCallResMsg>(_msgData);
        if (!ProxyRoom.Instance.SetCurMsgIdx(res.msg_idx))
            return;

        MsgBufferList.Add(new MsgKeyValue(MSG_TYPE.MSG_ACTION_CALL_RES, res));
        Messenger.Broadcast<ActionCallResMsg>(MSG_UI.MSG_UI_RECORD_SUMMON_HERO_FIRST.ToString(), res);
    }

    /// <summary>
    /// Any gate that fails returns false, so the message stays at the head of the buffer, blocks
    /// later messages and is tried again next frame.
    /// </summary>
    private bool HANDLE_MSG_ACTION_CALL_RES(IExtensible msg)
    {
        ActionCallResMsg callRes = msg as ActionCallResMsg;
        if (BattleManager.Instance.HaveCharacterSkilling())
            return false;
        if (BattleManager.Instance.HaveCharacterHitting())
            return false;
        if (ProxyRoom.Instance.UI_DrawingCard_Self || ProxyRoom.Instance.UI_DrawingCard_Oppo ||
            ProxyRoom.Instance.UI_UsingCard_Oppo || ProxyRoom.Instance.UI_ExistPreUseCard_Oppo)
            return false;
        if (BattleManager.Instance.HaveOtherLock(true, false))
            return false;

        Vector2Int localIndex = BattleUtil.GetLocalGridIndex(new Vector2Int((int)callRes.callpos.column, (int)callRes.callpos.row));
        // An occupied spawn cell or a missing card also returns false, so the summon waits until
        // the cell clears or the card can be found.
        if (BattleManager.Instance.SceneControl.MapControl != null &&
            BattleManager.Instance.SceneControl.MapControl.GetSceneGrid(localIndex).GetDefaultCharacter(false) != null)
        {
            RENMERIODebuger.LogError("出生点有角色，无法创建");
            return false;
        }

        BattleCard battleCard = ProxyRoom.Instance.GetBattleCard(callRes.player_id, callRes.card_idx);
        if (battleCard == null)
            return false;

        // The use-card animation runs first; its completion callback continues the summon in
        // _handleFieldCardBeforeSummon.
        Messenger.Broadcast<uint, BattleCard, Action>(MSG_UI.PLAY_USE_CARD_ANIM.ToString(), callRes.player_id, battleCard,
            () => _handleFieldCardBeforeSummon(callRes));
        return true;
    }

    /// <summary>
    /// If the battle card carries no Card, a temporary one is built from the message's card id and
    /// level, so that the field visual still has data.
    /// </summary>
    private void _handleFieldCardBeforeSummon(ActionCallResMsg msg)
    {
        BattleCard battleCard = ProxyRoom.Instance.AllBattleCardAreasInfos[msg.player_id].FindByIndex(msg.card_idx);
        Card card = battleCard.Card;
        if (card == null)
            card = new Card((int)msg.card_id, (int)msg.card_lv, 0u, false, false);

        // When the battle type does not use a field card, the summon is armed at once and the hand
        // card removed, without any delay.
        if (!BattleManager.Instance.BattleMode.BattleTypeBehaviour.FieldCardBeforeSummon())
        {
            _fieldCardCallback(msg);
            Messenger.Broadcast<uint, BattleCard>(MSG_UI.MSG_UI_REMOVE_BATTLE_CARDS.ToString(), msg.player_id, battleCard);
            return;
        }

        // Lock_HandleFieldCard stays set until _fieldCardCallback runs after CharacterAppearDelay.
        BattleManager.Instance.Lock_HandleFieldCard = true;
        if (_battleCardInField == null)
        {
            GameObject prefab = ResourcesManager.Instance.ResourceLoader.LoadGameObject("Prefabs/card_in_battle", true, false);
            _battleCardInField = UnityEngine.Object.Instantiate(prefab).GetComponent<BattleCardInField>();
        }

        Vector2Int localIndex = BattleUtil.GetLocalGridIndex(new Vector2Int((int)msg.callpos.column, (int)msg.callpos.row));
        SceneGrid grid = BattleManager.Instance.SceneControl.MapControl.GetSceneGrid(localIndex);
        if (grid != null && _battleCardInField != null)
            _battleCardInField.transform.localPosition = grid.CharPos;

        if (_battleCardInField != null)
        {
            _battleCardInField.SetData(card);
            _battleCardInField.Play(null);
        }

        // The summon is armed only after the configured appear delay, which leaves the field-card
        // animation time to play at the spawn cell.
        TimerManager.Instance.Excute(GameConfig.Instance.BattleCharacterValue.CharacterAppearDelay, () => _fieldCardCallback(msg));
        Messenger.Broadcast<int, Vector2Int>(MSG_BATTLE.BATTLE_CARD_FIELD.ToString(), (int)msg.player_id, localIndex);
        Messenger.Broadcast<uint, BattleCard>(MSG_UI.MSG_UI_REMOVE_BATTLE_CARDS.ToString(), msg.player_id, battleCard);
    }

    /// <summary>
    /// Releases the field-card lock before arming the summon, so _summonHeroLogic is not held back
    /// by the lock this flow set itself.
    /// </summary>
    private void _fieldCardCallback(ActionCallResMsg msg)
    {
        BattleManager.Instance.Lock_HandleFieldCard = false;
        _triggerSummonHero(msg);
    }

    /// <summary>
    /// Only records the message; Update applies it through _summonHeroLogic on a later frame.
    /// </summary>
    private void _triggerSummonHero(ActionCallResMsg msg)
    {
        _triggerSummonHeroMsg = msg;
        Bool_TriggerSummonHero = true;
    }

    /// <summary>
    /// Waits while the summon is not armed. Under HaveOtherLock(false, true) it waits if
    /// Lock_TeXie1 is held or if BanOperateBattle is false, so a lock is ignored only when
    /// operations are banned and Lock_TeXie1 is clear.
    /// </summary>
    private void _summonHeroLogic()
    {
        if (!_bool_triggerSummonHero)
            return;

        if (BattleManager.Instance.HaveOtherLock(false, true))
        {
            if (BattleManager.Instance.Lock_TeXie1)
                return;
            if (!BattleManager.Instance.BattleMode.BanOperateBattle)
                return;
        }

        // The flag is cleared after the summon, so requests stay refused until the summon has been
        // applied.
        _summonHero(_triggerSummonHeroMsg);
        Bool_TriggerSummonHero = false;
    }

    /// <summary>
    /// Takes the cost remaining after the summon from the server rather than computing it locally.
    /// </summary>
    private void _summonHero(ActionCallResMsg msg)
    {
        BattleUIDatas[msg.player_id].CurCost = msg.curr_cost;
        Bool_Reqing = false;
        BattleManager.Instance.BattleMode.OnSummonHero(msg);
    }

    /// <summary>
    /// The checks use local grid indices; the conversion to server indices happens only after all
    /// checks pass, just before sending.
    /// </summary>
    public void MSG_ACTION_MOVE_REQ(Vector2Int fromIndex, Vector2Int toIndex)
    {
        if (BanReqMove)
            return;
        if (BattleManager.Instance.BattleMode.BanOperateBattle)
            return;
        if (BattleManager.Instance.Lock_TeXie1 || Bool_TriggerSummonHero)
            return;

        // While a triggered guide step of another kind is active, move requests are refused.
        var guideCtrl = GuideManager.Instance.GuideCtrl;
        if (guideCtrl != null && guideCtrl.Using && guideCtrl.CurGuideBehaviour.IsTrigger &&
            guideCtrl.CurGuideBehaviour.GuideBehaviourType != GuideBehaviourType.MoveHero)
        {
            RENMERIODebuger.LogError("正在进行其他引导 不能移动");
            return;
        }

        SceneGrid fromGrid = BattleManager.Instance.SceneControl.MapControl.GetSceneGrid(fromIndex);
        if (fromGrid == null || fromGrid.GetDefaultCharacter(false) == null)
            return;

        if (!BattleManager.Instance.BattleMode.IsSelfRound)
        {
            RENMERIODebuger.LogError("不是自己的回合不能操作");
            return;
        }

        ActionMoveReqMsg req = new ActionMoveReqMsg();
        fromIndex = BattleUtil.GetServerGridIndex(fromIndex);
        toIndex = BattleUtil.GetServerGridIndex(toIndex);
        PosData from = new PosData();
        from.row = (uint)fromIndex.y;
        from.column = (uint)fromIndex.x;
        req.from = from;
        PosData to = new PosData();
        to.row = (uint)toIndex.y;
        to.column = (uint)toIndex.x;
        req.to = to;
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_ACTION_MOVE_REQ, req, _socketType);
    }

    /// <summary>
    /// Buffered after the index check, with the first move-record broadcast fired immediately.
    /// </summary>
    private void MSG_ACTION_MOVE_RES(byte[] _msgData)
    {
        ActionMoveResMsg res = GameSocketManager.ProtoBuf_Deserialize<ActionMoveResMsg>(_msgData);
        if (!ProxyRoom.Instance.SetCurMsgIdx(res.msg_idx))
            return;

        MsgBufferList.Add(new MsgKeyValue(MSG_TYPE.MSG_ACTION_MOVE_RES, res));
        Messenger.Broadcast<ActionMoveResMsg>(MSG_UI.MSG_UI_RECORD_MOVE_FIRST.ToString(), res);
    }

    /// <summary>
    /// BattleMode.OnHeroMove's return value decides whether the message is dequeued.
    /// </summary>
    private bool HANDLE_MSG_ACTION_MOVE_RES(IExtensible msg)
    {
        return BattleManager.Instance.BattleMode.OnHeroMove(msg as ActionMoveResMsg);
    }

    /// <summary>
    /// heroId goes into t_idx and skillId defaults to 0. Target type fields come from BattleUtil's
    /// argument-less getters, not from a skill.
    /// </summary>
    public void MSG_ACTION_ATTACK_REQ(Vector2Int fromIndex, Vector2Int toIndex, uint heroId, uint skillId = 0u)
    {
        if (BattleManager.Instance.BattleMode.BanOperateBattle)
            return;
        if (BanReqAttack)
            return;

        // Compares the local fromIndex, before conversion, with each character's CurIndex; if no
        // character there has the required card id, nothing is sent.
        if (OnlyHeroAttackCardId != 0)
        {
            bool found = false;
            var characters = BattleManager.Instance.SceneCharacterControl.AllCharacters;
            for (int i = 0; i < characters.Count; i++)
            {
                if (characters[i] != null &&
                    characters[i].CharacterMoveBase.CurIndex == fromIndex &&
                    characters[i].CharacterUtilData.CardId == OnlyHeroAttackCardId)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
                return;
        }

        if (!BattleManager.Instance.BattleMode.IsSelfRound)
        {
            RENMERIODebuger.LogError("不是自己的回合不能操作");
            return;
        }
        if (BattleManager.Instance.Lock_TeXie1 || Bool_TriggerSummonHero)
            return;

        toIndex = BattleUtil.GetServerGridIndex(toIndex);
        fromIndex = BattleUtil.GetServerGridIndex(fromIndex);
        ActionAttackReqMsg req = new ActionAttackReqMsg();
        PosData from = new PosData();
        from.row = (uint)fromIndex.y;
        from.column = (uint)fromIndex.x;
        req.from = from;
        TargetData target = new TargetData();
        target.t_type = (uint)BattleUtil.GetServerTargetType();
        target.t_card_type = (uint)BattleUtil.GetServerTargetCardType();
        target.t_idx = heroId;
        PosData to = new PosData();
        to.row = (uint)toIndex.y;
        to.column = (uint)toIndex.x;
        target.pos = to;
        req.target = target;
        req.skill_id = skillId;
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_ACTION_ATTACK_REQ, req, _socketType);
    }

    /// <summary>
    /// Stored only after the buffer accepts it; the first attack-record broadcast fires on receipt.
    /// </summary>
    private void MSG_ACTION_ATTACK_RES(byte[] _msgData)
    {
        MSG.ActionAttackResMsg res = GameSocketManager.ProtoBuf_Deserialize<MSG.ActionAttackResMsg>(_msgData);
        if (!ProxyRoom.Instance.SetCurMsgIdx(res.msg_idx))
            return;

        MsgBufferList.Add(new MsgKeyValue(MSG_TYPE.MSG_ACTION_ATTACK_RES, res));
        Messenger.Broadcast<MSG.ActionAttackResMsg>(MSG_UI.MSG_UI_RECORD_ATTACK_FIRST.ToString(), res);
    }

    /// <summary>
    /// Stays queued while a draw or opponent card-use animation is in progress; after that,
    /// BattleMode.OnHeroAttack decides removal.
    /// </summary>
    private bool HANDLE_MSG_ACTION_ATTACK_RES(IExtensible msg)
    {
        if (ProxyRoom.Instance.UI_DrawingCard_Self || ProxyRoom.Instance.UI_DrawingCard_Oppo ||
            ProxyRoom.Instance.UI_UsingCard_Oppo || ProxyRoom.Instance.UI_ExistPreUseCard_Oppo)
            return false;

        ActionAttackResMsg = msg as MSG.ActionAttackResMsg;
        return BattleManager.Instance.BattleMode.OnHeroAttack(ActionAttackResMsg);
    }

    /// <summary>
    /// Unlike the call request, a cost shortfall returns false without sending. skill is
    /// dereferenced without a null check, so callers must pass one.
    /// </summary>
    public bool MSG_ACTION_USE_REQ(int needCost, uint index, SkillConfig.skill skill, IPoolObject poolObj, bool noNeedChoose)
    {
        if (BattleUIDatas[ProxyRoom.Instance.GetMyPlayerData().player_id].CurCost < needCost)
        {
            Messenger.Broadcast(MSG_UI.MSG_UI_NO_ENOUGH_COST.ToString());
            return false;
        }

        ActionUseReqMsg req = new ActionUseReqMsg();
        req.index = index;
        TargetData target = new TargetData();
        target.t_type = (uint)BattleUtil.GetTargetTypeByChooseType((OperateChooseType)skill.choose);
        target.t_card_type = (uint)BattleUtil.GetTargetCardTypeByChooseType((OperateChooseType)skill.choose);

        // Target resolution matches MSG_ACTION_CALL_REQ: a character cell, else a grid cell, else
        // no position, or an abort when a choice is required.
        CharacterBase character = poolObj as CharacterBase;
        if (character != null)
        {
            PosData pos = new PosData();
            Vector2Int serverIndex = BattleUtil.GetServerGridIndex(character.CharacterMoveBase.CurIndex);
            pos.row = (uint)serverIndex.y;
            pos.column = (uint)serverIndex.x;
            target.pos = pos;
            target.t_idx = 0;
        }
        else
        {
            SceneGrid grid = poolObj as SceneGrid;
            if (grid != null)
            {
                PosData pos = new PosData();
                Vector2Int serverIndex = BattleUtil.GetServerGridIndex(grid.GridIndex);
                pos.row = (uint)serverIndex.y;
                pos.column = (uint)serverIndex.x;
                target.pos = pos;
                target.t_idx = 0;
            }
            else if (!noNeedChoose)
            {
                return false;
            }
        }
        req.target = target;

        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_ACTION_USE_REQ, req, _socketType);
        return true;
    }

    /// <summary>
    /// Buffered after the index check; the first use-card record broadcast fires on receipt.
    /// </summary>
    private void MSG_ACTION_USE_RES(byte[] _msgData)
    {
        MSG.ActionUseResMsg res = GameSocketManager.ProtoBuf_Deserialize<MSG.ActionUseResMsg>(_msgData);
        if (!ProxyRoom.Instance.SetCurMsgIdx(res.msg_idx))
            return;

        MsgBufferList.Add(new MsgKeyValue(MSG_TYPE.MSG_ACTION_USE_RES, res));
        Messenger.Broadcast<MSG.ActionUseResMsg>(MSG_UI.MSG_UI_RECORD_USE_CARD_FIRST.ToString(), res);
    }

    /// <summary>
    /// Stays queued while any character is skilling or hitting or a card animation is in progress.
    /// If the card cannot be found it still returns true, so the message leaves the buffer without
    /// playing the animation or the effect.
    /// </summary>
    private bool HANDLE_MSG_ACTION_USE_RES(IExtensible msg)
    {
        if (BattleManager.Instance.HaveCharacterSkilling())
            return false;
        if (BattleManager.Instance.HaveCharacterHitting())
            return false;
        if (ProxyRoom.Instance.UI_DrawingCard_Self || ProxyRoom.Instance.UI_DrawingCard_Oppo ||
            ProxyRoom.Instance.UI_UsingCard_Oppo || ProxyRoom.Instance.UI_ExistPreUseCard_Oppo)
            return false;

        ActionUseResMsg = msg as MSG.ActionUseResMsg;
        BattleCard battleCard = ProxyRoom.Instance.GetBattleCard(ActionUseResMsg.player_id, ActionUseResMsg.idx);
        if (battleCard != null)
        {
            Messenger.Broadcast<uint, BattleCard, Action>(MSG_UI.PLAY_USE_CARD_ANIM.ToString(), ActionUseResMsg.player_id, battleCard,
                () => BattleManager.Instance.BattleMode.OnUseStrategyCard(msg as MSG.ActionUseResMsg));
        }
        return true;
    }

    /// <summary>
    /// is_win is set only when the LoseToWinInStage config is on and this is not a restart;
    /// otherwise it keeps its default.
    /// </summary>
    public void MSG_END_BATTLE_REQ(bool restart = false)
    {
        EndBattleReqMsg req = new EndBattleReqMsg();
        if (GameConfig.Instance.LoseToWinInStage && !restart)
            req.is_win = true;
        req.is_restart = restart;
        Debug.LogError("restart : ~~~ : " + restart);
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_END_BATTLE_REQ, req, _socketType);
    }

    /// <summary>
    /// end_type 4 bypasses the buffer: it marks Restart and Restarting and removes the battle
    /// immediately. Every other end type is queued.
    /// </summary>
    private void MSG_NOTIFY_BATTLE_END(byte[] _msgData)
    {
        BattleManager.Instance.BattleMode.NotifyPlayersReadyOk();
        MSG.NotifyBattleEndMsg res = GameSocketManager.ProtoBuf_Deserialize<MSG.NotifyBattleEndMsg>(_msgData);
        if (!ProxyRoom.Instance.SetCurMsgIdx(res.msg_idx))
            return;

        if (res.end_type == 4)
        {
            Debug.LogError("restart : " + Restart);
            Restart = true;
            Restarting = true;
            BattleManager.Instance.RemoveBattle();
        }
        else
        {
            MsgBufferList.Add(new MsgKeyValue(MSG_TYPE.MSG_NOTIFY_BATTLE_END, res));
        }
    }

    /// <summary>
    /// The strictest gate in the class: it waits for card animations, any movement, skilling or
    /// hitting, and any lock before ending the battle.
    /// </summary>
    public bool HANDLE_MSG_NOTIFY_BATTLE_END(IExtensible msg)
    {
        if (ProxyRoom.Instance.UI_DrawingCard_Self || ProxyRoom.Instance.UI_DrawingCard_Oppo ||
            ProxyRoom.Instance.UI_UsingCard_Oppo || ProxyRoom.Instance.UI_ExistPreUseCard_Oppo)
            return false;
        if (BattleManager.Instance.HaveCharacterMoving())
            return false;
        if (BattleManager.Instance.HaveCharacterSkilling())
            return false;
        if (BattleManager.Instance.HaveCharacterHitting())
            return false;
        if (BattleManager.Instance.HaveOtherLock(false, false))
            return false;

        Reqing = false;
        NotifyBattleEndMsg = msg as MSG.NotifyBattleEndMsg;
        BattleManager.Instance.BattleMode.OnBattleEnd(NotifyBattleEndMsg);
        return true;
    }

    /// <summary>
    /// Applied immediately. It clears both reconnect flags so that the ended battle is not
    /// rejoined, then announces rewards and closes the reconnect UI.
    /// </summary>
    private void MSG_END_BATTLE_RES(byte[] _msgData)
    {
        BattleEndRes = GameSocketManager.ProtoBuf_Deserialize<msg_BattleEndRes>(_msgData);
        ProxyUser.Instance.NeedReconnectBattle = false;
        ProxyUser.Instance.ReconnectBattle = false;
        Messenger.Broadcast(MSG_UI.ON_END_BATTLE_REWARD.ToString());
        UIManager.Instance.CloseUI(UIType.ReconnectBattleUI, false, false);
    }

    /// <summary>
    /// Stores the stage-end result in UseItemResMsg; OnEnterBattle resets it to null.
    /// </summary>
    private void MSG_STAGE_END_RES(byte[] _msgData)
    {
        UseItemResMsg = GameSocketManager.ProtoBuf_Deserialize<MSG.UseItemResMsg>(_msgData);
    }

    /// <summary>
    /// Input.mousePosition has z 0, so adding (0, 0, -100) passes -100 as ScreenToWorldPoint's
    /// camera distance. The resulting world position is sent with the event type.
    /// </summary>
    public void MSG_SYNC_MOUSE_EVENT_REQ(int eventType)
    {
        sync_MouseEvent req = new sync_MouseEvent();
        req._player_id = (int)ProxyRoom.Instance.GetMyPlayerData().player_id;
        req._event = eventType;
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0f, 0f, -100f));
        req._x = worldPos.x;
        req._y = worldPos.y;
        req._z = worldPos.z;
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_SYNC_MOUSE_EVENT, req, _socketType);
    }

    /// <summary>
    /// Events are forwarded to listeners only when they come from the player whose round it is;
    /// others are ignored.
    /// </summary>
    private void MSG_SYNC_MOUSE_EVENT(byte[] _msgData)
    {
        sync_MouseEvent res = GameSocketManager.ProtoBuf_Deserialize<sync_MouseEvent>(_msgData);
        if (res._player_id == (int)BattleManager.Instance.BattleMode.PlayerIdInRound)
        {
            Vector3 worldPos = new Vector3(res._x, res._y, res._z);
            Messenger.Broadcast<uint, int, Vector3>(MSG_BATTLE.SYNC_MOUSE.ToString(), (uint)res._player_id, res._event, worldPos);
        }
    }

    /// <summary>
    /// Sends the message type with a null payload.
    /// </summary>
    public void MSG_SET_AUTO_FIGHT_REQ()
    {
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_SET_AUTO_FIGHT_REQ, null, _socketType);
    }

    /// <summary>
    /// Queued with a null message; the handler does not read it.
    /// </summary>
    private void MSG_SET_AUTO_FIGHT_RES(byte[] _msgData)
    {
        MsgBufferList.Add(new MsgKeyValue(MSG_TYPE.MSG_SET_AUTO_FIGHT_RES, null));
    }

    /// <summary>
    /// Flips this client's is_auto_fight rather than reading a value from the server, so each
    /// queued response toggles the flag exactly once.
    /// </summary>
    private bool HANDLE_MSG_SET_AUTO_FIGHT_RES(IExtensible msg)
    {
        if (BattleManager.Instance.HaveOtherLock(false, false))
            return false;

        var playerData = ProxyRoom.Instance.GetPlayerData(ProxyRoom.Instance.GetMyPlayerData().player_id);
        playerData.is_auto_fight = !playerData.is_auto_fight;
        Messenger.Broadcast(MSG_BATTLE.UPDATE_AUTO_FIGHT_FLAG.ToString());
        return true;
    }

    /// <summary>
    /// Shows a confirmation tooltip; the battle is removed only when the player presses OK.
    /// </summary>
    private void MSG_RES_BATTLE_ROOM_CLOSE(byte[] _msgData)
    {
        TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, TextUtil.CloseBattleServer, TextUtil.OK,
            () => BattleManager.Instance.RemoveBattle(), null, 0);
    }

    /// <summary>
    /// Unwraps a base64 inner message and puts it on MessageCenter's net message queue, tagged with
    /// the battle-server socket and the inner message type.
    /// </summary>
    private void MSG_FIGHT_PROCESS_DATA_RES(byte[] _msgData)
    {
        FightProcessData processData = GameSocketManager.ProtoBuf_Deserialize<FightProcessData>(_msgData);
        sEvent_NetMessageData netMessage = new sEvent_NetMessageData();
        netMessage.GameSocketType = GameSocketType.BattleServer;
        netMessage._eventType = (MSG_TYPE)processData.msg_type;
        netMessage._eventData = Convert.FromBase64String(processData.msg_base64);
        MessageCenter.Instance()._netMessageDataQueue.Enqueue(netMessage);
    }

    /// <summary>
    /// Every type that the receive handlers buffer has a case here. A newly buffered type needs a
    /// case too; otherwise it returns false forever and stalls the whole buffer.
    /// </summary>
    private bool _handleMsg(MSG_TYPE msgType, IExtensible msg)
    {
        _tempResult = false;
        switch (msgType)
        {
            case MSG_TYPE.MSG_ACTION_CALL_RES:
                _tempResult = HANDLE_MSG_ACTION_CALL_RES(msg);
                break;
            case MSG_TYPE.MSG_NOTIFY_ROUND_BEGIN:
                _tempResult = HANDLE_MSG_NOTIFY_ROUND_BEGIN(msg, false);
                break;
            case MSG_TYPE.MSG_NOTIFY_CHANGE_CARD:
                _tempResult = HANDLE_MSG_NOTIFY_CHANGE_CARD(msg);
                break;
            case MSG_TYPE.MSG_NOTIFY_ROUND_END:
                _tempResult = HANDLE_MSG_NOTIFY_ROUND_END(msg);
                break;
            case MSG_TYPE.MSG_ACTION_MOVE_RES:
                _tempResult = HANDLE_MSG_ACTION_MOVE_RES(msg);
                break;
            case MSG_TYPE.MSG_ACTION_ATTACK_RES:
                _tempResult = HANDLE_MSG_ACTION_ATTACK_RES(msg);
                break;
            case MSG_TYPE.MSG_ACTION_USE_RES:
                _tempResult = HANDLE_MSG_ACTION_USE_RES(msg);
                break;
            case MSG_TYPE.MSG_SYNC_CUR_ROUND_DATA:
                _tempResult = HANDLE_MSG_SYNC_CUR_ROUND_DATA(msg);
                break;
            case MSG_TYPE.MSG_NOTIFY_BATTLE_END:
                _tempResult = HANDLE_MSG_NOTIFY_BATTLE_END(msg);
                break;
            case MSG_TYPE.MSG_SET_AUTO_FIGHT_RES:
                _tempResult = HANDLE_MSG_SET_AUTO_FIGHT_RES(msg);
                break;
        }
        return _tempResult;
    }

    /// <summary>
    /// Applies at most one buffered message per frame, and only after battle init has finished and
    /// no lock is held. The timers, the summon check and speed control then tick in that order
    /// every frame.
    /// </summary>
    public override void Update()
    {
        base.Update();

        if (MsgBufferList.Count > 0 && BattleManager.Instance.BattleMode.InitBattleFinish &&
            !BattleManager.Instance.HaveOtherLock(true, false))
        {
            _tempMsg = MsgBufferList[0];
            if (_handleMsg(_tempMsg.MsgType, _tempMsg.Msg))
                MsgBufferList.RemoveAt(0);
        }

        ChangeCardTimingLogic();
        HuiHeDaoJiShiLogic();
        _summonHeroLogic();
        _battleSpeedCtrl.Update();
    }

    /// <summary>
    /// Stops the HuiHeDaoJiShi timer and zeroes its remaining time.
    /// </summary>
    private void InitHuiHeDaoJiShi()
    {
        HuiHeDaoJiShiTiming = 0f;
        _huiHeDaoJiShi = false;
    }

    /// <summary>
    /// Restarts the timer with the server's remaining seconds, replacing any value still running.
    /// </summary>
    private void StartHuiHeDaoJiShi(uint playerId, float remindTime)
    {
        _huiHeDaoJiShi = true;
        HuiHeDaoJiShiTiming = remindTime;
    }

    /// <summary>
    /// Same clamp-at-zero countdown as ChangeCardTimingLogic: with 0.1 s left and a 0.2 s frame,
    /// the timer ends at 0.
    /// </summary>
    public void HuiHeDaoJiShiLogic()
    {
        if (!_huiHeDaoJiShi)
            return;

        HuiHeDaoJiShiTiming -= Time.deltaTime;
        if (HuiHeDaoJiShiTiming < 0f)
        {
            HuiHeDaoJiShiTiming = 0f;
            _huiHeDaoJiShi = false;
        }
    }
}
