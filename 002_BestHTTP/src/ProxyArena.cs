/*
 * Client-side proxy for arena mode. It registers two socket handlers in Init and removes them in
 * Remove, sends player actions to the game server as protobuf messages, and keeps server state in
 * an ArenaModel that the getters read. MSG_SYNC_ARENA_DATA reloads that model from each sync. The
 * reward response is passed to AwardManager. Win-count awards come from a lookup table built on
 * first use from ArenaAwardConfig, keyed by config id modulo 100.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProxyArena : Singleton<ProxyArena>, IProxy
{
    private ArenaModel _arenaModel = new ArenaModel();
    /// <summary>
    /// DeafultArena loads arena id 1 on first access and caches it. A null lookup is retried on
    /// every access.
    /// </summary>
    private ArenaConfig.arena _arena = null;
    public ArenaConfig.arena DeafultArena
    {
        get
        {
            if (_arena == null)
            {
                _arena = ArenaConfig.FindarenaById(1);
            }
            return _arena;
        }
    }
    /// <summary>
    /// Maps a win count to its award. It stays null until the first GetAwardByWin call.
    /// </summary>
    private Dictionary<int, ArenaAward> _rewardItemDic;

    #region 基本操作
    /// <summary>
    /// base.Init runs before the listeners are added. Remove releases them, so the two calls must
    /// stay paired to avoid duplicate handlers.
    /// </summary>
    public override void Init()
    {
        base.Init();
        AddListener();
    }

    public override void Remove()
    {
        base.Remove();
        ReleaseListener();
    }

    public void AddListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_SYNC_ARENA_DATA, MSG_SYNC_ARENA_DATA);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_ARENA_GET_REWARD_RES, MSG_ARENA_GET_REWARD_RES);
    }

    public void ReleaseListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_SYNC_ARENA_DATA, MSG_SYNC_ARENA_DATA);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_ARENA_GET_REWARD_RES, MSG_ARENA_GET_REWARD_RES);
    }
    #endregion
    #region 接口
    public int GetCurState()
    {
        return _arenaModel.ArenaMsg.cur_state;
    }

    /// <summary>
    /// 获取当前三张牌
    /// </summary>
    /// <returns></returns>
    public List<Card> GetCurCards()
    {
        return _arenaModel.GetCurCards();
    }

    /// <summary>
    /// 获取替换的三张牌
    /// </summary>
    /// <returns></returns>
    public List<Card> GetAlternativeCards()
    {
        return _arenaModel.GetAlternativeCards();
    }

    /// <summary>
    /// 获取赢的次数
    /// </summary>
    /// <returns></returns>
    public int GetWinTimes()
    {
        return _arenaModel.ArenaMsg.win_times;
    }

    /// <summary>
    /// 获取继承了赢的次数
    /// </summary>
    /// <returns></returns>
    public int GetWinBackTimes()
    {
        // The count is read before RecordTimes runs, so the caller gets the value from before the
        // call. This getter therefore changes model state and is not a plain read.
        int times = _arenaModel.WinBackTimes;
        _arenaModel.RecordTimes();
        return times;
    }

    /// <summary>
    /// 获取失败次数
    /// </summary>
    /// <returns></returns>
    public int GetFailTimes()
    {
        return _arenaModel.ArenaMsg.lose_times;
    }

    /// <summary>
    /// 获取次数对应的奖励
    /// </summary>
    /// <param name="times"></param>
    /// <returns></returns>
    public ArenaAward GetAwardByWin(int times)
    {
        InitAwards();
        // Returns null for any win count that has no configured award.
        return _rewardItemDic.ContainsKey(times) ? _rewardItemDic[times] : null;
    }

    private void InitAwards()
    {
        if (_rewardItemDic == null)
        {
            _rewardItemDic = new Dictionary<int, ArenaAward>();
            foreach (var item in ArenaAwardConfig.GetDict().Values)
            {
                // For example, id 105 gives index 5. Ids 105 and 205 would collide: the second one
                // seen is skipped with an error log.
                int currIndex = GetAwardIndex(item.id);
                if (!_rewardItemDic.ContainsKey(currIndex))
                {
                    _rewardItemDic.Add(currIndex, new ArenaAward(item));
                }
                else
                {
                    RENMERIODebuger.LogError("配置key重复啦!");
                }
            }
        }
    }

    public int GetAwardIndex(int id)
    {
        // For example, 1012 % 100 = 12. A negative id gives a negative index.
        return id % 100;
    }
    #endregion
    #region 消息发送
    public void MSG_ENTER_ARENA_REQ()//进入竞技场
    {
        MSG.EmptyMsg msg = new MSG.EmptyMsg();
        GameSocketManager.Instance.SendMsg(MSG.MSG_TYPE.MSG_ENTER_ARENA_REQ, msg, GameSocketType.GameServer);
    }

    public void MSG_ARENA_CHOOSE_CARD_REQ(bool left)
    {
        //选择卡牌
        MSG.msg_IntValue msg = new MSG.msg_IntValue();
        // Left sends 0 and any other choice sends 2. This method never sends 1.
        msg._value = left ? 0 : 2;
        GameSocketManager.Instance.SendMsg(MSG.MSG_TYPE.MSG_ARENA_CHOOSE_CARD_REQ, msg, GameSocketType.GameServer);
    }

    public void MSG_ARENA_CHANGE_CARD_REQ(List<int> sourceCardIds, List<int> toCardIds)
    {
        //替换卡牌
        MSG.ArenaChangeCardReqMsg msg = new MSG.ArenaChangeCardReqMsg();
        // A null source list sends an empty src_list.
        if (sourceCardIds != null)
        {
            foreach (int cardId in sourceCardIds)
            {
                msg.src_list.Add(cardId);
            }
        }
        // change_one_card is set only when exactly one target id is given. Otherwise it keeps its
        // default, and extra ids are ignored.
        if (toCardIds != null && toCardIds.Count == 1)
        {
            msg.change_one_card = (toCardIds[0]);
        }
        GameSocketManager.Instance.SendMsg(MSG.MSG_TYPE.MSG_ARENA_CHANGE_CARD_REQ, msg, GameSocketType.GameServer);
    }

    public void MSG_ARENA_GET_REWARD_REQ()
    {
        //继续
        GameSocketManager.Instance.SendMsg(MSG.MSG_TYPE.MSG_ARENA_GET_REWARD_REQ, new MSG.EmptyMsg(), GameSocketType.GameServer);
    }

    public void MSG_ARENA_GIVE_UP_REQ()
    {
        //放弃
        GameSocketManager.Instance.SendMsg(MSG.MSG_TYPE.MSG_ARENA_GIVE_UP_REQ, new MSG.EmptyMsg(), GameSocketType.GameServer);
    }
    #endregion
    #region 消息接收

    private void MSG_SYNC_ARENA_DATA(byte[] _data)
    {
        MSG.SyncArenaMsg msg = GameSocketManager.ProtoBuf_Deserialize<MSG.SyncArenaMsg>(_data);
        // Each sync replaces the model state, so every getter reflects the latest server message.
        _arenaModel.Init(msg);
    }

    private void MSG_ARENA_GET_REWARD_RES(byte[] _data)
    {
        MSG.UseItemResMsg msg = GameSocketManager.ProtoBuf_Deserialize<MSG.UseItemResMsg>(_data);
        // The response is decoded as a UseItemResMsg and handed straight to AwardManager.
        Singleton<AwardManager>.Instance.Reward(msg);
    }
    #endregion
}
