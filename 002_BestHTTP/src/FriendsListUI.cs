/*
 * Panel that hands a list of msg_FriendData to an infinite scroll view for display.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class FriendsListUI : BaseUI
{
	/// <summary>
	/// 好友表
	/// </summary>
	public DynamicInfinityScrollView FriendDy;
	/// <summary>
	/// 设置数据
	/// </summary>
	/// <param name="friendDatas"></param>
	public void SetData(List<MSG.msg_FriendData> friendDatas)
	{
		// Resets the scroll view before setting the new data provider, so rows are rebuilt from
		// the new list.
		FriendDy.ResetUI();
		FriendDy.SetDataProvider(friendDatas);
	}



	#region  UI管理器


	public override void AddListener()
	{
		base.AddListener();

	}

	public override void ReleaseListner()
	{
		base.ReleaseListner();


	}
	public override void Init()
	{
		base.Init();

	}

	public override void OnLoad()
	{
		base.OnLoad();

	}
	public override void UpdateUI()
	{
		base.UpdateUI();
	}
	#endregion
}
