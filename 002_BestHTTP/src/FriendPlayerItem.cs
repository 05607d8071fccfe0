/*
 * Renders one friend row inside a panel that has an AttentionManagerPanel among its parents. The
 * row shows a name, an unread marker, a lazily created avatar frame, a rank icon, follow buttons
 * and a state line whose colour depends on relation and state. SetData runs these updaters in
 * order and syncs the toggle with the panel's selected friend. Friend add, remove and update
 * messages redraw the row when the player id matches. A row click reports the friend to the panel
 * as the selection, and a head click opens the player info window.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendPlayerItem : UIItemBase<MSG.msg_FriendData>
{
	public Text Name;
	public Text StateTxt;
	public Toggle Toggle;
	public Transform HeadFrameParent;
	private HeadAndFrameItem _headFrame;
	public Image RankIcon;
	public FriendRelationItem FriendRelationItem;
	public ReadPoint ReadPoint;
	private AttentionManagerPanel _panel;

	[Header("比赛中")]
	public Color FightingColor = new Color(229f/255, 149f/255, 20f/255);

	[Header("在线")]
	public Color OnlineColor = new Color(78 / 255.0f, 117 / 255.0f, 208 / 255.0f);

	[Header("离线")]
	public Color UnOnlineColor = new Color(2 / 255.0f, 210 / 255.0f, 29 / 255.0f);

	protected override void OnLoad()
	{
		base.OnLoad();
		// The panel is looked up once on load. Without such a parent, the toggle is never synced
		// and row clicks are ignored.
		_panel =  GetComponentInParent<AttentionManagerPanel>();
	}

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
		Name.text = _data.player_name;
		this.ReadPoint.SetId(_data.player_id);
        // The unread marker's kind comes from the relation held by ProxyFriend, not from the
        // relation field in the message.
        var ly = Singleton<ProxyFriend>.Instance.GetFriendRelation(_data.player_id);
        this.ReadPoint.SetReadStateType(ReadStateManager.GetReadStateTypeByChat(ly));
		_UpdateHeadFrame();
		_UpdateRankIcon();
		_UpdateRelation();
		_UpdateOnLine(_data.is_online, _data.relation);

		if (_panel != null)
		{
			// A refilled row shows as selected only when it holds the panel's selected friend.
			Toggle.isOn = (_panel.SelectedFriendData.player_id == data.player_id);
		}
	}

	protected void _UpdateHeadFrame()
	{
		// The frame is created under HeadFrameParent on first use and reused afterwards, so
		// repeated SetData calls do not add a second frame.
		if (_headFrame == null)
		{
			_headFrame = ToolUtils.CreateItem<HeadAndFrameItem>(HeadFrameParent.gameObject, string.Empty);
		}
		if (_headFrame != null)
		{
			_headFrame.SetData(_data.player_icon, _data.player_border, _data.player_id.ToString());
		}
	}

	protected void _UpdateRelation()
	{
		FriendRelationItem.SetData(_data.player_id);
	}
	
	protected void _UpdateRankIcon()
	{
		var rankData = TournamentConfig.FindtournamentById(_data.player_dan, true);
		if (rankData != null)
		{
			RankIcon.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + rankData.rankType);
		}
	}

	private void _UpdateOnLine(int State, int Relation)
	{
		// A state of 0 sets the row to the dark UI colour; any other state sets it to the white UI
		// colour.
		if (State == 0)
		{
			ToolUtils.SetColor(gameObject, ToolUtils.UIDarkColor, true);
		}
		else
		{
			ToolUtils.SetColor(gameObject, ToolUtils.UIWhiteColor, true);
		}

		StateTxt.text = TextUtil.GetStateTxt(State, Relation);
		
		// For RS_Friend, the five match or fight states use FightingColor, FRIEND_STATE.ONLINE
		// uses UnOnlineColor and any other state uses OnlineColor. For RS_Fellow, OFFLINE uses
		// OnlineColor and all else uses UnOnlineColor. Other relations get no status text.
		if (Relation == (int) MSG.RelationShip.RS_Friend)
		{
			if (State == (int)FRIEND_STATE.MUL_GROUP_MATCH)
			{
				StateTxt.color = FightingColor;
			}
			else if (State == (int)FRIEND_STATE.LEAGUE_FIGHT_STATE)
			{
				StateTxt.color = FightingColor;
			}
			else if(State == (int)FRIEND_STATE.FIGHTING)
			{
				StateTxt.color = FightingColor;
			}
			else if (State == (int)FRIEND_STATE.COUNTPKING)
			{
				StateTxt.color = FightingColor;
			}
			else if (State == (int)FRIEND_STATE.TOURNAMENT)
			{
				StateTxt.color = FightingColor;
			}
			else if (State == (int) FRIEND_STATE.ONLINE)
			{
				StateTxt.color = UnOnlineColor;
			}
			else
			{
				StateTxt.color = OnlineColor;
			}
		}
		else if (Relation == (int) MSG.RelationShip.RS_Fellow)
		{
			if (State == (int) FRIEND_STATE.OFFLINE)
			{
				StateTxt.color = OnlineColor;
			}
			else
			{
				StateTxt.color = UnOnlineColor;
			}
		}
		else
		{
			StateTxt.text = string.Empty;
		}
	}


	protected override void OnDisable()
	{
		base.OnDisable();
	}

	protected void OnTick()
	{
		var serverNow = Singleton<ProxyLogin>.Instance.GetServerTime();
		var lastTime = ToolUtils.GetDataTime(_data.last_time);
		var time = (serverNow - lastTime);
		double ago = time.TotalSeconds;
		string useTime = string.Empty;
		double value = 0;
		
		// Picks the largest fitting unit for the gap between server time and last_time, counting
		// 30-day months and 365-day years. For example, a gap of 7200 seconds falls in the hour
		// band and shows 2 with the hours label; the value is truncated to an int.
		if (ago < 60)
		{
			value = ago;
			useTime = TextUtil.Second;
		}
		else if (ago < 3600)
		{
			value = ago/60;
			useTime = TextUtil.Minutes;
		}
		else if (ago < 24 * 3600)
		{
			value = ago/3600;
			useTime = TextUtil.Hours;
		}
		else if (ago < 24*3600*30)
		{
			value = ago/(24*3600);
			useTime = TextUtil.Days;
		}
		else if(ago < 24*3600*30*12)
		{
			value = ago/(24*3600*30);
			useTime = TextUtil.Months;
		}
		else
		{
			value = ago/(24*3600*365);
			useTime = TextUtil.Years;
		}
		StateTxt.text = string.Format(TextUtil.FriendLoginTime, (int)value, useTime);
	}

	private void OnFriendAdd(MSG.msg_FriendData friendData)
	{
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

	public void Invoke_Click()
	{
		if (_data != null && _panel != null)
		{
			_panel.SetSelected(_data);
		}
	}

	public void Invoke_Head_Click()
	{
		if (_data != null)
		{
			FriendInfoUI.Instance.Show(_data.player_id, false, 0);
		}
	}
}
