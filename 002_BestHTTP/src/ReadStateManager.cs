using System.Collections.Generic;
using MSG;

/// <summary>
/// 未读状态管理: keeps what is unread (red dots) by type and id. Changes are gathered and announced
/// once per frame from Update, which GameBehaviour ticks, with MSG_UI_UPDATE_READ_INFO.
/// </summary>
public class ReadStateManager : Singleton<ReadStateManager>
{
    public UnreadStateInfo UnreadStateInfo = new UnreadStateInfo();

    /// <summary>
    /// Unread private chats go under the type of the sender's relation: mutual follow (3), followed
    /// (1), anyone else a stranger.
    /// </summary>
    public static ReadStateType GetReadStateTypeByChat(int relation)
    {
        if (relation == (int)RelationShip.RS_Friend)
        {
            return ReadStateType.EachFriend;
        }
        if (relation == (int)RelationShip.RS_Fellow)
        {
            return ReadStateType.GuanZhu;
        }
        return ReadStateType.MoShengRen;
    }

    public override void Update()
    {
        base.Update();
        if (UnreadStateInfo.Dirty)
        {
            UnreadStateInfo.Dirty = false;
            Messenger.Broadcast(MSG_UI.MSG_UI_UPDATE_READ_INFO.ToString());
        }
    }

    /// <summary>
    /// A private chat from another player to this one is unread until its chat is opened.
    /// </summary>
    public void NewChat(msg_ChatData chatData)
    {
        if (chatData == null || chatData._type != (int)ChatType.CT_Player)
        {
            return;
        }
        int selfId = int.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        if (chatData.to_id != selfId || chatData.player_id == selfId)
        {
            return;
        }
        int relation = Singleton<ProxyFriend>.Instance.GetFriendRelation(chatData.player_id);
        UnreadStateInfo.AddNewInfo(GetReadStateTypeByChat(relation), chatData.player_id);
    }

    /// <summary>
    /// The player's relation changed: an unread chat of theirs moves to the matching type.
    /// </summary>
    public void UpdatePlayer(int playerId)
    {
        if (UnreadStateInfo.RemoveNewInfo(playerId))
        {
            int relation = Singleton<ProxyFriend>.Instance.GetFriendRelation(playerId);
            UnreadStateInfo.AddNewInfo(GetReadStateTypeByChat(relation), playerId);
        }
    }

    /// <summary>
    /// Drops every unread private chat, as after a full private chat sync.
    /// </summary>
    public void ClearChat()
    {
        UnreadStateInfo.Clear(ReadStateType.EachFriend);
        UnreadStateInfo.Clear(ReadStateType.GuanZhu);
        UnreadStateInfo.Clear(ReadStateType.MoShengRen);
    }
}

/// <summary>
/// Unread ids per type. An id is kept once per type; RemoveNewInfo drops it from every type.
/// </summary>
public class UnreadStateInfo
{
    private Dictionary<ReadStateType, List<int>> _infos = new Dictionary<ReadStateType, List<int>>();

    public bool Dirty;

    public void AddNewInfo(ReadStateType type, int id)
    {
        List<int> ids;
        if (!_infos.TryGetValue(type, out ids))
        {
            ids = new List<int>();
            _infos.Add(type, ids);
        }
        if (!ids.Contains(id))
        {
            ids.Add(id);
            Dirty = true;
        }
    }

    public bool RemoveNewInfo(int id)
    {
        bool removed = false;
        foreach (List<int> ids in _infos.Values)
        {
            removed |= ids.Remove(id);
        }
        Dirty |= removed;
        return removed;
    }

    public void Clear(ReadStateType type)
    {
        List<int> ids;
        if (_infos.TryGetValue(type, out ids) && ids.Count > 0)
        {
            ids.Clear();
            Dirty = true;
        }
    }

    /// <summary>
    /// Id 0 counts every unread id of the type; any other id counts 1 if it is unread.
    /// </summary>
    public int GetCount(ReadStateType type, int id)
    {
        List<int> ids;
        if (!_infos.TryGetValue(type, out ids))
        {
            return 0;
        }
        if (id == 0)
        {
            return ids.Count;
        }
        return ids.Contains(id) ? 1 : 0;
    }
}
