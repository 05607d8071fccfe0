/*
 * Lists the player's pending team invitations. The list comes from ProxyFriend's type-3 friend
 * data, and a tip is shown when that list is empty. The list is built on Init through UpdateUI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeamInviteUI : BaseUI
{
    public DynamicInfinityScrollView inviteList;
    public GameObject tip;	//无邀请提示	

    List<MSG.msg_FriendData> datas;

    public override  void Init()
    {
        base.Init();
        UpdateUI();
    }

    public override void AddListener()
    {
        base.AddListener();
    }
    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }

    /// <summary>
    /// 玩家刷新
    /// </summary>
    public override void UpdateUI()
    {
        base.UpdateUI();
        //邀请列表
        datas = Singleton<ProxyFriend>.Instance.GetFriendDataByType(3);

        inviteList.SetDataProvider(datas);
        inviteList.ResetUI();

        // The tip is toggled on every refresh, so it disappears once invitations arrive.
        tip.SetActive(datas.Count == 0);//无邀请时显示提示
    }

    public override void Close(System.Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
    }
}
