/*
 * Shows the player's followed list (optionally with friends added) or fans list in an infinite
 * scroll view inside the chat UI, and keeps one entry selected so the chat panel shows that
 * player's conversation. Toggle callbacks call _SetRelationShip, which rebuilds the relation
 * filter, fetches matching data from ProxyFriend and reselects through SetSelected, which ends in
 * UpdateUI. Messenger events for add, remove, state and relation changes repeat that refresh, but
 * only while the panel is active and the changed entry's relation is in the current filter.
 * SelectedFriendData carries over between refreshes, so a chosen friend stays selected while still
 * listed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MSG;

public class AttentionManagerPanel : UISinglePanel
{
    public Toggle FriendToggle;         // 好友
    public Toggle AttentionToggle;      // 关注
    public Toggle FansToggle;       // 粉丝

    public GameObject NormalObj;
    public GameObject EmptyObj;

    public DynamicInfinityScrollView InfinityScrollView;
    public Text EmptyText;

    public msg_FriendData SelectedFriendData { get; private set; }

    /// <summary>
    /// Last relation passed to _SetRelationShip; the event handlers reuse it to reload the same
    /// tab.
    /// </summary>
    private RelationShip _curRelationShip;

    private List<msg_FriendData> _friendList;
    /// <summary>
    /// Relation codes the current list was fetched with, and the filter that event handlers test
    /// incoming data against; cleared and refilled on every _SetRelationShip.
    /// </summary>
    private List<int> relations = new List<int>();

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), OnFriendAdd);
        Messenger.AddListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(), OnFriendRemove);
        Messenger.AddListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_UPDATE_STATE.ToString(), OnUpdateStatus);
        Messenger.AddListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_RELATION_UPDATE.ToString(), OnFriendUpdate);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), OnFriendAdd);
        Messenger.RemoveListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(), OnFriendRemove);
        Messenger.RemoveListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_UPDATE_STATE.ToString(), OnUpdateStatus);
        Messenger.RemoveListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_RELATION_UPDATE.ToString(), OnFriendUpdate);
    }

    public override void Init()
    {
        base.Init();
        gameObject.SetActive(false);
    }

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
        // Setting isOn alone may not raise onValueChanged when the toggle is already on, so the
        // callback is invoked explicitly to force a reload.
        AttentionToggle.isOn = true;
        AttentionToggle.onValueChanged.Invoke(AttentionToggle.isOn);
    }

    public override void ClosePanel(bool forceInit = true)
    {
        InfinityScrollView.ResetUI();
        base.ClosePanel(forceInit);
        // Requires the owning UI to be a ChatUI; the chat conversation opened for the selection is
        // closed together with this panel.
        ChatUI chatUI = _baseUI as ChatUI;
        chatUI.CloseChatPanel();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        // A null list and an empty list both count as empty and show EmptyObj instead of
        // NormalObj.
        var empty = _friendList == null || _friendList.Count <= 0;
        NormalObj.SetActive(!empty);
        EmptyObj.SetActive(empty);

        // With a null list the scroll view keeps its previous provider; it is only hidden by
        // NormalObj.
        if (_friendList != null)
        {
            InfinityScrollView.SetDataProvider(_friendList);
        }
        ChatUI chatUI = _baseUI as ChatUI;

        // The chat panel follows the selection: a player chat for the selected friend, or closed
        // when nothing is selected.
        if (SelectedFriendData != null)
        {
            chatUI.ChatPanel.OpenPanel();
            chatUI.ChatPanel.SetData((int)ChatType.CT_Player, SelectedFriendData);
        }
        else
        {
            chatUI.ChatPanel.ClosePanel();
        }
    }

    /// <summary>
    /// 打开时根据聊天界面的数据.设置自己的分页
    /// </summary>
    public void SetData(RelationShip relationShip, msg_FriendData friendData)
    {
        // Stored before the toggle fires, because the toggle callback reaches SetSelected, which
        // keeps this friend only if the new list contains it; RS_Fellow and RS_Friend open the
        // attention tab, every other relation opens the fans tab.
        SelectedFriendData = friendData;
        if (relationShip == RelationShip.RS_Fellow || relationShip == RelationShip.RS_Friend)
        {
            AttentionToggle.isOn = true;
            AttentionToggle.onValueChanged.Invoke(AttentionToggle.isOn);
        }
        else
        {
            FansToggle.isOn = true;
            FansToggle.onValueChanged.Invoke(FansToggle.isOn);
        }
    }

    private void _SetRelationShip(RelationShip relationShip)
    {
        _curRelationShip = relationShip;
        
        relations.Clear();
        // Example: attention tab with FriendToggle on gives {RS_Fellow, RS_Friend}; fans tab gives
        // {RS_Fans}.
        relations.Add((int)relationShip);
        if(relationShip == RelationShip.RS_Fellow && FriendToggle.isOn)
        {
            relations.Add((int)RelationShip.RS_Friend);
        }

        // Replaces the list reference; SetSelected below then validates the selection against it
        // and redraws.
        _friendList = ProxyFriend.Instance.GetFriendDatas(relations);
        SetSelected(SelectedFriendData);
    }

    /// <summary>
    /// 设置选中的好友
    /// </summary>
    public void SetSelected(msg_FriendData friendData)
    {
        // Keeps the requested friend when the list contains it (by Equals), otherwise falls back
        // to the first entry; e.g. list [A, B] with C requested selects A, and a null or empty
        // list clears the selection.
        if( _friendList!=null&&_friendList.Count>0)
        {
            if( _friendList.Contains(friendData))
            {
                SelectedFriendData = friendData;
            }
            else
            {
                SelectedFriendData = _friendList[0];
            }
        }
        else
        {
           SelectedFriendData = null;
        }
        UpdateUI();
    }

    protected void OnUpdateStatus(msg_FriendData friendData)
    {
        // All four event handlers share this rule: ignore while hidden or when the friend's
        // relation is outside the current filter, else reload the current tab.
        if(gameObject.activeInHierarchy && relations.Contains(friendData.relation))
        {
            _SetRelationShip(_curRelationShip);
        }
    }

    private void OnFriendAdd(msg_FriendData friendData)
    {
        if (gameObject.activeInHierarchy && relations.Contains(friendData.relation))
        {
            _SetRelationShip(_curRelationShip);
        }
    }

    private void OnFriendRemove(msg_FriendData friendData)
    {
        if (gameObject.activeInHierarchy && relations.Contains(friendData.relation))
        {
            _SetRelationShip(_curRelationShip);
        }
    }

    private void OnFriendUpdate(msg_FriendData friendData)
    {
        if (gameObject.activeInHierarchy && relations.Contains(friendData.relation))
        {
            _SetRelationShip(_curRelationShip);
        }
    }

    public void Invoke_Friend(bool isOn)
    {
        // Unlike the other toggles it reacts to both on and off, since FriendToggle only adds or
        // drops RS_Friend from the fellow set; it switches to that set whichever tab was showing.
        _SetRelationShip(RelationShip.RS_Fellow);
    }

    public void Invoke_Attention(bool isOn)
    {
        // Only the toggle turning on reloads, so the off event from a toggle group does not fetch
        // twice.
        if (isOn)
        {
            _SetRelationShip(RelationShip.RS_Fellow);
        }
    }

    public void Invoke_Fans(bool isOn)
    { 
        if (isOn)
        {
            _SetRelationShip(RelationShip.RS_Fans);
        }
    }

    public void Invoke_Search()
    {
        UIManager.Instance.OpenUI(UIType.SearchFriendUI);
    }
}
