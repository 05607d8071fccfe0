/*
 * Team activity log window that pages records into a recycled scroll list. Init clears the
 * ProxyTeam record list and requests the first page from id 0. Each response calls getData, which
 * rebuilds the list from ProxyTeam and toggles the empty and loading markers. Scrolling past the
 * bottom requests the next page using the id of the last loaded record. Items read their data
 * straight from ProxyTeam by index.
 */
using System;
using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public class TeamDynamicUI : BaseUI
{
	public GameObject empty;
	public LoopListView2 mLoopListView;
	public GameObject loading;

	private List<MSG.msg_TeamRecord> dynamicdatalist;
	private bool _isfirstHud = true;
	private float oldvar;
	private float curvar;
	private float minHight = -0.001f;

	public override void Init()
	{
		base.Init();
		loading.SetActive(false);
		Invoke_Record();
	}

	public void Invoke_Record()
	{
		Singleton<ProxyTeam>.Instance.ClearDynamicList();

		// A request is sent on the first call, or whenever no load is showing. A repeat call while
		// a load shows only hides the indicator.
		if (loading.activeSelf && !_isfirstHud)
		{
			loading.SetActive(false);
		}
		else
		{
			loading.SetActive(true);
			sendToHttp();
		}
	}

	void sendToHttp()
	{
		Singleton<ProxyTeam>.Instance.GetTeamRecord(getData,0);
	}

	void getData()
	{
		UpdateUI();
		if (empty != null)
		{
			empty.SetActive(dynamicdatalist.Count <= 0);
		}

		loading.SetActive(false);
	}

	public override void UpdateUI()
	{
		base.UpdateUI();
		dynamicdatalist = Singleton<ProxyTeam>.Instance.GetdynamicInfolist();
		// The first call initialises the list view with the item callback. Later calls only resize
		// it and redraw the visible items.
		if (_isfirstHud)
		{
			mLoopListView.InitListView(dynamicdatalist.Count, OnGetItemByIndex);
			_isfirstHud = false;
		}
		else
		{
			mLoopListView.SetListItemCount(dynamicdatalist.Count, false);
			mLoopListView.RefreshAllShownItem();
		}
	}

	LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
	{
		if (index < 0 || index >= dynamicdatalist.Count)
		{
			return null;
		}

		var dynamicData = Singleton<ProxyTeam>.Instance.GetTeamRecordByIndex(index);
		if (dynamicData == null)
		{
			return null;
		}
		LoopListViewItem2 item = null;
		item = listView.NewListViewItem("DynamicItem1");

		TeamDynamicItem itemScript = item.GetComponent<TeamDynamicItem>();
		if (item.IsInitHandlerCalled == false)
		{
			item.IsInitHandlerCalled = true;
		}
		itemScript.SetData(dynamicData);

		return item;
	}

	public void listenScrollview(Vector2 vec)
	{
		curvar = vec.y;
		// Fires once per crossing: only when the previous position was above minHight and the new
		// one has dropped to or below it, for example 0.02 followed by -0.01.
		if (oldvar > minHight && oldvar > curvar)
		{
			if (curvar <= minHight)
			{
				loading.SetActive(true);
				int id = dynamicdatalist.Count;
				var lastId = dynamicdatalist[id -1].Id;
				
				Singleton<ProxyTeam>.Instance.GetTeamRecord(getData, lastId);
			}
		}
		oldvar = curvar;
	}

	public override void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
	{
		base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
	}
}
