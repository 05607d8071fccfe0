/*
 * Shows follow and fan counts on a profile page. SetData records the view type and enables the two
 * list buttons only for one's own profile. Own counts come from ProxyFriend and are refreshed on
 * friend add, remove and relation-update messages. Another player's counts come from the fields of
 * the looked-up message and are not refreshed. The buttons open FriendsListUI with the matching
 * list, or a tip when it is empty.
 */
using MSG;
using System.Collections.Generic;
using UnityEngine.UI;

public class SocialPanel : UISinglePanel
{
    public Text fanText;//粉丝数据
    public Text AttentionText;//关注数据
    public Button FansBtn;
    public Button AttentionBtn;

    private msg_LookPlayerData _friendData;
    private PersonDataType _PerType;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), this.OnFriendChange);
        Messenger.AddListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(), this.OnFriendChange);
        Messenger.AddListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_RELATION_UPDATE.ToString(), this.OnFriendChange);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();

        Messenger.RemoveListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), this.OnFriendChange);
        Messenger.RemoveListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(), this.OnFriendChange);
        Messenger.RemoveListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_RELATION_UPDATE.ToString(), this.OnFriendChange);
    }

    public void SetData(PersonDataType _perType ,msg_LookPlayerData _friendData) 
    {
        this._PerType = _perType;
        this._friendData = _friendData;
        // Disabling the Button components blocks clicks but leaves the buttons visible, so another
        // player's counts are shown but can't be clicked.
        SetBtns(_perType == PersonDataType.ViewOwnInformation);
        if (_perType == PersonDataType.ViewOwnInformation)
        {
            UpdateUI();
        }
        else 
        {
            OtherUpdateUI();
        }
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        // The list passed to GetFriendDatas is a filter: the count for value 1 goes to
        // AttentionText and the count for value 2 to fanText. The two open methods use the same
        // values.
        List<int> _sort = new List<int>();
        _sort.Add(1);
        AttentionText.text = Singleton<ProxyFriend>.Instance.GetFriendDatas(_sort).Count + string.Empty;
        List<int> _sort1 = new List<int>();
        _sort1.Add(2);
        fanText.text = Singleton<ProxyFriend>.Instance.GetFriendDatas(_sort1).Count + string.Empty;
    }

    private void OnFriendChange(msg_FriendData friendData)
    {
        // Another player's counts come from the stored message, so friend changes only matter for
        // one's own view.
        if(_PerType == PersonDataType.ViewOwnInformation)
        {
            UpdateUI();
        }
    }

    public void OtherUpdateUI()
    {
        // Needs a non-null _friendData; PersonnalDataUI.Open picks the other-player type only when
        // a message was given.
        AttentionText.text = _friendData.follow_num + string.Empty;
        fanText.text = _friendData.fans_num + string.Empty;
    }

    /// <summary>
    /// 设置点击效果
    /// </summary>
    /// <param name="isActive"></param>
    private void SetBtns(bool isActive)
    {
        FansBtn.enabled = isActive;
        AttentionBtn.enabled = isActive;
    }

    public void Inoke_OpenFans()
    {
        // The list is always read from the local ProxyFriend, not from _friendData.
        List<int> _fansList = new List<int>();
        _fansList.Add(2);
        List<msg_FriendData> _fans = Singleton<ProxyFriend>.Instance.GetFriendDatas(_fansList);
        if (_fans.Count > 0)
        {
            FriendsListUI _FansListUI = Singleton<UIManager>.Instance.OpenUI(UIType.FriendsListUI) as FriendsListUI;
            _FansListUI.SetData(_fans);
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.NoFans, null);
        }
    }

    public void Invoke_OpenAttend()
    { 
        List<int> _attentionList = new List<int>();
        _attentionList.Add(1);
        List<msg_FriendData> _attentions = Singleton<ProxyFriend>.Instance.GetFriendDatas(_attentionList);
        if (_attentions.Count > 0)
        {
            FriendsListUI _atendUI = Singleton<UIManager>.Instance.OpenUI(UIType.FriendsListUI) as FriendsListUI;
            _atendUI.SetData(_attentions);
        }
        else 
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.NoAttention, null);
        }
    }
}
