/*
 * Shows friend search results and keeps the list in step with friend events. Init reads the
 * proxy's search list and sends a recommend request if it is empty, otherwise it draws at once;
 * the MSG_FRIEND_SEARCH message then reloads the list from the proxy. Each draw refreshes every
 * entry's relation, sorts with FriendHelper.FriendSort2 and hands the list to the scroll view,
 * while a null or empty list shows EmptyObj instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MSG;

public class SearchFriendUI : BaseUI
{
    public Text PlayId;
    public InputField Input;
    //控制空界面的显示
    public GameObject NormalObj;
    public GameObject EmptyObj;
    public DynamicInfinityScrollView DynamicInfinityScrollView;

    private List<msg_FriendData> _friendtempList = null;
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_FRIEND.MSG_FRIEND_SEARCH.ToString(), ResSearchFriendData);
        Messenger.AddListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), OnFriendAdd);
        Messenger.AddListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(), OnFriendRemove);
        Messenger.AddListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_RELATION_UPDATE.ToString(), OnFriendUpdate);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_FRIEND.MSG_FRIEND_SEARCH.ToString(), ResSearchFriendData);
        Messenger.RemoveListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), OnFriendAdd);
        Messenger.RemoveListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(), OnFriendRemove);
        Messenger.RemoveListener<msg_FriendData>(MSG_FRIEND.MSG_FRIEND_RELATION_UPDATE.ToString(), OnFriendUpdate);
    }
    public override void Init()
    {
        base.Init();
        Input.text = string.Empty;
        PlayId.text = TextUtil.Player_Id + Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id.ToString();
        // Both panels are hidden until data is known, so while a recommend request is pending
        // neither is shown.
        NormalObj.SetActive(false);
        EmptyObj.SetActive(false);
        _friendtempList = Singleton<ProxyFriend>.Instance.GetSearchFriends();
        if (_friendtempList == null || _friendtempList.Count<= 0)
        {
            Singleton<ProxyFriend>.Instance.REQ_RecommendFriend();
        }
        else
        {
            UpdateUI();
        }
    }
    public override void UpdateUI()
    {
        base.UpdateUI();
        if(_friendtempList == null || _friendtempList.Count == 0)
        {
            SetStatus(false);
        }else
        {
            SetStatus(true);
            _UpdateFriendView();
        }
    }

    /// <summary>
    /// 设置显示状态
    /// </summary>
    /// <param name="normal"></param>
    private void SetStatus(bool normal)
    {
        NormalObj.SetActive(normal);
        EmptyObj.SetActive(!normal);
    }

    private void ResSearchFriendData()
    {
        _friendtempList = Singleton<ProxyFriend>.Instance.GetSearchFriends();
        UpdateUI();
    }

    private void _UpdateFriendView()
    {
        if (_friendtempList == null)
        {
            return;
        }
        for (int i = 0; i < _friendtempList.Count; i++)
        {
            // Relations are written into the entries before sorting, so the order reflects current
            // friend status.
            _friendtempList[i].relation = Singleton<ProxyFriend>.Instance.GetFriendRelation(_friendtempList[i].player_id);
        }
        _friendtempList.Sort(FriendHelper.FriendSort2);
        DynamicInfinityScrollView.SetDataProvider(_friendtempList);
    }

    private void OnFriendAdd(msg_FriendData friendData)
    {
        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.FriendAttentionSucess);
        if (_friendtempList == null)
        {
            return;
        }
        // A successful add shows a tip and removes that player from the results by player_id,
        // redrawing only when a match was found; removing the last entry switches to the empty
        // view.
        int _index = _friendtempList.FindIndex(item => {
            return item.player_id == friendData.player_id;
        });

        if (_index>-1)
        {
            _friendtempList.RemoveAt(_index);
            UpdateUI();
        }
    }

    private void OnFriendRemove(msg_FriendData friendData)
    {
        // Removal and relation updates keep every entry and only redraw with fresh relations;
        // unlike UpdateUI this does not switch between the normal and empty views.
        _UpdateFriendView();
    }

    private void OnFriendUpdate(msg_FriendData friendData)
    {
        _UpdateFriendView();
    }

    #region ui的响应事件

    /// <summary>
    /// 搜索
    /// </summary>
    public void Invoke_Search()
    {
        // An empty search box shows a tip instead of sending a request; whitespace-only text is
        // still sent.
        if(!string.IsNullOrEmpty(Input.text))
        {
            Singleton<ProxyFriend>.Instance.REQ_SearchFriend(Input.text);
        }else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.FriendInputNull);
        }
    }
    #endregion

}
