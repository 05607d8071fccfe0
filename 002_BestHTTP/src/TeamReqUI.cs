/*
 * Shows the join applications from ProxyTeam.getApplylist, with tip shown when the list is empty.
 * Init fills and resets the scroll view. Later SHOW_APPLY_LIST events swap the data provider
 * without resetting it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MSG;
using SuperScrollView;
public class TeamReqUI : BaseUI
{
	public override void Init()
	{
		base.Init();

		UpdateUI();
	}

	public DynamicInfinityScrollView InfinityScrollView;
	public override void AddListener()
	{
		base.AddListener();
		Messenger.AddListener(MSG_TEAM.SHOW_APPLY_LIST.ToString(), OnSelectLogo);
	}

	public override void ReleaseListner()
	{
		base.ReleaseListner();
		Messenger.RemoveListener(MSG_TEAM.SHOW_APPLY_LIST.ToString(), OnSelectLogo);
	}

	List<msg_TeamMemberData> datas;

	public void OnSelectLogo()
	{
		datas = Singleton<ProxyTeam>.Instance.getApplylist;
		if (datas != null)
		{
			InfinityScrollView.SetDataProvider(datas);
		}
		tip.SetActive(datas.Count == 0);
	}

	public GameObject tip;

	public override void UpdateUI()
	{
		base.UpdateUI();

		datas = Singleton<ProxyTeam>.Instance.getApplylist;

		InfinityScrollView.SetDataProvider(datas);
		InfinityScrollView.ResetUI();
		tip.SetActive(datas.Count == 0);
	}

	/// <summary>
	/// Delegates clearing to ProxyTeam; the view is not refreshed here.
	/// </summary>
	public void OnClearList()
	{
		Singleton<ProxyTeam>.Instance.CLEAR_APPLY_LIST();
	}

	/// <summary>
	/// Resets the scroll view after the base close has run.
	/// </summary>
	public override void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
	{
		base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
		InfinityScrollView.ResetUI();
	}
}
