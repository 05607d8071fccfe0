/*
 * Keeps the client's chat state in memory and answers chat queries from the UI. Socket handlers
 * registered through MessageCenter append incoming chat records to a main list. Query methods
 * filter that list by chat type, by conversation partner and by a local list of reported players.
 * GM chat runs on its own path: BestHTTP POST requests send or fetch messages from web endpoints
 * built in InitUrl. Each successful JSON reply, and each GM string from the socket, is turned into
 * a msg_ChatData by CloneChatData and stored in a separate list. Init must run to subscribe the
 * handlers, InitUrl must run before the HTTP calls, and each single stored message is announced to
 * the UI through Messenger.
 */
using UnityEngine;
using System.Collections.Generic;
using MSG;
using System;
using BestHTTP;
using LitJson;

/// <summary>
/// Chat代理类
/// </summary>
public class ProxyChat : Singleton<ProxyChat>,IProxy
{
    /// <summary>
    /// Set by InitUrl to one minute before the current local time.
    /// </summary>
    private DateTime oldTime;
    /// <summary>
    /// 聊天数据
    /// </summary>
    private List<msg_ChatData> _chatDatas = new List<msg_ChatData>();

    /// <summary>
    /// 聊天数据 GM
    /// </summary>
    private List<msg_ChatData> _chatGMs = new List<msg_ChatData>();

    /// <summary>
    /// Player ids added by Report; messages from these senders are hidden only from the area and
    /// world results of GetLastChatData and GetChatDatas, and ClearAllDatas does not empty this
    /// list.
    /// </summary>
    private List<int> blackIds = new List<int>();

    /// <summary>
    /// 玩家Url
    /// </summary>
    private string GM_chat_url = string.Empty;

    /// <summary>
    /// 全服聊天 服务器存储数据 （php）
    /// </summary>
    private string phpGMChatUrl = string.Empty;

    public ProxyChat()
    {
    }

    /// <summary>
    /// Base setup runs first, then the three socket handlers are subscribed; Remove releases them
    /// after base teardown.
    /// </summary>
    public override void Init()
    {
        base.Init();
        this.AddListener();
    }

    public override void Remove()
    {
        base.Remove();
        this.ReleaseListener();
    }


    public void AddListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_SYNC_CHAT_RECORD,new Callback_NetMessage_Handle(this.MSG_SYNC_CHAT_RECORD));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_RES_CHAT_DATA,new Callback_NetMessage_Handle(this.MSG_RES_CHAT_DATA));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_GM_CHAT_RES, new Callback_NetMessage_Handle(this.MSG_GM_CHAT_RES));
    }

    public void ReleaseListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_SYNC_CHAT_RECORD, new Callback_NetMessage_Handle(this.MSG_SYNC_CHAT_RECORD));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_RES_CHAT_DATA, new Callback_NetMessage_Handle(this.MSG_RES_CHAT_DATA));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_GM_CHAT_RES, new Callback_NetMessage_Handle(this.MSG_GM_CHAT_RES));
    }

    #region global chat
    /// <summary>
    /// 初始化 全服聊天的userlr
    /// </summary>
    public void InitUrl()
    {
        // Both endpoints are built on the dynamic web address from GameConfigInfo; until this runs
        // both URLs stay empty, so GetPHPChatDatas returns early and httpGM_chatSend has no
        // address to post to.
        GM_chat_url = GameConfigInfo.Instance.DynmaticWebIp() + "publish_gmChat.php";
        phpGMChatUrl = GameConfigInfo.Instance.DynmaticWebIp() + "res_gmChat.php";
        oldTime = DateTime.Now.AddMinutes(-1);
    }

    /// <summary>
    /// 发送全服聊天
    /// </summary>
    public void httpGM_chatSend(string dynamicStr, int Type = 1)
    {
        // Posts the sender id, the word-filtered text and the type as form fields; the reply goes
        // to _httpSendChaSendback, which stores the text echoed back by the server rather than the
        // text passed in here.
        string url = GM_chat_url;

        HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Post, _httpSendChaSendback);
        request.AddField("player_id", Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        request.AddField("chat_content", ToolUtils.FilterWord(dynamicStr));
        request.AddField("type", Type + "");

        request.Send();
    }

    private void _httpSendChaSendback(HTTPRequest originalRequest, HTTPResponse response)
    {
        // A null response means the request produced no reply; the handler then stores nothing and
        // shows nothing.
        if (response == null)
        {
            return;
        }
        // The body is passed through UnicodeToString before JSON parsing; only return_code 0 is
        // acted on, and any other code is dropped without feedback to the player.
        string resultStr = ToolUtils.UnicodeToString(response.DataAsText);
        JsonData data = JsonMapper.ToObject(resultStr);

        int result = (int)data["return_code"];

        if (result == 0)
        {
            string chatContent = (string)data["chat_content"];
            // The confirmed text is recorded as the player's own GM-channel message (isGM false),
            // so it shows with the player's name and avatar; after that a confirmation tooltip
            // opens.
            CloneChatData(chatContent, false);
            TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, LanguageConfig.Get("B1578"), TextUtil.OK, null);
        }
    }

    /// <summary>
    /// 服务器get全服聊天信息列表 (php)
    /// </summary>
    public void GetPHPChatDatas()
    {
        string url = phpGMChatUrl;
        // The URL is empty until InitUrl has run; returning here skips the request instead of
        // building a Uri from an empty string.
        if (string.IsNullOrEmpty(url))
        {
            return;
        }

        //请求数据
        HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Post, _httpGetChatSendback);
        request.AddField("player_id", Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);

        request.Send();
    }

    private void _httpGetChatSendback(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response == null)
        {
            return;
        }
        string resultStr = ToolUtils.UnicodeToString(response.DataAsText);
        JsonData data = JsonMapper.ToObject(resultStr);

        int result = (int)data["return_code"];

        if (result == 0)
        {
            GMChatData chatData = new GMChatData();
            if (null != _chatGMs)
            {
                //遍历列表
                for (int i = 0; i < data["chat_list"].Count; i++)
                {
                    // Each chat_list entry is re-serialized and mapped onto GMChatData and then
                    // appended to whatever _chatGMs already holds. is_gm_res must parse as an
                    // integer, and only the value 1 marks a GM reply, which CloneChatData stores
                    // under the entry's gm_name.
                    chatData = JsonMapper.ToObject<GMChatData>(data["chat_list"][i].ToJson());
                    bool isRes = int.Parse(chatData.is_gm_res) == 1 ? true : false;
                    string content = chatData.chat_content;
                    CloneChatData(content, isRes, chatData);
                }
            } 
        }
    }



    #endregion

    /// <summary>
    /// Walks from the end of the list, so the most recently added message of the given type is
    /// returned. For area and world chat, messages from reported players are skipped and the next
    /// older one is taken. Returns null when nothing matches.
    /// </summary>
    public msg_ChatData GetLastChatData(ChatType chatType)
    {
        bool isPublic = IsPublicChat((int)chatType);
        msg_ChatData msg = null;
        for (int i = _chatDatas.Count - 1; i >= 0; i--)
        {
            if (_chatDatas[i]._type == (int)chatType)
            {
                if (isPublic)
                {
                    if (blackIds.Contains(_chatDatas[i].player_id))
                    {
                        continue;
                    }
                }
                msg = _chatDatas[i];
                break;
            }
        }
        return msg;
    }
    /// <summary>
    /// Messages the local player sent never count; for any other sender the result is true when
    /// ProxyFriend returns relation 0 or 2.
    /// </summary>
    public bool IsMoShengRen(msg_ChatData chatData)
    {
        if (chatData.player_id == Int32.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id))
        {
            return false;
        }

        int relation = Singleton<ProxyFriend>.Instance.GetFriendRelation(chatData.player_id);
        bool isMoshphone = (relation == 0 || relation == 2);
        return isMoshphone;
    }

    /// <summary>
    /// Appends the records in their received order through the single-record overload.
    /// </summary>
    private void _addChatData(List<msg_ChatData> chatDatas)
    {
        for (int i = 0, size = chatDatas.Count; i < size; i++)
        {
            _addChatData(chatDatas[i]);
        }
    }

    private void _addChatData(msg_ChatData chatData)
    {
        _chatDatas.Add(chatData);

        // Private messages (type 5) are also handed to ProxyFriend.AddFansData as they are stored.
        if (chatData._type == 5)
        {//私聊
            Singleton<ProxyFriend>.Instance.AddFansData(chatData);
        }
    }

    /// <summary>
    /// 删除与某个人的聊天记录
    /// </summary>
    /// <param name="playerId">玩家iD</param>
    public void RemoveChatData(int playerId)
    {
        // Iterates backwards so RemoveAt does not shift later entries past the index. Private
        // messages sent by that player or to that player are removed.
        for (int i = _chatDatas.Count - 1; i >= 0; i--)
        {
            if (_chatDatas[i]._type == 5 && (_chatDatas[i].player_id == playerId || _chatDatas[i].to_id == playerId))
            {
                _chatDatas.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// 获取聊天记录
    /// </summary>
    /// <returns>The player ids.</returns>
    public List<int> GetPlayerIds()
    {
        // Collects the distinct senders of private messages, skipping the local player, in
        // first-seen order. Only player_id is read, so a partner who has only received messages
        // from the local player is not listed. Example: records from 7, self, 9, 7 give [7, 9].
        List<int> playerIds = new List<int>();
        int self_id = Int32.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        for (int i = 0, size = _chatDatas.Count; i < size; i++)
        {
            if (_chatDatas[i]._type == 5)//私聊
            {
                int id = _chatDatas[i].player_id;
                if (!playerIds.Contains(id) && id != self_id)
                {
                    playerIds.Add(id);
                }
            }
        }
        return playerIds;
    }

    /// <summary>
    /// 获得聊天记录
    /// </summary>
    /// <returns>The chat datas.</returns>
    /// <param name="chatType">Chat type.</param>
    /// <param name="toId">If set to <c>true</c> is to identifier.</param>
    public List<msg_ChatData> GetChatDatas(int chatType, int toId)
    {
        // Works in two modes. With toId above 0 it returns only the conversation between the local
        // player and toId, in either direction, with no report filtering. With toId of 0 or below
        // it returns every message of the type, dropping reported senders for area and world chat.
        // Example: a private type with toId 9 and self 3 keeps 3→9 and 9→3 but not 9→4.
        List<msg_ChatData> chatDatas = new List<msg_ChatData>();
        int self_id = Int32.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        for (int i = 0, size = _chatDatas.Count; i < size; i++)
        {
            if (_chatDatas[i]._type == chatType)
            {
                if (toId > 0)
                {
                    if (IsMyChat(_chatDatas[i], self_id, toId))
                    {
                        chatDatas.Add(_chatDatas[i]);
                    }
                }
                else
                {
                    if (IsPublicChat(chatType))//公共
                    {
                        if (blackIds.Contains(_chatDatas[i].player_id))
                        {
                            continue;
                        }
                    }
                    chatDatas.Add(_chatDatas[i]);
                }
            }
        }
        return chatDatas;
    }

    /// <summary>
    /// 获得GM聊天记录
    /// </summary>
    /// <returns>The chat datas.</returns>
    public List<msg_ChatData> GetChatDatasGM()
    {
        // Returns the internal list itself, so ClearAllDatas also empties the list that any caller
        // is holding.
        return _chatGMs;
    }

    public bool IsMyChat(msg_ChatData chatData,int toId)
    {
        // Fills in the local player's id, parsed from the login data's string player_id.
        int self_id = Int32.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        return IsMyChat(chatData,self_id,toId);
    }

    public bool IsMyChat(msg_ChatData chatData, int playerId1, int playerId2)
    {
        // Matches either direction of a two-party exchange, and any id of 0 or less makes the
        // result false. Example: a record from 7 to 9 matches both (7, 9) and (9, 7).
        return playerId1 > 0 && playerId2 > 0 &&
        ((chatData.player_id == playerId1 && chatData.to_id == playerId2)
        || (chatData.player_id == playerId2 && chatData.to_id == playerId1));
    }

    public bool IsPublicChat(int type)
    {
        // Only area and world chat count as public, so only these types are subject to the report
        // list.
        return (type == (int)ChatType.CT_Area 
            || type == (int)ChatType.CT_World);
    }

    public void Report(int playerId)
    {
        // Keeps the report list free of duplicates; no method here removes an id from it.
        if (!blackIds.Contains(playerId))
        {
            blackIds.Add(playerId);
        }
    }

    public void ClearAllDatas()
    {
        // Empties both chat lists; the report list stays as it is.
        _chatDatas.Clear();
        _chatGMs.Clear();
    }

    public void ClearTeamDatas()
    {
        // Drops only team messages from the main list and leaves the GM list untouched.
        _chatDatas.RemoveAll((msg_ChatData j) => { return j._type == (int)ChatType.CT_Team; });
    }

    public void REQ_Chat(int player_id, string name, ChatType chattype, string content, int to_id, uint chat_time, int headFrame,int icon, GameSocketType gameSocketTyp = GameSocketType.GameServer)
    {
        // Packs the arguments into a msg_ChatData and sends it over the chosen socket, GameServer
        // by default; nothing is added to the local lists here.
        msg_ChatData msgData = new msg_ChatData();
        msgData.player_id = player_id;
        msgData.player_name = name;
        msgData._centent = content;
        msgData._type = (int)chattype;
        msgData.to_id = to_id;
        msgData.chat_time = chat_time;
        msgData.head_frame = headFrame;
        msgData.head_icon = icon;
        //发送协议
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_CHAT_REQ, msgData, gameSocketTyp);
    }

    private void MSG_SYNC_CHAT_RECORD(byte[] _data)
    {
        SyncChatRecordMsg resultsMsg = GameSocketManager.ProtoBuf_Deserialize<SyncChatRecordMsg>(_data);
        // Appends the whole batch; a batch tagged as player chat also calls
        // ReadStateManager.ClearChat.
        _addChatData(resultsMsg.chat_list);
        if (resultsMsg._type == (int)ChatType.CT_Player)
        {
            Singleton<ReadStateManager>.Instance.ClearChat();
        }
    }

    private void MSG_RES_CHAT_DATA(byte[] _data)
    {
        msg_ChatData updateMsg = GameSocketManager.ProtoBuf_Deserialize<msg_ChatData>(_data);
        // Stores the message, passes it to ReadStateManager.NewChat, then broadcasts it to the UI.
        // Battle emoji messages get a second, emoji-specific broadcast.
        _addChatData(updateMsg);

        Singleton<ReadStateManager>.Instance.NewChat(updateMsg);

        Messenger.Broadcast<MSG.msg_ChatData>(MSG_UI.MSG_UI_RES_ONE_CHAT.ToString(), updateMsg);
        if (updateMsg._type == (int)ChatType.CT_Battle_emoji)
        {
            Messenger.Broadcast<MSG.msg_ChatData>(MSG_UI.MSG_UI_RES_EMOJI_CHAT.ToString(), updateMsg);
        }
    }

    private void MSG_GM_CHAT_RES(byte[] data)
    {
        msg_StringValue stringMsg = GameSocketManager.ProtoBuf_Deserialize<msg_StringValue>(data);
        // A socket GM reply carries only text, so it is stored with the default name "GM" and the
        // default frame and icon.
        CloneChatData(stringMsg._value, true);
    }

    public void CloneChatData(string content, bool isGM = false, GMChatData data = null)
    {
        msg_ChatData chatData = new msg_ChatData();
        // For GM messages the sender id is 0, and the name is the entry's gm_name when an entry is
        // passed, or "GM" otherwise. For other messages the id, name, frame and icon come from the
        // local player. Every record gets the GM type, to_id 0 and the current seconds from
        // ProxyLogin.
        chatData.player_id = isGM ? 0:Int32.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        chatData.player_name = isGM ? (data == null) ? "GM":data.gm_name:Singleton<ProxyUser>.Instance.SyncCharMsg.name;
        chatData._centent = content;
        chatData._type = (int)ChatType.CT_GM;
        chatData.to_id = 0;
        chatData.chat_time =(uint)Singleton<ProxyLogin>.Instance.GetTotalSeconds();
        chatData.head_frame = isGM ? 10001 :Singleton<ProxyUser>.Instance.SyncCharMsg.head_frame;//默认头像框
        chatData.head_icon = isGM ? 1001:Singleton<ProxyUser>.Instance.SyncCharMsg.icon;//默认Icon

        // The message is stored only in the GM list, not in _chatDatas, but it is announced
        // through the same UI event as ordinary incoming chat.
        _chatGMs.Add(chatData);
        Messenger.Broadcast<MSG.msg_ChatData>(MSG_UI.MSG_UI_RES_ONE_CHAT.ToString(), chatData);
    }
}

/// <summary>
/// Shape of one entry in the web reply's chat_list. Every field is a string as mapped by LitJson;
/// is_gm_res is parsed as an integer, and the value 1 marks a GM reply.
/// </summary>
public class GMChatData
{
    /// <summary>
    /// 玩家id
    /// </summary>
    public string player_id;
    /// <summary>
    /// 聊天内容
    /// </summary>
    public string chat_content;
    /// <summary>
    /// gm 名称
    /// </summary>
    public string gm_name;
    /// <summary>
    /// 是否为gm回复的聊天记录 0是
    /// </summary>
    public string is_gm_res;

}
