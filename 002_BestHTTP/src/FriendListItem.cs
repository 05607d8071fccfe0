/*
 * A row in a friend list, bound to one msg_FriendData, showing name, rank and avatar plus a follow
 * or unfollow button. OnLoad creates the avatar widget once at 0.6 scale, and SetData uses it, so
 * OnLoad must run first. The follow buttons only send requests. The visible button changes when a
 * friend add or remove message arrives, and each row then rechecks its own player's relation,
 * whichever player the message was about.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 好友列表信息Item
/// </summary>
public class FriendListItem : UIItemBase<MSG.msg_FriendData>
{
	/// <summary>
	/// 名字
	/// </summary>
	public UnityEngine.UI.Text PlayerName;
	/// <summary>
	/// 段位
	/// </summary>
	public UnityEngine.UI.Text RankName;
	/// <summary>
	/// 段位图标
	/// </summary>
	public UnityEngine.UI.Image RankIco;
	/// <summary>
	/// 头像框 挂点
	/// </summary>
	public Transform HeadAndFrameParent;
	/// <summary>
	/// 关注按钮
	/// </summary>
	public Button AttendBtn;
	/// <summary>
	/// 取消关注按钮
	/// </summary>
	public Button CancelBtn;
	private HeadAndFrameItem _headAndFrameItem;

	#region 监听
	/// <summary>
	/// 添加监听
	/// </summary>
	protected override void AddListener()
	{
		base.AddListener();
		Messenger.AddListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), MSG_FRIEND_ADD);
		Messenger.AddListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(), MSF_FRIEND_DEL);
	}
	/// <summary>
	/// 移除监听
	/// </summary>
	protected override void ReleaseListener()
	{
		base.ReleaseListener();
		Messenger.RemoveListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), MSG_FRIEND_ADD);
		Messenger.RemoveListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(), MSF_FRIEND_DEL);
	}
	/// <summary>
	/// 加载好准备刷新界面
	/// </summary>
	protected override void OnLoad()
	{
		base.OnLoad();
		if (_headAndFrameItem == null)
		{
			_headAndFrameItem = ToolUtils.CreateItem<HeadAndFrameItem>(HeadAndFrameParent.gameObject, "");
			// Scales the shared avatar prefab down to 60% to fit the row.
			_headAndFrameItem.transform.localScale = Vector3.one * 0.6f;
		}
	}
	/// <summary>
	/// 重载 SetData
	/// </summary>
	public override void SetData(MSG.msg_FriendData data)
	{
		base.SetData(data);
		PlayerName.text = data.player_name;
		// Expects a tournament entry for player_dan; its name and rank type feed the rank text and
		// icon path.
		TournamentConfig.tournament t=TournamentConfig.FindtournamentById(data.player_dan, true);
		RankName.text = t.szName;
		RankIco.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + t.rankType);
		_headAndFrameItem.SetData(data.player_icon, data.player_border, data.player_id.ToString());
		//是否存在关注的表
		SetRelationShip(ProxyFriend.Instance.GetFriendRelation(data.player_id)==0);
	}

	/// <summary>
	/// 设置与自己的好友关系
	/// </summary>
	private void SetRelationShip(bool isShow)
	{
		// true shows the follow button and hides the cancel button. A relation of 0 from
		// ProxyFriend gives true.
		AttendBtn.gameObject.SetActive(isShow);
		CancelBtn.gameObject.SetActive(!isShow);
	}

	#region 按钮回调
	public void Invoke_Attend()
	{
		if (_data != null)
		{
			ProxyFriend.Instance.REQ_FellowFriend(_data.player_id);
		}
	}
	public void Invoke_CancelAttend()
	{
		if (_data != null)
		{
			ProxyFriend.Instance.REQ_UnfellowFriend(_data.player_id);
		}
	}

	private void MSG_FRIEND_ADD(MSG.msg_FriendData msg_FriendData)
	{
		// Ignores the message's payload and recomputes the button state for this row's own player.
		SetRelationShip(ProxyFriend.Instance.GetFriendRelation(_data.player_id) == 0);
	}

	private void MSF_FRIEND_DEL(MSG.msg_FriendData msg_FriendData)
	{
		SetRelationShip(ProxyFriend.Instance.GetFriendRelation(_data.player_id) == 0);
	}

	#endregion
	#endregion
}
