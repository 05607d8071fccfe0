/*
 * Two recycled list entries for the friend screens. FriendInfoItem shows a player's name, status
 * text and rank icon, and embeds a FriendRelationItem. It listens for friend add, remove and
 * relation-update messages and redraws itself when a message concerns the same player id.
 * FriendRelationItem takes a player id and hides itself for the logged-in player. Otherwise it
 * shows exactly one of three follow buttons, chosen from the stored relation, and its clicks send
 * follow or unfollow requests.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendInfoItem : UIItemBase<MSG.msg_FriendData>
{
	public Text Name;
	public Text StateTxt;
	public Image RankIcon;
	public Toggle Toggle;
	public FriendRelationItem FriendRelationItem;

	/// <summary>
	/// These subscriptions pair with ReleaseListener, which removes the same three delegates so
	/// messages stop reaching a released item.
	/// </summary>
	protected override void AddListener()
	{
		base.AddListener();

		Messenger.AddListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), OnFriendAdd);
		Messenger.AddListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(), OnFriendRemove);
		Messenger.AddListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_RELATION_UPDATE.ToString(), OnFriendUpdate);
	}

	protected override void ReleaseListener()
	{
		base.ReleaseListener();
		
		Messenger.RemoveListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), OnFriendAdd);
		Messenger.RemoveListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(), OnFriendRemove);
		Messenger.RemoveListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_RELATION_UPDATE.ToString(), OnFriendUpdate);
	}

	public override void SetData(MSG.msg_FriendData data)
	{
		base.SetData(data);
		// The toggle is cleared on every refresh, so a reused entry does not keep an earlier
		// selection.
		Toggle.isOn = false;
		Name.text = _data.player_name;
		StateTxt.text = TextUtil.GetStateTxt(_data.is_online, _data.relation);
		_UpdateRankIcon();
		_UpdateRelation();
	}

	protected void _UpdateRankIcon()
	{
		// When no tournament row matches player_dan, the sprite is left unchanged.
		var rankData = TournamentConfig.FindtournamentById(_data.player_dan, true);
		if (rankData != null)
		{
			RankIcon.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + rankData.rankType);
		}
	}

	protected void _UpdateRelation()
	{
		if (_data != null)
		{
			FriendRelationItem.SetData(_data.player_id);
		}
	}

	private void OnFriendAdd(MSG.msg_FriendData friendData)
	{
		// Inactive entries ignore the message. The id check means only the entry for that player
		// redraws, and it uses the message's data.
		if (gameObject.activeInHierarchy)
		{
			if (_data.player_id == friendData.player_id)
			{
				SetData(friendData);
			}
		}
	}

	private void OnFriendRemove(MSG.msg_FriendData friendData)
	{
		if (gameObject.activeInHierarchy)
		{
			if (_data.player_id == friendData.player_id)
			{
				SetData(friendData);
			}
		}
	}

	private void OnFriendUpdate(MSG.msg_FriendData friendData)
	{
		if (gameObject.activeInHierarchy)
		{
			if (_data.player_id == friendData.player_id)
			{
				SetData(friendData);
			}
		}
	}

	public void Invoke_LookPlayer()
	{
		if (_data != null)
		{
			FriendInfoUI.Instance.Show(_data.player_id, false, 0);
		}
	}

	//打开商店
	public void Invoke_Shop()
	{
		// The shop UI is opened from the callback passed with the card-shop request, not directly
		// here.
		Singleton<ProxyStore>.Instance.MSG_OPEN_CARD_SHOP_REQ(_data.player_id, () => { Singleton<UIManager>.Instance.OpenUI(UIType.OtherStoresUI); });
	}
}

public class FriendRelationItem : UIItemBase<int>
{
	[Header("未关注")]
	public GameObject CanAddBtn;

	[Header("已关注")]
	public GameObject AddedBtn;

	[Header("互相关注")]
	public GameObject EachAddedBtn;


	public override void SetData(int data)
	{
		base.SetData(data);
		// The logged-in player's id is held as a string and parsed for the comparison; int.Parse
		// throws if it is not numeric.
		var isMe = data == int.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
		gameObject.SetActive(!isMe);
		if (!isMe)
		{
			CanAddBtn.gameObject.SetActive(false);
			AddedBtn.gameObject.SetActive(false);
			EachAddedBtn.gameObject.SetActive(false);
			var relation = Singleton<ProxyFriend>.Instance.GetFriendRelation(data);
			// RS_Friend shows the mutual-follow button, RS_Fellow shows the followed button, and
			// any other value shows the follow button.
			if (relation == (int) MSG.RelationShip.RS_Friend)
			{
				EachAddedBtn.gameObject.SetActive(true);
			}
			else if (relation == (int) MSG.RelationShip.RS_Fellow)
			{
				AddedBtn.gameObject.SetActive(true);
			}
			else
			{
				CanAddBtn.gameObject.SetActive(true);
			}
		}
	}

	//添加关注
	public void Invoke_ClickAddFriend()
	{
		Singleton<ProxyFriend>.Instance.REQ_FellowFriend(_data);
	}

	//取消关注
	public void Invoke_ClickUnAddFriend()
	{
		Singleton<ProxyFriend>.Instance.REQ_UnfellowFriend(_data);
	}
}
