/*
 * Shows a scrolling chat log for one chat type and, for type 5, one partner, stacking pooled items
 * top to bottom by their running height. SetData checks whether the type or partner changed. If
 * so, it loads the list from ProxyChat, or the GM list when the toggle is 3, returns all items to
 * the pool and rebuilds. Live messages arrive through the messenger at OnResOneChat, are filtered
 * against the current type or partner, and are appended below the existing items. Text is sent
 * through ProxyChat, while card-group shares go out as a socket message with share_type 1.
 * SendGM_Msg must run before SetData for the toggle to choose the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MSG;

public class ChatPanel : UISinglePanel
{
    /// <summary>
    /// The list backing the view. It is null until SetData's reload branch runs, and UpdateUI
    /// iterates it without a check.
    /// </summary>
    private List<msg_ChatData> _datas;
    
    /// <summary>
    /// 滚动组件
    /// </summary>
    public ScrollRect ScrollRect;
    /// <summary>
    /// Item父节点
    /// </summary>
    public RectTransform Content;
    /// <summary>
    /// Item父节点的Transform
    /// </summary>
    public Transform ChatItemParent;
    /// <summary>
    /// 输入框
    /// </summary>
    public InputField InputField;
    /// <summary>
    /// 好友信息Item
    /// </summary>
    public FriendInfoItem FriendInfoItem;
    /// <summary>
    /// 间距
    /// </summary>
    [Header("高度间距")]
    public int HeightSpacing = 5;
    /// <summary>
    /// Spawns items by prefab name. UnSpawn gives every item back and then clears the pool.
    /// </summary>
    private ItemPool _itemPool = new ItemPool();
    /// <summary>
    /// 聊天内容Item列表
    /// </summary>
    private List<ChatItem> _chatItems = new List<ChatItem>();


    /// <summary>
    /// 聊天类型
    /// </summary>
    private int _chatType;
    /// <summary>
    /// 主角的ID
    /// </summary>
    private int _playerId;
    /// <summary>
    /// 好友的ID
    /// </summary>
    private int _toId;

    /// <summary>
    /// 当前高度
    /// </summary>
    private int _height;
    /// <summary>
    /// 面板高度
    /// </summary>
    private int _panelHeight;

    /// <summary>
    /// 0：在线
    /// 1：离线
    /// 2：私聊
    /// 3：系统
    /// </summary>
    private int _toggleType;


    /// <summary>
    /// Registers the live-chat and card-share handlers. ReleaseListener must remove exactly this
    /// pair.
    /// </summary>
    public override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener<msg_ChatData>(MSG_UI.MSG_UI_RES_ONE_CHAT.ToString(), OnResOneChat);
        Messenger.AddListener<CardGroupData>(MSG_CARD.MSG_CARD_GROUP_SHARE.ToString(), _selectCardGroup);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();

        Messenger.RemoveListener<msg_ChatData>(MSG_UI.MSG_UI_RES_ONE_CHAT.ToString(), OnResOneChat);
        Messenger.RemoveListener<CardGroupData>(MSG_CARD.MSG_CARD_GROUP_SHARE.ToString(), _selectCardGroup);
    }

    /// <summary>
    /// Type, toggle and partner go back to 0, so a later SetData with a nonzero type counts as a
    /// change and reloads. A SetData with type 0 straight after closing would not reload.
    /// </summary>
    public override void ClosePanel(bool forceInit = true)
    {
        base.ClosePanel(forceInit);

        _chatType = 0;
        _toggleType = 0;
        _toId = 0;
        UnSpawn();
    }

    public override void Init()
    {
        base.Init();

        // The id is stored as a string in login data. int.Parse throws if it is not numeric.
        _playerId = int.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        _chatType = 0;

        OpenPanel();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // The viewport height is cached once here. _UpdateContentHeight compares the content
        // height with it to decide whether to scroll.
        _panelHeight = (int)ScrollRect.viewport.rect.height;
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        // The running height and scroll position restart from zero because every item in _datas is
        // laid out again. SetData calls UnSpawn first, so old items are not left behind.
        _height = 0;
        Content.anchoredPosition = Vector2.zero;
        for (int i = 0; i < _datas.Count; i++)
        {
            _SpawnItem(_datas[i]);
        }
        _UpdateContentHeight();
    }

    #region 刷新
    /// <summary>
    /// 更新内容高度
    /// </summary>
    protected void _UpdateContentHeight()
    {
        // Content height becomes the summed item height. When it exceeds the viewport, the content
        // is pushed up to show the newest line: with _height 800 and _panelHeight 600, y becomes
        // 200. With _height 400 it stays at 0.
        Content.sizeDelta = new Vector2(Content.sizeDelta.x, _height);
        if (_height <= _panelHeight)
        {
            Content.anchoredPosition = Vector2.zero;
        }
        else
        {
            Content.anchoredPosition = new Vector2(0, _height - _panelHeight);
        }
    }
    #endregion

    #region 设置数据
    /// <summary>
    /// Reloads only when the chat type differs, or when the type is 5 and the partner id differs (a
    /// null friend counts as id 0). With another type, a different friend alone does not trigger a
    /// reload. The friend card is refreshed on every call.
    /// </summary>
    public void SetData(int chatType,msg_FriendData friendData)
    {
        bool needUpdate = false;
        if(_chatType != chatType)
        {
            needUpdate = true;
        }
        else if(_chatType == 5 
            && _toId != (friendData != null ? friendData.player_id : 0))
        {
            needUpdate = true;
        }


        // The card is hidden first and shown again only when a friend is given.
        if(this.FriendInfoItem)
        {
            this.FriendInfoItem.gameObject.SetActive(false);
        }
        if(friendData != null)
        {
            this.FriendInfoItem.gameObject.SetActive(true);
            this.FriendInfoItem.SetData(friendData);
        }

        if(needUpdate)
        {
            _chatType = chatType;
            _toId = friendData!=null? friendData.player_id : 0;

            // Toggle 3 (the system tab per the field comment) takes the GM list. Every other
            // toggle takes the list for the type and partner.
            if (_toggleType != 3)
            {
                _datas = Singleton<ProxyChat>.Instance.GetChatDatas(_chatType, _toId);
            }else {
                _datas = Singleton<ProxyChat>.Instance.GetChatDatasGM();
            }
           
            UnSpawn();
            UpdateUI();
            // Clears the unread marker for the partner, which is id 0 when there is no friend.
            Singleton<ReadStateManager>.Instance.UnreadStateInfo.RemoveNewInfo(_toId);
        }
    }
    #endregion

    /// <summary>
    /// Records the toggle before SetData, which picks the list from it.
    /// </summary>
    public void SendGM_Msg(int type)
    {
        _toggleType = type;
    }

    #region Item
    /// <summary>
    /// 销毁所有内容Item
    /// </summary>
    private void UnSpawn()
    {
        // Does nothing on an empty list. Otherwise it returns each item, then empties both the
        // item list and the pool.
        if(_chatItems != null && _chatItems.Count > 0)
        {
            foreach(ChatItem item in _chatItems)
            {
                _itemPool.UnSpawn(item);
            }
            _chatItems.Clear();
            _itemPool.Clear();
        }
    }
    /// <summary>
    /// 创建Item
    /// </summary>
    /// <param name="chatData"></param>
    private void _SpawnItem(msg_ChatData chatData)
    {
        if(chatData == null)
        {
            RENMERIODebuger.LogError("chatData is null");
            return;
        }
        // Entries whose _type is not the current type are skipped. This applies to every source
        // list, including the GM list and live messages.
        if(chatData._type != _chatType)
        {//类型不符
            return;
        }

        string itemName = string.Empty;
        // share_type 1 marks a card share. The sender id picks the side: the local player's own
        // card share uses "ChatMyCardItem", and someone else's text uses "ChatOtherItem".
        if (chatData.share_type == 1)
        {
            itemName = chatData.player_id == this._playerId ? "ChatMyCardItem" : "ChatOtherCardItem";
        }else {
            itemName = chatData.player_id == this._playerId ? "ChatMyselfItem" : "ChatOtherItem";
        }

        ChatItem item = _itemPool.Spawn(itemName) as ChatItem;
        ToolUtils.SetParentAndReset(item.transform, ChatItemParent);
        item.SetData(chatData);

        RectTransform rectItem = item.transform as RectTransform;
        // Each item sits at the current height plus HeightSpacing, but the spacing is not added to
        // _height. With heights 80 and 60, items land at y -5 and -85, and _height ends at 140.
        rectItem.anchoredPosition = new Vector2(0, -(_height + HeightSpacing));

        _chatItems.Add(item);
        _height += item.Height;
    }
    
    /// <summary>
    /// In type 5, a message counts only if ProxyChat.IsMyChat matches it to the partner, and its
    /// unread marker is cleared. In other types, _type must equal the current type.
    /// </summary>
    private void OnResOneChat(msg_ChatData chatData)
    {
        bool needUpdateChat = false;
        if(_chatType == 5
            && Singleton<ProxyChat>.Instance.IsMyChat(chatData, _toId))
        {
            needUpdateChat = true;
            Singleton<ReadStateManager>.Instance.UnreadStateInfo.RemoveNewInfo(_toId);
        }
        else if(_chatType != 5 
            && chatData._type == _chatType)
        {
            needUpdateChat = true;
        }
        if(needUpdateChat)
        {
            // On toggle 3 the item is drawn but not added to _datas, so a rebuild from _datas
            // would drop it.
            if (_toggleType != 3)
            {
                _datas.Add(chatData);
            }
            // _SpawnItem checks _type again, so in type 5 a message that passes IsMyChat but has
            // another _type is not drawn.
            _SpawnItem(chatData);
            _UpdateContentHeight();
        }
    }


    /// <summary>
    /// Closes the panel when the unfollowed friend is the current partner.
    /// </summary>
    private void ResUnfellowFriend(msg_FriendData friendData)
    {
        if (_toId == friendData.player_id)
        {
            ClosePanel();
        }
    }
    #endregion



    #region 按钮点击事件
    /// <summary>
    /// Empty input is ignored. The message goes through ProxyChat with the current type and
    /// partner, and head frame 0 is replaced by 10001. Nothing is added to the view here.
    /// </summary>
    public void Invoke_Send()
    {
        if(string.IsNullOrEmpty(InputField.text))
        {
            return;
        }

        Singleton<ProxyChat>.Instance.REQ_Chat(
            int.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id),
            Singleton<ProxyUser>.Instance.SyncCharMsg.name,
            (MSG.ChatType)_chatType,
            InputField.text,
            _toId,
            (uint)(Singleton<ProxyLogin>.Instance.GetTotalSeconds()),
            Singleton<ProxyUser>.Instance.SyncCharMsg.head_frame == 0 ? 10001 : Singleton<ProxyUser>.Instance.SyncCharMsg.head_frame,
            Singleton<ProxyUser>.Instance.SyncCharMsg.icon,
            GameSocketType.GameServer
            );

        InputField.text = string.Empty;
    }
    /// <summary>
    /// Sends the input text as a GM chat over HTTP, with 1 as the second argument, then clears the
    /// input.
    /// </summary>
    public void Invoke_GM()
    {
        if (string.IsNullOrEmpty(InputField.text))
        {
            return;
        }

        Singleton<ProxyChat>.Instance.httpGM_chatSend(InputField.text, 1);

        InputField.text = string.Empty;
    }
    /// <summary>
    /// Opens card-group selection. A chosen group comes back through MSG_CARD_GROUP_SHARE to
    /// _selectCardGroup.
    /// </summary>
    public void Invoke_OpenCard()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.CardGroupModule);
    }

    #endregion

    /// <summary>
    /// Builds the share text from the card-id string, "~", a colour string and the group name. It
    /// then sends it as a share_type 1 chat for the current type and partner. An empty group sends
    /// nothing.
    /// </summary>
    private void _selectCardGroup(CardGroupData _groupdata)
    {
        List<Card> cardlist = Singleton<ProxyCard>.Instance.GetGroupCards((int)_groupdata.GroupID);
        if (cardlist.Count > 0)
        {
            List<int> cardgroup = new List<int>();
            if (cardlist != null)
            {
                for (int i = 0; i < cardlist.Count; i++)
                {
                    int id = cardlist[i].card.id;
                    cardgroup.Add(id);
                }
            }

            string content = ToolUtils.Cardgroup2string(cardgroup)+"~";

            string colorstr = ToolUtils.SetColorstr(cardlist);
            string namestr = CardUtil.GetCardGroupName(_groupdata);

            content = content + colorstr + namestr;

            msg_ChatData chatdata = new msg_ChatData();
            chatdata.player_id = int.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
            chatdata.player_name = Singleton<ProxyUser>.Instance.SyncCharMsg.name;
            chatdata._centent = content;
            chatdata._type = _chatType;
            chatdata.to_id = _toId;
            chatdata.chat_time = (uint)Singleton<ProxyLogin>.Instance.GetTotalSeconds();
            chatdata.head_frame = Singleton<ProxyUser>.Instance.SyncCharMsg.head_frame == 0 ? 10001 : Singleton<ProxyUser>.Instance.SyncCharMsg.head_frame;
            chatdata.head_icon = Singleton<ProxyUser>.Instance.SyncCharMsg.icon;
            chatdata.share_type = 1;

            Singleton<GameSocketManager>.Instance.SendMsg(
                MSG.MSG_TYPE.MSG_CHAT_REQ,
                chatdata,
                GameSocketType.GameServer);

            // The input is cleared even though the shared content did not come from it.
            InputField.text = string.Empty;
        }

    }
}
