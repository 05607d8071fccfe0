/*
 * Keeps the client's view of the player's social relations. Friend entries sit in a dictionary
 * keyed by player id, each with a relation code, and a separate list holds the latest search or
 * recommendation results. Init registers server-message handlers with MessageCenter and Remove
 * unregisters them, so the handlers run only between those two calls. A full sync replaces the
 * dictionary, while follow, unfollow and status replies edit single entries and then announce the
 * change through Messenger broadcasts. Request methods only send socket messages, and the store
 * changes when the matching reply arrives; the exception is fan entries, which are added locally
 * from chat or player views. FriendHelper supplies comparators that sort entries in descending
 * order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using MSG;

/// <summary>
/// 好友数据
/// </summary>
public class ProxyFriend : Singleton<ProxyFriend>, IProxy
{
    /// <summary>
    /// 好友数据
    /// </summary>
    Dictionary<int,msg_FriendData> _friendDatas=new Dictionary<int, msg_FriendData>();

    /// <summary>
    /// 搜索到的好友数据
    /// </summary>
    List<msg_FriendData> _searchFriends;

    /// <summary>
    /// 粉丝数量
    /// </summary>
    public int FansCount { get; private set; }

    /// <summary>
    /// 添加事件
    /// </summary>
    public void AddListener()
    {
        // Each handler is bound to its message type here. ReleaseListener must remove exactly the
        // same pairs, so any handler added here needs a matching removal there.
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_SYNC_FRIEND_LIST, MSG_SYNC_FRIEND_LIST);

        //推荐返回
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_RECOMMEND_FRIEND_RES, MSG_RECOMMEND_FRIEND_RES);
        //搜索返回
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_FIND_PLAYERS_RES, MSG_FIND_PLAYERS_RES);

        // Follow replies cover relation changes on existing entries as well as new follows;
        // MSG_FELLOW_FRIEND_RES tells the two apart.
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_FELLOW_FRIEND_RES, MSG_FELLOW_FRIEND_RES);

        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_UNFOLLOW_FRIEND_RES, MSG_UNFOLLOW_FRIEND_RES);

        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_LOOK_PLAYER_RES, MSG_LOOK_PLAYER_RES);

        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_RES_UPDATE_FRIEND, MSG_RES_UPDATE_FRIEND);

        // Error codes arrive on their own message type, separate from the reply that caused them.
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_FRIEND_ERROR_CODE, MSG_FRIEND_ERROR_CODE);
    }

    /// <summary>
    /// 移除事件
    /// </summary>
    public void ReleaseListener()
    {
        // Mirrors AddListener; without these removals the handlers would keep firing on this
        // singleton after Remove.
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_SYNC_FRIEND_LIST, MSG_SYNC_FRIEND_LIST);
        //推荐返回
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_RECOMMEND_FRIEND_RES, MSG_RECOMMEND_FRIEND_RES);
        //搜索返回
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_FIND_PLAYERS_RES, MSG_FIND_PLAYERS_RES);

        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_FELLOW_FRIEND_RES, MSG_FELLOW_FRIEND_RES);

        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_UNFOLLOW_FRIEND_RES, MSG_UNFOLLOW_FRIEND_RES);

        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_LOOK_PLAYER_RES, MSG_LOOK_PLAYER_RES);

        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_RES_UPDATE_FRIEND, MSG_RES_UPDATE_FRIEND);

        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_FRIEND_ERROR_CODE, MSG_FRIEND_ERROR_CODE);
    }

    public override void Init()
    {
        base.Init();
        // Handlers are registered after base.Init(), so they start receiving replies only once the
        // base setup has run.
        AddListener();
    }


    public override void Remove()
    {
        base.Remove();
        ReleaseListener();
    }


    /// <summary>
    /// 根据关系获取好友数据
    /// </summary>
    /// <param name="relation"></param>
    public List<msg_FriendData> GetFriendDataByType(int relation)
    {
        // The single relation is wrapped in a list so it uses the same filter shape as
        // GetFriendDatas. Unlike that method, entries whose is_online is not 1 are dropped.
        List<int> relations = new List<int>() { relation };
        List<msg_FriendData> friendDatas = new List<msg_FriendData>();
        if (_friendDatas != null && relations != null)
        {
            foreach (msg_FriendData friendData in _friendDatas.Values)
            {
                if (relations.Contains(friendData.relation) && friendData.is_online == 1)
                {
                    friendDatas.Add(friendData);
                }
            }
            // Only online entries remain, so FriendSort1 effectively orders them by player_dan and
            // then player_id, both descending.
            friendDatas.Sort(FriendHelper.FriendSort1);
        }
        return friendDatas;
    }

    /// <summary>
    /// Returns a new list of every entry whose relation is in relations, online or not, sorted by
    /// FriendSort1 so online entries come first. A null relations list yields an empty list. For
    /// example, relations {RS_Friend, RS_Fellow} with one offline friend and one online fellow
    /// returns the fellow first.
    /// </summary>
    public List<msg_FriendData> GetFriendDatas(List<int> relations)
    {
        List<msg_FriendData> friendDatas = new List<msg_FriendData>();
        if (_friendDatas != null && relations != null)
        {
            foreach (msg_FriendData friendData in _friendDatas.Values)
            {
                if (relations.Contains(friendData.relation))
                {
                    friendDatas.Add(friendData);
                }
            }
            friendDatas.Sort(FriendHelper.FriendSort1);
        }
        return friendDatas;
    }


    /// <summary>
    /// 天梯聊天添加粉丝列表数据
    /// </summary>
    /// <param name="chatData"></param>
    public void AddFansData(msg_ChatData chatData)
    {
        // The logged-in player's id is stored as a string and is parsed here so the sender can be
        // compared with it. The player is not added as their own fan.
        int playerId = int.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        // Existing entries are left untouched, so a known friend or followed player keeps their
        // relation instead of being turned into a fan.
        if (chatData.player_id != playerId && !_friendDatas.ContainsKey(chatData.player_id))
        {
            msg_FriendData friendData = new msg_FriendData();
            friendData.player_id = chatData.player_id;
            friendData.player_name = chatData.player_name;
            friendData.relation = (int)RelationShip.RS_Fans;
            // Marking the fan online lets it pass the is_online filter in GetFriendDataByType. A
            // zero player_dan places it after any entry with a higher player_dan in either
            // comparator.
            friendData.is_online = 1;
            friendData.player_icon = chatData.head_icon;
            friendData.player_border = chatData.head_frame;
            friendData.server_id = 0;
            friendData.player_dan = 0;
            // last_time takes the chat timestamp, which FriendSort2 uses as its second key.
            friendData.last_time = chatData.chat_time;
            AddFriendData(friendData);
        }
    }

    /// <summary>
    /// 查看玩家详情添加粉丝列表数据
    /// </summary>
    /// <param name="playerData"></param>
    public void AddFansData(msg_LookPlayerData playerData)
    {
        // Follows the same rules as the chat overload, except that last_time is 0. Under
        // FriendSort2 this fan therefore sorts after equally ranked fans added from chat with a
        // later time.
        int playerId = int.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id); ;
        if (playerData.player_id != playerId && !_friendDatas.ContainsKey(playerData.player_id))
        {
            msg_FriendData friendData = new msg_FriendData();
            friendData.player_id = playerData.player_id;
            friendData.player_name = playerData.player_name;
            friendData.relation = (int)RelationShip.RS_Fans;
            friendData.is_online = 1;
            friendData.player_icon = playerData.head_icon;
            friendData.player_border = playerData.head_frame;
            friendData.server_id = 0;
            friendData.player_dan = 0;
            friendData.last_time = 0;
            AddFriendData(friendData);
        }
    }

    /// <summary>
    /// Inserts or overwrites by player_id, so the newest data for a player replaces the old,
    /// relation included. UpdateFriendData differs: it keeps the stored relation.
    /// </summary>
    public void AddFriendData(msg_FriendData friendData)
    {
        if (!_friendDatas.ContainsKey(friendData.player_id))
        {
            _friendDatas.Add(friendData.player_id, friendData);
        }
        _friendDatas[friendData.player_id] = friendData;
    }

    public msg_FriendData GetFriendData(int playerId)
    {
        // Returns null for unknown ids; REQ_UnfellowFriend checks for that before reading the
        // name.
        return _friendDatas.ContainsKey(playerId) ? _friendDatas[playerId] : null;
    }

    /// <summary>
    /// Refreshes only players already in the store; unknown ids are ignored rather than added. The
    /// incoming object's relation is overwritten with the stored one, so a status update never
    /// changes a relationship.
    /// </summary>
    public void UpdateFriendData(msg_FriendData friendData)
    {
        if (!_friendDatas.ContainsKey(friendData.player_id))
        {
            return;
        }
        friendData.relation = _friendDatas[friendData.player_id].relation;
        _friendDatas[friendData.player_id] = friendData;
    }

    //获取好友数量
    public int GetFriendCount()
    {
        // Counts only RS_Friend entries; entries with any other relation, such as RS_Fans or
        // RS_Fellow, are not counted.
        int count = 0;
        if (_friendDatas != null)
        {
            foreach (msg_FriendData friendData in _friendDatas.Values)
            {
                if (friendData.relation == (int)RelationShip.RS_Friend)
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// 判断是否是好友
    /// </summary>
    /// <param name="playerId"></param>
    public bool IsFriend(int playerId)
    {
        // An unknown id gives RS_None from GetFriendRelation, so the result is false.
        return (int)RelationShip.RS_Friend == GetFriendRelation(playerId);
    }

    //查询好友关系
    public int GetFriendRelation(int playerId)
    {
        // Defaults to RS_None when no entry matches. The scan compares each value's player_id
        // instead of using the dictionary key. Every insert in this class keys entries by their
        // player_id, so at most one entry matches.
        int relation = (int)RelationShip.RS_None;
        foreach (var data in _friendDatas)
        {
            if (playerId == data.Value.player_id)
            {
                relation = (int)data.Value.relation;
            }
        }
        return relation;
    }

    public List<msg_FriendData> GetSearchFriends()
    {
        // Returns the stored list itself. It is null before any search or recommendation reply,
        // and after a reply that deserialized to null.
        return _searchFriends;
    }

    #region 数据清理
    /// <summary>
    /// 清理所有数据
    /// </summary>
    public void ClearAllDatas()
    {
        // Clears only the search results. The friend dictionary and FansCount stay until the next
        // sync replaces them.
        if(_searchFriends!=null)
        _searchFriends.Clear();
    }
    #endregion

    #region 好友请求

    //请求推荐好友
    public void REQ_RecommendFriend()
    {
        EmptyMsg emptyMsg = new EmptyMsg();
        // No payload is needed. The reply arrives in MSG_RECOMMEND_FRIEND_RES and replaces the
        // search results.
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_RECOMMEND_FRIEND_REQ, emptyMsg, GameSocketType.GameServer);
    }

    //请求搜索好友
    public void REQ_SearchFriend(string keyWord)
    {
        msg_StringValue stringMsg = new msg_StringValue();
        stringMsg._value = keyWord;
        // Results arrive in MSG_FIND_PLAYERS_RES and go into the same list as recommendations, so
        // a later reply of either kind replaces the earlier one.
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_FIND_PLAYERS_REQ, stringMsg, GameSocketType.GameServer);
    }

    //请求关注好友
    public void REQ_FellowFriend(int fellowID)
    {
        msg_IntValue intMsg = new msg_IntValue();
        intMsg._value = fellowID;

        // The store is not changed here; MSG_FELLOW_FRIEND_RES adds or updates the entry when the
        // server answers.
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_FELLOW_FRIEND_REQ, intMsg, GameSocketType.GameServer);
    }

    //请求取消关注好友
    public void REQ_UnfellowFriend(int unfellowID)
    {
        // The name is looked up before the dialog so the confirmation text can name the player; an
        // unknown id gives an empty name.
        string playerName=GetFriendData(unfellowID)!=null?GetFriendData(unfellowID).player_name:string.Empty;

        // The unfollow request is sent only if the player confirms; cancelling sends nothing.
        TooltipUI.Instance.OpenOKCancelTooltip(string.Format(TextUtil.Cancel_Attention,playerName), TextUtil.OK, TextUtil.Cancel, delegate()
        {
            msg_IntValue intMsg = new msg_IntValue();
            intMsg._value = unfellowID;
            GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_UNFOLLOW_FRIEND_REQ, intMsg, GameSocketType.GameServer);
        });
    }

    //请求更新看详情数据
    public void MSG_LOOK_PLAYER_REQ(int playerid)
    {
        msg_IntValue intMsg = new msg_IntValue();
        intMsg._value = playerid;

        // MSG_LOOK_PLAYER_RES rebroadcasts the answer without storing it.
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_LOOK_PLAYER_REQ, intMsg, GameSocketType.GameServer);
    }

    #endregion

    #region 服务器返回

    /// <summary>
    /// 同步好友数据
    /// </summary>
    void MSG_SYNC_FRIEND_LIST(byte[] _data)
    {
        var syncLogin = GameSocketManager.ProtoBuf_Deserialize<SyncFriendMsg>(_data);

        // Clearing first makes the sync the full truth: entries missing from the list are dropped,
        // including fans added locally.
        _friendDatas.Clear();

        if (syncLogin._list != null)
        {
            for (int i = 0; i < syncLogin._list.Count; i++)
            {
                AddFriendData(syncLogin._list[i]);
            }
        }
        // FansCount comes from the message field, not from counting RS_Fans entries, and it is set
        // even when the list is null.
        FansCount = syncLogin.fans_num;
    }


    /// <summary>
    /// 天梯推荐好友返回
    /// </summary>
    /// <param name="_data"></param>
    void MSG_RECOMMEND_FRIEND_RES(byte[] _data)
    {
        var msgList = GameSocketManager.ProtoBuf_Deserialize<MSG.msg_RecommendList>(_data);

        // A null message stores null, so GetSearchFriends can return null after this.
        _searchFriends = msgList == null ? null : msgList._list;

        // Recommendation and search replies raise the same event, so listeners read
        // GetSearchFriends and cannot tell which request was answered.
        Messenger.Broadcast(MSG_FRIEND.MSG_FRIEND_SEARCH.ToString());
    }

    /// <summary>
    /// 天梯搜索好友返回
    /// </summary>
    /// <param name="_data"></param>
    void MSG_FIND_PLAYERS_RES(byte[] _data)
    {
        var msgList = GameSocketManager.ProtoBuf_Deserialize<MSG.msg_LikeNamePlayer>(_data);
        _searchFriends = msgList == null ? null : msgList.likeNamePlayers;

        Messenger.Broadcast(MSG_FRIEND.MSG_FRIEND_SEARCH.ToString());

    }

    //关注好友
    void MSG_FELLOW_FRIEND_RES(byte[] _data)
    {
        // The reply carries the full entry with its new relation.
        var friendData = GameSocketManager.ProtoBuf_Deserialize<MSG.msg_FriendData>(_data);
        if (friendData == null)
        {   
            return;
        }

        //前关系
        RelationShip preRs = RelationShip.RS_None;
        if (_friendDatas.ContainsKey(friendData.player_id))
        {
            // The previous relation must be read before AddFriendData overwrites the entry,
            // because the branches below compare the old relation with the new one.
            preRs = (RelationShip)_friendDatas[friendData.player_id].relation;
        }

        AddFriendData(friendData);

        //从无变关注
        if (preRs == RelationShip.RS_None)
        {
            // For a player who was not in the store, a chat message with the AttentionTip text is
            // sent to them from the logged-in player. It uses the current time and the player's
            // own head frame and icon, with fixed fallback ids when either is zero.
            Singleton<ProxyChat>.Instance.REQ_Chat(int.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id),
                Singleton<ProxyUser>.Instance.SyncCharMsg.name, ChatType.CT_Player, TextUtil.AttentionTip, friendData.player_id,
                (uint)Singleton<ProxyLogin>.Instance.GetTotalSeconds(),
                Singleton<ProxyUser>.Instance.SyncCharMsg.head_frame == 0 ? 10001 : Singleton<ProxyUser>.Instance.SyncCharMsg.head_frame,
                Singleton<ProxyUser>.Instance.SyncCharMsg.icon == 0 ? 100001 : Singleton<ProxyUser>.Instance.SyncCharMsg.icon
                , GameSocketType.GameServer);

            // MSG_FRIEND_ADD is raised only for new entries; an existing entry raises
            // MSG_FRIEND_RELATION_UPDATE instead.
            Messenger.Broadcast<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), friendData);


            // This reads the entry just stored, so it equals friendData.relation. The success tip
            // shows only when the new relation is RS_Fellow.
            int relation = Singleton<ProxyFriend>.Instance.GetFriendRelation(friendData.player_id);

            if (relation == (int)RelationShip.RS_Fellow)
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.FriendAttentionSucess);
            }
        }
        else
        {
            Messenger.Broadcast<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_RELATION_UPDATE.ToString(), friendData);
        }

        // Read state is refreshed only when the relation actually changed, compared with the value
        // captured before the overwrite.
        if (preRs != (RelationShip)friendData.relation)
        {
            Singleton<ReadStateManager>.Instance.UpdatePlayer(friendData.player_id);
        }
    }

    //取消关注
    void MSG_UNFOLLOW_FRIEND_RES(byte[] _data)
    {
        var msg = GameSocketManager.ProtoBuf_Deserialize<MSG.msg_IntValue>(_data);

        // The reply carries only the player id.
        int removeID = msg._value;

        // Ids not in the store are ignored, so they get no remove event, no chat cleanup and no
        // read-state update.
        if (_friendDatas.ContainsKey(removeID))
        {
            MSG.msg_FriendData data=_friendDatas[removeID];

            // The entry is removed before the broadcast, so listeners receive the removed data
            // while the store no longer holds it.
            _friendDatas.Remove(removeID);

            Messenger.Broadcast<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(),data);

            // Chat data with that player is dropped along with the relation.
            Singleton<ProxyChat>.Instance.RemoveChatData(removeID);

            Singleton<ReadStateManager>.Instance.UpdatePlayer(removeID);
        }
    }

    //看详情
    void MSG_LOOK_PLAYER_RES(byte[] _data)
    {
        var msg = GameSocketManager.ProtoBuf_Deserialize<MSG.msg_LookPlayerData>(_data);

        // Player details go straight to listeners and nothing is stored here; AddFansData has an
        // overload that takes this same type.
        Messenger.Broadcast<MSG.msg_LookPlayerData>(MSG_FRIEND.MSG_FRIEND_GET_DATA.ToString(), msg);
    }

    //更新好友状态
    void MSG_RES_UPDATE_FRIEND(byte[] _data)
    {
        // UpdateFriendData drops status updates for unknown players, but the broadcast below still
        // goes out for them.
        var msg = GameSocketManager.ProtoBuf_Deserialize<MSG.msg_FriendData>(_data);
        if (msg == null)
        {    
            return;
        }

        //本地数据也更新
        UpdateFriendData(msg);

        Messenger.Broadcast<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_UPDATE_STATE.ToString(), msg);
    }

    /// <summary>
    /// 错误码
    /// </summary>
    /// <param name="_data"></param>
    void MSG_FRIEND_ERROR_CODE(byte[] _data)
    {
        var msg = GameSocketManager.ProtoBuf_Deserialize<MSG.msg_IntValue>(_data);
        // Only code 7 opens a tooltip; every other code is ignored.
        if (msg._value == 7)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.Chat_Follow_Max);
        }
    }

    #endregion

    // 返回好友数据列表
    public List<msg_FriendData> GetAllFreinds()
    {
        // ToList copies the values into a new list, so callers can change the list without
        // touching the store. The entry objects themselves are shared.
        return _friendDatas.Values.ToList();
    }
}

/// <summary>
/// Comparators for List.Sort that order friend entries in descending order, with tie-breaks.
/// </summary>
public static class FriendHelper
{
    /// <summary>
    /// Puts online entries first (is_online descending), then higher player_dan, then higher
    /// player_id. Each CompareTo swaps its arguments to get descending order: for A with is_online
    /// 1 and B with 0, 0.CompareTo(1) is -1, so A sorts before B.
    /// </summary>
    public static int FriendSort1(msg_FriendData data1, msg_FriendData data2)
    {
        int result = data2.is_online.CompareTo(data1.is_online);
        if (result == 0)
        {
            result = data2.player_dan.CompareTo(data1.player_dan);
        }
        if (result == 0)
        {
            result = data2.player_id.CompareTo(data1.player_id);
        }
        return result;
    }

    /// <summary>
    /// Ignores online state: higher player_dan comes first, then the more recent last_time, then
    /// the higher player_id.
    /// </summary>
    public static int FriendSort2(msg_FriendData data1, msg_FriendData data2)
    {
        int result = data2.player_dan.CompareTo(data1.player_dan);
        if (result == 0)
        {
            result = data2.last_time.CompareTo(data1.last_time);
        }
        if (result == 0)
        {
            result = data2.player_id.CompareTo(data1.player_id);
        }
        return result;
    }
}
