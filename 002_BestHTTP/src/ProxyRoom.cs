/*
 * Holds the client-side state of a card battle room: matchmaking requests, the hand-off from the
 * game server to the battle server, and a per-player model of which card sits in which area.
 * Server messages arrive through the MessageCenter observers registered in Init. A start-battle
 * notice is only flagged, and Update acts on it once the previous battle mode has finished
 * unloading. A battle-begin or sync message then rebuilds player groups, UI data and every card
 * area from scratch. Later round, hit and hand-change events move cards between areas through
 * BattleCardAreasInfo, which keeps the hand, graveyard and remaining counts in
 * ProxyBattle.BattleUIDatas current.
 */
using System.Collections.Generic;
using System;
using MSG;
using UnityEngine;

/// <summary>
/// 打斗逻辑
/// </summary>
public class ProxyRoom : Singleton<ProxyRoom>, IProxy
{

    /// <summary>
    /// 战斗重连
    /// </summary>
    public bool IsInBattleReconnect;
    /// <summary>
    /// 禁止战斗重连
    /// </summary>
    public bool BanReconnectRoomFlag = false;
    /// <summary>
    /// Last deserialized battle-begin or sync payload. It is nulled before each battle-server
    /// connect request and when the battle is removed, so null means no room snapshot has arrived
    /// yet.
    /// </summary>
    public NotifyBattleBeginMsg NotifyBattleBeginMsg;
    /// <summary>
    /// Taken directly from the begin message; GetPlayerData and CreateBattleCards search this list,
    /// so it must be set before either runs.
    /// </summary>
    public List<PlayerBattleData> PlayerDatas;
    /// <summary>
    /// 地图镜像
    /// </summary>
    public bool MapMirror;
    /// <summary>
    /// Set from the home player's at_right flag on every battle begin.
    /// </summary>
    public bool XianShou;
    /// <summary>
    /// 匹配的战斗类型
    /// </summary>
    private BATTLE_TYPE _matchBattleType;

    /// <summary>
    /// Kept after the start-battle notice so the deferred connect in Update, the connect callback
    /// and GetVsData can read ip, port, room id and sides.
    /// </summary>
    public NotifyStartBattleMsg NotifyStartBattleMsg;
    /// <summary>
    /// 开启战斗标识
    /// </summary>
    bool _msgNotifyStartBattle;
    /// <summary>
    /// 阵营ID
    /// </summary>
    public Dictionary<uint, List<uint>> GroupPlayerIds = new Dictionary<uint, List<uint>>();
    /// <summary>
    /// 从一个区域变换到另一个区域的卡牌信息
    /// </summary>
    public Dictionary<uint, List<CardFromToInfo>> CardFromToInfos = new Dictionary<uint, List<CardFromToInfo>>();
    /// <summary>
    /// 所有卡牌信息
    /// </summary>
    public Dictionary<uint, BattleCardAreasInfo> AllBattleCardAreasInfos = new Dictionary<uint, BattleCardAreasInfo>();
    /// <summary>
    /// 指定是当前玩家Id
    /// </summary>
    uint _homePlayerId;
    /// <summary>
    /// 对手Id
    /// </summary>
    public uint OppoPlayerId;

    /// <summary>
    /// Socket used for the connect-battle request; it starts as BattleServer and is set to it again
    /// before each fresh connection.
    /// </summary>
    GameSocketType _socketType = GameSocketType.BattleServer;
    /// <summary>
    /// 当前消息序
    /// </summary>
    public int _curMsgIdx;
    /// <summary>
    /// Every message index accepted by SetCurMsgIdx since the last ClearCurMsgIdx, used to reject
    /// repeats.
    /// </summary>
    List<int> MsgIdxs = new List<int>();

    public ProxyRoom()
    { }

    /// <summary>
    /// Read-only, so only _notifyStartBattle changes which socket battle requests go through.
    /// </summary>
    public GameSocketType SocketType
    {
        get { return _socketType; }
    }

    /// <summary>
    /// Throws KeyNotFoundException if no card areas exist for playerId; returns null when the index
    /// is not found or is 0.
    /// </summary>
    public BattleCard GetBattleCard(uint playerId, uint index)
    {
        return AllBattleCardAreasInfos[playerId].FindByIndex(index);
    }

    #region MSG_PlayerDatas

    /// <summary>
    /// Linear search by player_id. It returns null both before any begin message (PlayerDatas null)
    /// and when the id is absent, so callers that dereference the result need a valid id.
    /// </summary>
    public PlayerBattleData GetPlayerData(uint playerid)
    {
        if (PlayerDatas == null)
        {
            return null;
        }

        for (int i = 0; i < PlayerDatas.Count; i++)
        {
            if (PlayerDatas[i].player_id == playerid)
            {
                return PlayerDatas[i];
            }
        }
        return null;
    }

    /// <summary>
    /// _homePlayerId is only assigned in _notifyBattleBegin, so before the first begin message this
    /// looks up the uint default of 0.
    /// </summary>
    public PlayerBattleData GetMyPlayerData()
    {
        return GetPlayerData(_homePlayerId);
    }

    #endregion

    #region 接口方法
    /// <summary>
    /// Observers are registered only here, so messages of these five types are ignored until the
    /// proxy is initialised.
    /// </summary>
    public override void Init()
    {
        base.Init();
        AddListener();
    }
    /// <summary>
    /// Unregisters the same five handlers that AddListener registered, keeping the two lists
    /// paired.
    /// </summary>
    public override void Remove()
    {
        base.Remove();
        ReleaseListener();
    }
    /// <summary>
    /// Each handler is keyed by its MSG_TYPE; a handler added here needs a matching removeObserver
    /// in ReleaseListener.
    /// </summary>
    public void AddListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_NOTIFY_START_BATTLE, MSG_NOTIFY_START_BATTLE);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_NOTIFY_BATTLE_BEGIN, MSG_NOTIFY_BATTLE_BEGIN);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_SYNC_BATTLE_DATA, MSG_SYNC_BATTLE_DATA);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_NOTIFY_START_MATCH, MSG_NOTIFY_START_MATCH);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_NOTIFY_CANCEL_MATCH, MSG_NOTIFY_CANCEL_MATCH);
    }

    /// <summary>
    /// Must mirror AddListener exactly, or the MessageCenter keeps calling into this proxy after
    /// removal.
    /// </summary>
    public void ReleaseListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_NOTIFY_START_BATTLE, MSG_NOTIFY_START_BATTLE);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_NOTIFY_BATTLE_BEGIN, MSG_NOTIFY_BATTLE_BEGIN);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_SYNC_BATTLE_DATA, MSG_SYNC_BATTLE_DATA);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_NOTIFY_START_MATCH, MSG_NOTIFY_START_MATCH);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_NOTIFY_CANCEL_MATCH, MSG_NOTIFY_CANCEL_MATCH);
    }

    #endregion

    /// <summary>
    /// 移除战斗数据
    /// </summary>
    public void OnRemoveBattle()
    {
        // Resets the UI animation flags and battle collections. PlayerDatas, the player ids and
        // the message index list are left as they are, so a following begin message overwrites
        // them.
        IsInBattleReconnect = false;
        UI_DrawingCard_Self = false;
        UI_DrawingCard_Oppo = false;
        UI_UsingCard_Oppo = false;
        UI_ExistPreUseCard_Oppo = false;

        CardFromToInfos.Clear();
        AllBattleCardAreasInfos.Clear();

        GroupPlayerIds.Clear();
        AllBattleCardAreasInfos.Clear();
        CardFromToInfos.Clear();
        AllBattleCardAreasInfos.Clear();
        // Clearing this makes SyncCardBuff return immediately until a new begin or sync message
        // arrives.
        NotifyBattleBeginMsg = null;

    }

    /// <summary>
    /// Holds the type passed to the last MSG_START_MATCH_REQ call; no server message changes it.
    /// </summary>
    public BATTLE_TYPE MatchBattleType
    {
        get
        {
            return _matchBattleType;
        }
    }

    /// <summary>
    /// Stores the requested battle type before sending, so MatchBattleType reflects what was asked
    /// for even while the request is still pending.
    /// </summary>
    public void MSG_START_MATCH_REQ(uint groupId, BATTLE_TYPE battleType)
    {
        _matchBattleType = battleType;
        StartMatchReqMsg sendMsg = new StartMatchReqMsg();
        sendMsg.groupid = groupId;
        sendMsg.battle_type = (uint)battleType;
        // Matchmaking requests go to the game server, not the battle server.
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_START_MATCH_REQ, sendMsg, GameSocketType.GameServer);
    }
    /// <summary>
    /// 取消匹配
    /// </summary>
    public void MSG_CANCEL_MATCH_REQ()
    {
        // Sends an empty cancel request; the UI is only told of success when
        // MSG_NOTIFY_CANCEL_MATCH comes back.
        CancelMatchReqMsg sendMsg = new CancelMatchReqMsg();
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_CANCEL_MATCH_REQ, sendMsg, GameSocketType.GameServer);
    }


    //连接战斗服

    public void MSG_CONNET_BATTLE_REQ(int roomId)
    {
        // Dropping the old snapshot here means any NotifyBattleBeginMsg seen afterwards was
        // received on this connection.
        NotifyBattleBeginMsg = null;
        ConnetBattleReqMsg sendMsg = new ConnetBattleReqMsg();
        // Sends the last index accepted by SetCurMsgIdx, which is 0 after ClearCurMsgIdx.
        sendMsg.cur_msg_idx = _curMsgIdx;
        sendMsg.room_id = roomId;
        // uint.Parse throws FormatException if the logged-in player id string is not a
        // non-negative integer.
        sendMsg.player_id = uint.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_CONNET_BATTLE_REQ, sendMsg, _socketType);
    }

    /// <summary>
    /// Runs every frame and turns the flag raised by MSG_NOTIFY_START_BATTLE into the actual
    /// battle-server connection at a moment when it is allowed.
    /// </summary>
    public override void Update()
    {
        base.Update();
        // Acting on the network callback directly is avoided; the flag waits until the previous
        // battle mode is gone or has stopped unloading.
        if (_msgNotifyStartBattle)
        {
            // A null BattleMode counts as ready, so the first battle of a session connects on the
            // next frame.
            if (Singleton<BattleManager>.Instance.BattleMode == null || !Singleton<BattleManager>.Instance.BattleMode.Unloading)
            {
                if (!Singleton<ProxyBattle>.Instance.Restarting)
                {
                    // The flag is cleared only after the connect is started; while ProxyBattle is
                    // restarting it stays set and is checked again next frame.
                    _notifyStartBattle();
                    _msgNotifyStartBattle = false;
                }
            }
        }
    }

    //启动战斗成功
    void MSG_NOTIFY_START_BATTLE(byte[] _msgData)
    {
        // Overwrites any earlier notice, so if two arrive before Update runs, only the later one
        // is acted on.
        NotifyStartBattleMsg = GameSocketManager.ProtoBuf_Deserialize<NotifyStartBattleMsg>(_msgData);
        if (Singleton<BattleManager>.Instance.BattleMode != null)
        {
            Debug.LogError("Unloading : " + Singleton<BattleManager>.Instance.BattleMode.Unloading);
        }
        // Only raises the flag; the connection is made in Update.
        _msgNotifyStartBattle = true;
    }

    /// <summary>
    /// Reconnect notices open no new socket here; only a fresh start connects to the ip and port in
    /// the notice, and the success callback then sends the connect request.
    /// </summary>
    void _notifyStartBattle()
    {
        if (!NotifyStartBattleMsg.is_reconnet)
        {
            _socketType = GameSocketType.BattleServer;
            Singleton<GameSocketManager>.Instance.StartSocketConnect(GameSocketType.BattleServer, NotifyStartBattleMsg.ip, NotifyStartBattleMsg.port, ConnectBattleServerSuccess);
        }
    }


    /// <summary>
    /// Looks up a player's entry in the sides of the last start-battle notice; null if there was no
    /// notice or the id is not listed.
    /// </summary>
    public PlayerVSData GetVsData(uint playerId)
    {
        if (NotifyStartBattleMsg == null)
        {
            return null;
        }
        for (int i = 0; i < NotifyStartBattleMsg.sides.Count; i++)
        {
            if (NotifyStartBattleMsg.sides[i].player_id == playerId)
            {
                return NotifyStartBattleMsg.sides[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Runs once the battle socket is open and immediately asks to join the room named in the
    /// start-battle notice.
    /// </summary>
    public void ConnectBattleServerSuccess(object _eventParam)
    {
        Debug.LogError("连接战斗服成功");
        MSG_CONNET_BATTLE_REQ(NotifyStartBattleMsg.room_id);

    }



    /// <summary>
    /// 设置当前消息序
    /// </summary>
    /// <param name="msgIdx">消息序号.</param>
    public bool SetCurMsgIdx(int msgIdx)
    {
        // A repeated index is refused and _curMsgIdx is left unchanged, e.g. accepting 5 then 5
        // again returns true then false.
        if (MsgIdxs.Contains(msgIdx))
        {
            return false;
        }
        else
        {
            // Accepted indexes need not increase; after 7 then 3, _curMsgIdx is 3 and both are
            // remembered.
            _curMsgIdx = msgIdx;
            MsgIdxs.Add(_curMsgIdx);
            return true;
        }
    }

    /// <summary>
    /// Resets the sequence to 0 and forgets every accepted index, so old indexes are accepted again
    /// afterwards.
    /// </summary>
    public void ClearCurMsgIdx()
    {
        _curMsgIdx = 0;
        MsgIdxs = new List<int>();
    }

    /// <summary>
    /// A sync message is processed through the same full rebuild as a battle begin.
    /// </summary>
    void MSG_SYNC_BATTLE_DATA(byte[] msgData)
    {
        Debug.LogError("MSG_SYNC_BATTLE_DATA");
        _notifyBattleBegin(msgData, false);
    }

    /// <summary>
    /// 开始战斗
    /// </summary>
    /// <param name="msgData">Message data.</param>
    void MSG_NOTIFY_BATTLE_BEGIN(byte[] msgData)
    {
        // A battle-begin message rebuilds the whole room state from the payload.
        _notifyBattleBegin(msgData, true);
    }

    /// <summary>
    /// Rebuilds all room state from one payload. The order matters: players and home id first, then
    /// UI data that BattleCardAreasInfo.Add writes counts into, then the card areas, then field
    /// heroes and used cards, which need those areas to exist.
    /// </summary>
    void _notifyBattleBegin(byte[] msgData, bool setCurMsgIdx)
    {
        NotifyBattleBeginMsg = GameSocketManager.ProtoBuf_Deserialize<NotifyBattleBeginMsg>(msgData);



        // The list from the message is used directly, not copied.
        PlayerDatas = NotifyBattleBeginMsg.playerDatas;

        // Camp groups are rebuilt from the payload each time, so stale players from an earlier
        // battle do not remain.
        GroupPlayerIds.Clear();

        // In playback the home player is chosen by the playback manager from the player list;
        // otherwise it is the logged-in player.
        if (Singleton<BattlePlaybackManager>.Instance.BattlePlayback)
        {
            _homePlayerId = Singleton<BattlePlaybackManager>.Instance.GetDefaultHomePlayerId(PlayerDatas);
        }
        else
        {
            _homePlayerId = uint.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        }

        // Groups player ids by camp_id; two players in camp 1 and 2 give {1:[a], 2:[b]}.
        for (int i = 0; i < PlayerDatas.Count; i++)
        {
            if (!GroupPlayerIds.ContainsKey(PlayerDatas[i].camp_id))
            {
                GroupPlayerIds.Add(PlayerDatas[i].camp_id, new List<uint>());
            }
            GroupPlayerIds[PlayerDatas[i].camp_id].Add(PlayerDatas[i].player_id);


            // Every non-home player overwrites OppoPlayerId, so with more than two players the
            // last one listed wins.
            if (PlayerDatas[i].player_id != _homePlayerId)
            {
                OppoPlayerId = PlayerDatas[i].player_id;
            }
        }

        //更新UIDatas
        Singleton<ProxyBattle>.Instance.BattleUIDatas.Clear();
        // BattleUIDatas was just cleared, so each player gets a fresh entry here before any card
        // is added.
        for (int i = 0; i < PlayerDatas.Count; i++)
        {
            if (!Singleton<ProxyBattle>.Instance.BattleUIDatas.ContainsKey(PlayerDatas[i].player_id))
            {
                Singleton<ProxyBattle>.Instance.BattleUIDatas.Add(PlayerDatas[i].player_id, new BattleUIData(PlayerDatas[i].player_id));
            }
            BattleUIData BattleUIData = Singleton<ProxyBattle>.Instance.BattleUIDatas[PlayerDatas[i].player_id];
            // GetVsData returns null for a player missing from the start-battle sides, which makes
            // this dereference throw.
            BattleUIData.PlayerName = GetVsData(PlayerDatas[i].player_id).player_name;

            // Cost starts full: a player with power 3 gets MaxCost 3 and CurCost 3.
            BattleUIData.MaxCost = PlayerDatas[i].power;
            BattleUIData.CurCost = BattleUIData.MaxCost;
        }

        // Both flags require the home player to be in PlayerDatas, since GetMyPlayerData returns
        // null otherwise.
        XianShou = GetMyPlayerData().at_right ? true : false;
        // Only camp_id 1 is unmirrored; every other camp value sets MapMirror true.
        MapMirror = GetMyPlayerData().camp_id == 1 ? false : true;

        // EnterBattle is called before the cards are built, and its result decides which path is
        // taken at the end.
        bool isEnter = Singleton<BattleManager>.Instance.EnterBattle();
        // Must run after _homePlayerId, OppoPlayerId and BattleUIDatas are set, because it reads
        // all three.
        CreateBattleCards();

        // Field heroes become BattleCards placed directly in the BattleField area; their owner
        // must be the home or opponent player, or the area lookup throws.
        for (int i = 0; i < NotifyBattleBeginMsg.field_heros.Count; i++)
        {
            msg_FieldHero heroData = NotifyBattleBeginMsg.field_heros[i];
            HandCardData handCardData = new HandCardData();
            handCardData.index = heroData.card_index;
            handCardData.cardid = (uint)heroData.hero_id;
            handCardData.level = (uint)heroData.hero_lv;
            BattleCard battleCard = new BattleCard(heroData.player_id, handCardData, Define.BattleCardAreaType.BattleField);
            AllBattleCardAreasInfos[heroData.player_id].Add(battleCard, Define.BattleCardAreaType.BattleField);
        }

        // Each used card is moved to, or created in, its owner's graveyard area.
        for (int i = 0; i < PlayerDatas.Count; i++)
        {

            for (int j = 0; j < PlayerDatas[i].useCards.Count; j++)
            {
                AddToMuChang(PlayerDatas[i].player_id, PlayerDatas[i].useCards[j].index, (int)PlayerDatas[i].useCards[j].cardid);
            }

        }

        // When EnterBattle reports entry the battle mode starts and the UI is told; otherwise the
        // mode is only told preloading finished, and only if it has preloaded.
        if (isEnter)
        {
            Singleton<BattleManager>.Instance.BattleMode.OnBattleBegin();
            Messenger.Broadcast(MSG_UI.MSG_UI_ON_BATTLE_BEGIN.ToString());
        }
        else
        {
            if (Singleton<BattleManager>.Instance.BattleMode.Preloaded)
            {
                Singleton<BattleManager>.Instance.BattleMode.PreLoadOver();
            }
        }

        _debugLogPlayerDatas();
    }

    /// <summary>
    /// 创建卡牌数
    /// </summary>
    void CreateBattleCards()
    {
        // Both collections are cleared and rebuilt, so calling this twice leaves no duplicate
        // cards.
        CardFromToInfos.Clear();
        AllBattleCardAreasInfos.Clear();

        //该算法只针对2个玩家的对战
        List<uint> playerIds = new List<uint>() { Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id, Singleton<ProxyRoom>.Instance.OppoPlayerId };
        // Only the home player and OppoPlayerId get areas, so any third player's cards are never
        // modelled.
        for (int i = 0; i < playerIds.Count; i++)
        {
            // Null if the id is not in PlayerDatas, and the player_id check below would then
            // throw.
            PlayerBattleData playerData = GetPlayerData(playerIds[i]);
            if (!AllBattleCardAreasInfos.ContainsKey(playerIds[i]))
            {
                AllBattleCardAreasInfos.Add(playerIds[i], new BattleCardAreasInfo(playerIds[i]));
            }

            if (!CardFromToInfos.ContainsKey(playerIds[i]))
            {
                CardFromToInfos.Add(playerIds[i], new List<CardFromToInfo>());
            }

            if (!Singleton<ProxyBattle>.Instance.BattleUIDatas.ContainsKey(playerIds[i]))
            {
                BattleUIData battleUIData = new BattleUIData(playerIds[i]);
                Singleton<ProxyBattle>.Instance.BattleUIDatas.Add(playerIds[i], battleUIData);
            }
            // Hand cards go to HandArea and remaining deck cards to CardHeap; each keeps its
            // server index in HandCardIndex, which later FindByIndex and Transfer calls match on.
            if (playerData.player_id == playerIds[i])
            {
                foreach (HandCardData item in playerData.handCards)
                {
                    BattleCard battleCard = new BattleCard(playerIds[i], item, Define.BattleCardAreaType.HandArea);
                    battleCard.HandCardIndex = item.index;
                    battleCard.TARGET_CARD_TYPE = TARGET_CARD_TYPE.TARGET_HAND_CARD;
                    AllBattleCardAreasInfos[playerIds[i]].Add(battleCard, Define.BattleCardAreaType.HandArea);
                }

                foreach (HandCardData item in playerData.leftCards)
                {
                    BattleCard battleCard = new BattleCard(playerIds[i], item, Define.BattleCardAreaType.CardHeap);
                    battleCard.HandCardIndex = item.index;
                    battleCard.TARGET_CARD_TYPE = TARGET_CARD_TYPE.TARGET_LEFT_CARD;
                    AllBattleCardAreasInfos[playerIds[i]].Add(battleCard, Define.BattleCardAreaType.CardHeap);
                }

            }

        }

    }

    /// <summary>
    /// 将服务端BuffDatas转换为Buff数据
    /// </summary>
    public void SyncCardBuff()
    {
        // Turns the hand-card buffs of the last begin or sync payload into effect results and
        // hands each to BuffFactory; it does nothing before a payload arrives or after
        // OnRemoveBattle.
        if (NotifyBattleBeginMsg == null || NotifyBattleBeginMsg.playerDatas == null) return;
        for (int i = 0; i < NotifyBattleBeginMsg.playerDatas.Count; i++)
        {
            PlayerBattleData p = NotifyBattleBeginMsg.playerDatas[i];
            if (p == null) continue;
            for (int j = 0; j < p.handCards.Count; j++)
            {
                var h = p.handCards[j];

                if (NotifyBattleBeginMsg.playerDatas[i] == null) continue;
                if (NotifyBattleBeginMsg.playerDatas[i].handCards[j] == null) continue;
                List<msg_BuffData> test = NotifyBattleBeginMsg.playerDatas[i].handCards[j].buffs;


                if (test == null)
                {
                    Debug.LogError("buff ==============  null");
                    continue;
                }

                // Buffs that are null or have no ext_list are skipped, so they never reach
                // BuffFactory.
                for (int k = 0; k < test.Count; k++)
                {
                    msg_EffectResultData b = new msg_EffectResultData();
                    if (test[k] == null) continue;
                    b.e_value = test[k]._idx;
                    b.e_type = 5;
                    if (test[k].ext_list == null) continue;
                    for (int l = 0; l < test[k].ext_list.Count; l++)
                    {
                        // Entries are only copied when the new result already owns an ext_list;
                        // otherwise it goes on with an empty or null list.
                        if (b == null || b.ext_list == null) continue;
                        b.ext_list.Add(test[k].ext_list[l]);
                    }
                    

                    // The target points at the hand card by its index and owner, so BuffFactory
                    // can find the card in that player's hand.
                    b.target = new TargetData();
                    b.target.pos = new PosData();
                    b.target.t_type = 1;
                    b.target.t_idx = h.index;
                    b.player_id = (int)p.player_id;
                    b.target.t_card_type = 1; //手牌

                    BuffFactory.CreateBuff(b); //Sync!

                }
            }
        }
    }
    /// <summary>
    /// 匹配成功入口
    /// </summary>
    /// <param name="_msgData">Message data.</param>
    void MSG_NOTIFY_START_MATCH(byte[] _msgData)
    {
        // The match-success payload is stored before the UI is told, so UI handlers can read it
        // through GetNotifyStartMatchData at once.
        startMatchReqMsg = GameSocketManager.ProtoBuf_Deserialize<StartMatchReqMsg>(_msgData);
        Messenger.Broadcast(MSG_UI.MSG_UI_START_MATCH_SUCCESS.ToString());
    }

    /// <summary>
    /// 匹配成功返回的自己数据
    /// </summary>
    StartMatchReqMsg startMatchReqMsg;

    /// <summary>
    /// Returns null until a match-success message has arrived.
    /// </summary>
    public StartMatchReqMsg GetNotifyStartMatchData()
    {
        return startMatchReqMsg;
    }

    /// <summary>
    /// 取消匹配
    /// </summary>
    /// <param name="_msgData">Message data.</param>
    void MSG_NOTIFY_CANCEL_MATCH(byte[] _msgData)
    {
        // Only relays the cancel to the UI; no room state is reset.
        Messenger.Broadcast(MSG_UI.MSG_UI_CANCLE_MATCH_SUCCESS.ToString());
    }

    void _debugLogPlayerDatas()
    {

    }

    /// <summary>
    /// 是否正在绘制卡牌
    /// </summary>
    public bool UI_DrawingCard_Self;

    public bool UI_DrawingCard_Oppo;
    bool _ui_UsingCard_Oppo;
    /// <summary>
    /// 是否存在预使用的卡牌
    /// </summary>
    public bool UI_ExistPreUseCard_Oppo;

    /// <summary>
    /// A plain wrapper over _ui_UsingCard_Oppo with no side effects on get or set.
    /// </summary>
    public bool UI_UsingCard_Oppo
    {
        get
        {
            return _ui_UsingCard_Oppo;
        }

        set
        {
            _ui_UsingCard_Oppo = value;
        }
    }

    /// <summary>
    /// Applies the round-begin draws and drops from ProxyBattle.NotifyRoundBeginMsg to each listed
    /// player and records each move for the UI.
    /// </summary>
    public void OnRoundBegin(uint playerId)
    {
        for (int i = 0; i < Singleton<ProxyBattle>.Instance.NotifyRoundBeginMsg.playerDatas.Count; i++)
        {
            List<HandCardData> addCards = Singleton<ProxyBattle>.Instance.NotifyRoundBeginMsg.playerDatas[i].addCards;
            List<HandCardData> dropCards = Singleton<ProxyBattle>.Instance.NotifyRoundBeginMsg.playerDatas[i].dropCards;
            uint entryPlayerId = Singleton<ProxyBattle>.Instance.NotifyRoundBeginMsg.playerDatas[i].player_id;
            for (int j = 0; j < addCards.Count; j++)
            {
                // The lookup and the move both use playerDatas[i].player_id, so each entry
                // resolves against its own player's cards.
                BattleCard TmpBattleCard = AllBattleCardAreasInfos[entryPlayerId].FindByIndex(addCards[j].index);
                // An unknown index is logged and a fresh card is built from the message data, so
                // the draw still appears.
                if (TmpBattleCard == null)
                {
                    RENMERIODebuger.LogError("警告，没有找到对应的卡牌index!");
                    TmpBattleCard = new BattleCard(entryPlayerId, addCards[j], Define.BattleCardAreaType.HandArea);
                }
                // The move is made before the record is added, so listeners of the broadcast see
                // the card already in its new area.
                HandleCard(Define.BattleCardAreaType.HandArea, Singleton<ProxyBattle>.Instance.NotifyRoundBeginMsg.playerDatas[i].player_id, TmpBattleCard, ChangeCardAreaType.PickCardToHand);
                AddCardFromToInfos(entryPlayerId, Define.BattleCardAreaType.CardHeap, Define.BattleCardAreaType.HandArea, TmpBattleCard, ChangeCardAreaType.PickCardToHand);
            }

            // Drops go to the graveyard and are recorded as coming from the card heap, whatever
            // area the card was in before.
            for (int j = 0; j < dropCards.Count; j++)
            {
                BattleCard TmpBattleCard = AllBattleCardAreasInfos[entryPlayerId].FindByIndex(dropCards[j].index);
                if (TmpBattleCard == null)
                {
                    RENMERIODebuger.LogError("警告，没有找到对应的卡牌index!");
                    TmpBattleCard = new BattleCard(entryPlayerId, dropCards[j], Define.BattleCardAreaType.New);
                }
                HandleCard(Define.BattleCardAreaType.MuChang, Singleton<ProxyBattle>.Instance.NotifyRoundBeginMsg.playerDatas[i].player_id, TmpBattleCard, ChangeCardAreaType.PickCardToDrop);
                AddCardFromToInfos(entryPlayerId, Define.BattleCardAreaType.CardHeap, Define.BattleCardAreaType.MuChang, TmpBattleCard, ChangeCardAreaType.PickCardToDrop);
            }


        }

    }

    /// <summary>
    /// 处理卡牌
    /// </summary>
    /// <param name="to">卡牌目标区域</param>
    /// <param name="playerId">玩家标识</param>
    /// <param name="battleCard">卡牌</param>
    /// <param name="type">变化类型</param>
    public void HandleCard(Define.BattleCardAreaType to, uint playerId, BattleCard battleCard, ChangeCardAreaType type)
    {

        // Change types strictly between 10 and 20 always send the card to MuChang, ignoring `to`;
        // every other type uses `to`.
        if (type > (ChangeCardAreaType)10 && type < (ChangeCardAreaType)20)
        {
            Define.BattleCardAreaType realFrom = Define.BattleCardAreaType.New;
            BattleCard tmpBattleCard = AllBattleCardAreasInfos[playerId].FindByIndex(battleCard.HandCardIndex);
            if (tmpBattleCard == null)
            {
                AllBattleCardAreasInfos[playerId].Add(battleCard, Define.BattleCardAreaType.MuChang);
            }
            else
            {
                AllBattleCardAreasInfos[playerId].Transfer(battleCard.HandCardIndex, Define.BattleCardAreaType.MuChang);
            }
        }
        else
        {
            // A card already tracked (matched by HandCardIndex) is moved; an unknown one is added.
            // FindByIndex never matches index 0, so a card with index 0 is always added.
            BattleCard tmpBattleCard = AllBattleCardAreasInfos[playerId].FindByIndex(battleCard.HandCardIndex);
            if (tmpBattleCard == null)
            {
                AllBattleCardAreasInfos[playerId].Add(battleCard, to);
            }
            else
            {
                AllBattleCardAreasInfos[playerId].Transfer(battleCard.HandCardIndex, to);
            }
        }
    }


    /// <summary>
    /// 手牌到墓场
    /// </summary>
    /// <param name="playerId">玩家标识</param> 
    /// <param name="cardId">卡ID</param>  
    /// <param name="index">卡索引</param>
    public void HandCardToMuChang(uint playerId, uint cardId, uint level, uint index)
    {
        // Transfer looks only outside MuChang, so a card already in the graveyard stays put and
        // only the counts refresh.
        AllBattleCardAreasInfos[playerId].Transfer(index, Define.BattleCardAreaType.MuChang);

        //如果是因为Empty骨牌的换牌处理 ，需要显示转化后的骨牌
        BattleCard tmpBattleCard = AllBattleCardAreasInfos[playerId].FindByIndex(index);
        // Passing 0 for cardId or level keeps the card's current identity; both must be non-zero
        // to reset it.
        if (cardId != 0 && level != 0 && tmpBattleCard != null)
        {
            tmpBattleCard.ResetCard(cardId, level);
        }
    }

    /// <summary>
    /// Puts a card into the graveyard; when the index is unknown, a new card with only the card id
    /// is created in MuChang.
    /// </summary>
    void AddToMuChang(uint playerId, uint cardIndex, int cardId)
    {
        if (AllBattleCardAreasInfos[playerId].FindByIndex(cardIndex) == null)
        {
            //如果没有则表示是卡组中不存在的卡
            HandCardData handCardData = new HandCardData();
            handCardData.cardid = (uint)cardId;
            BattleCard army = new BattleCard(playerId, handCardData, Define.BattleCardAreaType.MuChang);
            AllBattleCardAreasInfos[playerId].Add(army, Define.BattleCardAreaType.MuChang);

            // Transfer skips the MuChang list itself, so here it only refreshes counts unless
            // another area holds a card with this index.
            AllBattleCardAreasInfos[playerId].Transfer(cardIndex, Define.BattleCardAreaType.MuChang);

            return;
        }

        AllBattleCardAreasInfos[playerId].Transfer(cardIndex, Define.BattleCardAreaType.MuChang);
    }

    /// <summary>
    /// A negative card index means nothing is moved.
    /// </summary>
    public void OnHitDie(uint playerId, int cardIndex, int cardId)
    {
        if (cardIndex >= 0)
        {
            AddToMuChang(playerId, (uint)cardIndex, cardId);
        }
    }


    /// <summary>
    /// Swaps cards pairwise: idxs[i] goes back to the card heap and handCards[i] goes into the
    /// hand. handCards must be at least as long as idxs, or indexing throws.
    /// </summary>
    public void OnChangeHandCard(ResChangeHandCardMsg msg)

    {
        for (int i = 0; i < msg.idxs.Count; i++)
        {
            BattleCard battleCardIdx = Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[msg.player_id].FindByIndex(msg.idxs[i]);
            // Both lookups run before either move, so a pair whose two entries are the same card
            // ends in HandArea.
            BattleCard battleCardHandIdx = Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[msg.player_id].FindByIndex(msg.handCards[i].index);

            if (battleCardIdx != null)
            {
                Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[msg.player_id].Transfer(battleCardIdx.HandCardIndex, Define.BattleCardAreaType.CardHeap);
            }
            if (battleCardHandIdx != null)
            {
                Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[msg.player_id].Transfer(battleCardHandIdx.HandCardIndex, Define.BattleCardAreaType.HandArea);
            }
        }
    }

    /// <summary>
    /// Appends a move record and broadcasts the owner id so the UI can replay it. Throws
    /// KeyNotFoundException for a player without areas built by CreateBattleCards.
    /// </summary>
    public void AddCardFromToInfos(uint playerId, Define.BattleCardAreaType from, Define.BattleCardAreaType to, BattleCard battleCard, ChangeCardAreaType changeCardAreaType, object extParam = null)
    {
        CardFromToInfo cardFromToInfo = new CardFromToInfo(from, to, battleCard, changeCardAreaType, extParam);
        CardFromToInfos[playerId].Add(cardFromToInfo);
        Messenger.Broadcast<uint>(MSG_UI.MSG_UI_BATTLE_ADD_CARD_FROM_TO_INFOS.ToString(), playerId);
    }
}

/// <summary>
/// 指定玩家所有卡牌数据信息
/// </summary>
public class BattleCardAreasInfo
{
    /// <summary>
    /// Id whose BattleUIData entry every Add and Transfer writes counts into.
    /// </summary>
    public uint _playerId;
    /// <summary>
    /// 牌区域
    /// </summary>
    public Dictionary<Define.BattleCardAreaType, List<BattleCard>> AllBattleCards = new Dictionary<Define.BattleCardAreaType, List<BattleCard>>();

    /// <summary>
    /// Only these four areas exist; Add, Transfer targets and GetCount with any other area type,
    /// such as New, throw KeyNotFoundException.
    /// </summary>
    public BattleCardAreasInfo(uint playerId)
    {
        _playerId = playerId;
        AllBattleCards.Add(Define.BattleCardAreaType.HandArea, new List<BattleCard>());
        AllBattleCards.Add(Define.BattleCardAreaType.CardHeap, new List<BattleCard>());
        AllBattleCards.Add(Define.BattleCardAreaType.MuChang, new List<BattleCard>());
        AllBattleCards.Add(Define.BattleCardAreaType.BattleField, new List<BattleCard>());
    }

    /// <summary>
    /// 添加一张卡牌
    /// </summary>
    /// <param name="battleCard">卡牌</param>
    /// <param name="type">卡牌区域类型</param>
    public void Add(BattleCard battleCard, Define.BattleCardAreaType type)
    {
        // A card already in the target list is not added twice, but the counts below are still
        // refreshed. The card is not taken out of any other area it is in.
        if (!AllBattleCards[type].Contains(battleCard))
        {
            AllBattleCards[type].Add(battleCard);
            battleCard.AreaType = type;
        }

        // Requires a BattleUIData entry for this player, which _notifyBattleBegin and
        // CreateBattleCards create before cards are added.
        Singleton<ProxyBattle>.Instance.BattleUIDatas[_playerId].HandCardCount = AllBattleCards[Define.BattleCardAreaType.HandArea].Count;
        Singleton<ProxyBattle>.Instance.BattleUIDatas[_playerId].MuChangCount = AllBattleCards[Define.BattleCardAreaType.MuChang].Count;
        Singleton<ProxyBattle>.Instance.BattleUIDatas[_playerId].RemindCardCount = AllBattleCards[Define.BattleCardAreaType.CardHeap].Count;
    }

    /// <summary>
    /// Moves the first card with the given index from any other area into `type`. Index 0 never
    /// matches, and if nothing matches no card moves but the counts are still refreshed.
    /// </summary>
    public void Transfer(uint index, Define.BattleCardAreaType type)
    {
        bool isFind = false;
        BattleCard tmpBattleCard = null;
        foreach (KeyValuePair<Define.BattleCardAreaType, List<BattleCard>> item in AllBattleCards)
        {
            // The search stops at the first match, so if two areas hold the same index only one
            // card moves.
            if (isFind)
            {
                break;
            }
            // The target area is skipped, so a card already there is left in place.
            if (item.Key != type)
            {
                for (int i = 0; i < item.Value.Count; i++)
                {
                    if (item.Value[i].HandCardIndex == index && index > 0)
                    {
                        tmpBattleCard = item.Value[i];
                        item.Value.Remove(tmpBattleCard);
                        isFind = true;
                        break;

                    }
                }
            }
        }
        // A card moved into the target area takes on that area in AreaType.
        if (tmpBattleCard != null)
        {
            if (!AllBattleCards[type].Contains(tmpBattleCard))
            {
                AllBattleCards[type].Add(tmpBattleCard);
                tmpBattleCard.AreaType = type;
            }
        }
        else
        {
            //错误
        }
        // Counts are written back on every call, found or not, so the UI tracks the current list
        // sizes.
        Singleton<ProxyBattle>.Instance.BattleUIDatas[_playerId].HandCardCount = AllBattleCards[Define.BattleCardAreaType.HandArea].Count;
        Singleton<ProxyBattle>.Instance.BattleUIDatas[_playerId].MuChangCount = AllBattleCards[Define.BattleCardAreaType.MuChang].Count;
        Singleton<ProxyBattle>.Instance.BattleUIDatas[_playerId].RemindCardCount = AllBattleCards[Define.BattleCardAreaType.CardHeap].Count;
    }


    /// <summary>
    /// Searches all four areas in dictionary order and returns the first card whose HandCardIndex
    /// matches; index 0 always returns null.
    /// </summary>
    public BattleCard FindByIndex(uint index)
    {
        foreach (KeyValuePair<Define.BattleCardAreaType, List<BattleCard>> item in AllBattleCards)
        {
            for (int i = 0; i < item.Value.Count; i++)
            {
                if (item.Value[i].HandCardIndex == index && index > 0)
                {
                    return item.Value[i];
                }
            }
        }
        return null;
    }


    /// <summary>
    /// Returns the area holding the card, or New when the index is 0 or not found.
    /// </summary>
    public Define.BattleCardAreaType FindAreaTypeByIndex(uint index)
    {
        foreach (KeyValuePair<Define.BattleCardAreaType, List<BattleCard>> item in AllBattleCards)
        {
            for (int i = 0; i < item.Value.Count; i++)
            {
                if (item.Value[i].HandCardIndex == index && index > 0)
                {
                    return item.Key;
                }
            }
        }
        return Define.BattleCardAreaType.New;
    }

    /// <summary>
    /// 获取区域的牌数量
    /// </summary>
    /// <returns>The count.</returns>
    /// <param name="type">Type.</param>
    public int GetCount(Define.BattleCardAreaType type)
    {
        // Throws for an area type that was not created in the constructor.
        return AllBattleCards[type].Count;
    }

    public void IsMyAccountBattle()
    {

    }

}

/// <summary>
/// 牌变化信息
/// </summary>
public class CardFromToInfo
{
    /// <summary>
    /// Plain record of one card move, built by AddCardFromToInfos and kept per player in
    /// ProxyRoom.CardFromToInfos.
    /// </summary>
    public Define.BattleCardAreaType From;
    public Define.BattleCardAreaType To;
    public BattleCard BattleCard;
    public ChangeCardAreaType ChangeCardAreaType;
    public object ExtParam;

    /// <summary>
    /// Stores its arguments unchanged; ExtParam defaults to null when a move needs no extra data.
    /// </summary>
    public CardFromToInfo(Define.BattleCardAreaType from, Define.BattleCardAreaType to, BattleCard battleCard, ChangeCardAreaType changeCardAreaType, object extParam = null)
    {
        From = from;
        To = to;
        BattleCard = battleCard;
        ChangeCardAreaType = changeCardAreaType;
        ExtParam = extParam;
    }


}
