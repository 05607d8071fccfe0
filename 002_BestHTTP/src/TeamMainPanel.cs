/*
 * Drives the team tab, which shows either a team browser for players without a team or the
 * player's own team with members, a chat preview and a paged activity record. OpenPanel picks the
 * mode from ProxyTeam's team data and sends a MSG_TEAM_COMMON_REQ. The replies arrive as Messenger
 * events whose handlers refill the scroll views from lists held in ProxyTeam. selectData links the
 * browser selection to the join button. The record view keeps dynamicdatalist and _isfirstHud
 * between pages, and listenScrollview asks for the next page starting after the last record's Id.
 */
using UnityEngine;
using UnityEngine.UI;
using MSG;
using System;
using System.Collections.Generic;
using NorlaLix;
using SuperScrollView;

public class TeamMainPanel : UISinglePanel
{
	public Text teamId;
	public Text teamName;
	public Text teamContent;
	public Text teamLeader;
	public Image teamLogo;
	public Text teamCount;
	public Button joinBtn;
	public Button askBtn;
	public Toggle option;
	public InputField input;
	public GameObject NoTeam;
	public GameObject Team;
	public GameObject TeamInfo;
	public DynamicInfinityScrollView memberList;
	public DynamicInfinityScrollView teamList;
	public GameObject tips;
	public GameObject check;
	public Image leaderRank;
	public Toggle option1;
	public Toggle option2;

	/// <summary>
	/// Team last passed to OnSelectTeam; Invoke_Join reads its member count and id from here.
	/// </summary>
	MSG.msg_TeamData selectData;
	public Text ChatContent;
    /// <summary>
    /// Limit on the chat preview as measured by ToolUtils.CalculatePlaces; longer lines are cut to
    /// this and get "..." appended.
    /// </summary>
    public int ChatMaxContent = 120;

    public GameObject quick;
	public GameObject destroy;

	/// <summary>
	/// Each subscription here has a matching removal in ReleaseListener; TeamUI calls both for this
	/// panel.
	/// </summary>
	public override void AddListener()
	{
		base.AddListener();

		Messenger.AddListener<msg_TeamData>(MSG_TEAM.SELECT_TEAM.ToString(), OnSelectTeam);
		Messenger.AddListener(MSG_TEAM.SHOW_MEMBER_LIST.ToString(), ShowMemberList);
		Messenger.AddListener(MSG_TEAM.SHOW_TEAM_LIST.ToString(), ShowTeamList);
		Messenger.AddListener(MSG_TEAM.CHANGE_MEMBER.ToString(), CHANGE_MEMBER);
        Messenger.AddListener<MSG.msg_ChatData>(MSG_UI.MSG_UI_RES_ONE_CHAT.ToString(), UpdateChatDisplay);
    }

	public override void ReleaseListener()
	{
		base.ReleaseListener();

		Messenger.RemoveListener<msg_TeamData>(MSG_TEAM.SELECT_TEAM.ToString(), OnSelectTeam);
		Messenger.RemoveListener(MSG_TEAM.SHOW_MEMBER_LIST.ToString(), ShowMemberList);
		Messenger.RemoveListener(MSG_TEAM.SHOW_TEAM_LIST.ToString(), ShowTeamList);
		Messenger.RemoveListener(MSG_TEAM.CHANGE_MEMBER.ToString(), CHANGE_MEMBER);
        Messenger.RemoveListener<MSG.msg_ChatData>(MSG_UI.MSG_UI_RES_ONE_CHAT.ToString(), UpdateChatDisplay);
    }
    /// <summary>
    /// Maps the role code from ProxyTeam.SHOW_INFO_UI() to buttons: 1 shows only quick, 2 shows
    /// only check, 3 shows check and destroy, and any other value hides all three.
    /// </summary>
    public void CHANGE_MEMBER()
	{
		var state = Singleton<ProxyTeam>.Instance.SHOW_INFO_UI();
		check.SetActive(state == 2 || state == 3);
		quick.SetActive(state == 1);
		destroy.SetActive(state == 3);
	}

	/// <summary>
	/// Fills the browser from the recommended list and turns option off so the filter toggle
	/// matches the list shown. With teams, OnSelectTeam on the first entry selects it and sets the
	/// list provider; with none, the info area and both buttons hide and tips shows.
	/// </summary>
	public void ShowTeamList()
	{
		List<msg_TeamData> list = Singleton<ProxyTeam>.Instance.getCommmendlist;
		option.isOn = false;
		if (list.Count == 0)
		{
			TeamInfo.SetActive(false);
			joinBtn.gameObject.SetActive(false);
			askBtn.gameObject.SetActive(false);
			teamList.SetDataProvider(list);
			teamList.ResetUI();
		}
		else
		{
			TeamInfo.SetActive(true);
			OnSelectTeam(list[0]);
		}
		tips.SetActive(list.Count == 0);
	}

	public void ShowMemberList()
	{
		// Sorting happens before the list is handed to the scroll view, so rows appear in
		// ProxyTeam's order; the sort toggles later re-sort the same list.
		Singleton<ProxyTeam>.Instance.sortMemberlist();

		memberList.SetDataProvider(Singleton<ProxyTeam>.Instance.getMemberlist);
		memberList.ResetUI();

		// Shows current members over the config value with id 5003, e.g. 7 members and a value of
		// 30 give "7/30"; Invoke_Join uses the same value as the full mark.
		teamCount.text = Singleton<ProxyTeam>.Instance.getMemberlist.Count + "/" + ParameterConfig.FindparameterById(5003).value;
		teamLeader.text = Singleton<ProxyTeam>.Instance.getTeamData.team_leader_name;
		var dan = TournamentConfig.FindtournamentById(Singleton<ProxyTeam>.Instance.getTeamData.team_leader_dan);
		if (dan != null)
		{
			leaderRank.sprite = UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + dan.rankType);
		}

		// Refreshes the role-dependent buttons now that the member list is in place.
		CHANGE_MEMBER();

        // Cleared first; the cached last team message, possibly null, then goes through the same
        // path as a live chat message.
        ChatContent.text = string.Empty;
        UpdateChatDisplay(Singleton<ProxyChat>.Instance.GetLastChatData(ChatType.CT_Team));
    }

    /// <summary>
    /// Stores the team, fills the header and tells ProxyTeam, then rebinds the list to the allow
    /// list or the recommended list depending on option.
    /// </summary>
    public void OnSelectTeam(msg_TeamData data)
	{
		selectData = data;

		SetTeamData(data);

		Singleton<ProxyTeam>.Instance.SetSelectTeam(data.team_id);

		if (option.isOn)
		{
			teamList.SetDataProvider(Singleton<ProxyTeam>.Instance.getAllowlist());
		}
		else
		{
			teamList.SetDataProvider(Singleton<ProxyTeam>.Instance.getCommmendlist);
		}

		// team_condition picks the entry button: 0 shows join, 1 shows ask, 2 hides both, and
		// other values leave the buttons as they were.
		if (data.team_condition == 0)
		{
			askBtn.gameObject.SetActive(false);
			joinBtn.gameObject.SetActive(true);
		}

		if (data.team_condition == 1)
		{
			askBtn.gameObject.SetActive(true);
			joinBtn.gameObject.SetActive(false);
		}

		if (data.team_condition == 2)
		{
			askBtn.gameObject.SetActive(false);
			joinBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Fills the header from one team; it serves both the browser selection and the player's own
	/// team in OpenPanel.
	/// </summary>
	public void SetTeamData(msg_TeamData data)
	{
		// Undoes the gray tint that Invoke_Join puts on askBtn whenever a team is shown.
		ToolUtils.SetColor(askBtn.gameObject, ToolUtils.UIWhiteColor);
		teamId.text = "(ID:" + data.team_id + ")";
		teamName.text = data.team_name + "";
		teamContent.text = data.team_content;
		teamLeader.text = data.team_leader_name;

        teamLogo.sprite = Singleton<ProxyTeam>.Instance.GetTeamIcon(data.team_logo);

        var info = ParameterConfig.FindparameterById(5003);
		teamCount.text = data.team_member_num + "/" + info.value;
		var dan = TournamentConfig.FindtournamentById(data.team_leader_dan);
		if (dan != null)
		{
			leaderRank.sprite = UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + dan.rankType);
		}

		// An empty description falls back to TextUtil.DEFAULT_CONTENT; this must stay after the
		// plain assignment above.
		if (data.team_content == string.Empty)
		{
			teamContent.text = TextUtil.DEFAULT_CONTENT;
		}
	}
	#region button
	public void Invoke_Join()
	{
		// Only an exact match with the config value with id 5003 counts as full; e.g. 30 of 30
		// shows the tip and returns without sending a request.
		if (selectData.team_member_num == ParameterConfig.FindparameterById(5003).value)
		{
			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamFULL_PEOPLE);
			return; ;
		}

		// askBtn is grayed before the request is sent; SetTeamData turns it white again.
		ToolUtils.SetColor(askBtn.gameObject, ToolUtils.UIGrayColor);
		Singleton<ProxyTeam>.Instance.JionTeam(selectData.team_id);
	}
	#endregion
	#region open
	/// <summary>
	/// Resets the input, sets both sort toggles on and hides the record view, then branches. With a
	/// team id above 0 it asks for the member list and shows the header at once from cached data;
	/// otherwise it shows the browser and asks for the team list. base.OpenPanel runs last.
	/// </summary>
	public override void OpenPanel(bool forceInit = true)
	{
		input.text = string.Empty;
		option1.isOn = true;
		option2.isOn = true;
		dynamicInfo.SetActive (false);
		var team = Singleton<ProxyTeam>.Instance.getTeamData;
		if (team != null && team.team_id > 0)
		{
			msg_TeamCommonReq req = new msg_TeamCommonReq();
			req.msg_type = msg_TeamCommonReq.CHILD_TYPE.MEMBER_LIST;
			req.int_value = team.team_id;
			teamMemTitle.SetActive (true);
            Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_TEAM_COMMON_REQ, req);
			SetTeamData(team);
			NoTeam.SetActive(false);
			Team.SetActive(true);
			TeamInfo.SetActive(true);
		}
		else
		{
			Team.SetActive(false);
			NoTeam.SetActive(true);
			msg_TeamCommonReq req = new msg_TeamCommonReq();
			req.msg_type = msg_TeamCommonReq.CHILD_TYPE.TEAM_LIST;
			req.int_value = 0;
            Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_TEAM_COMMON_REQ, req);
		}
        base.OpenPanel(forceInit);
    }

	public override void ClosePanel(bool forceInit = true)
	{
		// Hides the record view so the panel does not reopen in it.
		dynamicInfo.SetActive (false);
        base.ClosePanel(forceInit);
	}

	#endregion
	#region button
	public void Invoke_Bourse()
	{
	}

	public void Invoke_Dynamic()
	{
		Singleton<UIManager>.Instance.OpenUI(UIType.TeamDynamicUI);
	}

	public void Invoke_Invite()
	{
		Singleton<UIManager>.Instance.OpenUI(UIType.TeamInviteUI);
	}

	public void Invoke_Apply()
	{
		Singleton<ProxyTeam>.Instance.MSG_APPLY_LIST();
	}
	#endregion
	#region action
	/// <summary>
	/// onPress is not read; option.isOn decides. On shows ProxyTeam's allow list, and off falls
	/// back to ShowTeamList, which also sets option off.
	/// </summary>
	public void Inovke_ChangeCondition(bool onPress)
	{
		if (option.isOn)
		{
			List<msg_TeamData> list = Singleton<ProxyTeam>.Instance.getAllowlist();
			if (list.Count == 0)
			{
				TeamInfo.SetActive(false);
				joinBtn.gameObject.SetActive(false);
				askBtn.gameObject.SetActive(false);
			}
			else
			{
				TeamInfo.SetActive(true);
				OnSelectTeam(list[0]);
			}
			tips.SetActive(list.Count == 0);
			teamList.SetDataProvider(list);
			teamList.ResetUI();

		}
		else
		{
			ShowTeamList();
		}
	}
	/// <summary>
	/// Non-empty input searches by that text, while empty input asks for the plain team list;
	/// results come back through the socket.
	/// </summary>
	public void Invoke_search()
	{
		msg_TeamCommonReq req = new msg_TeamCommonReq();
		if (input.text != string.Empty)
		{
			req.msg_type = msg_TeamCommonReq.CHILD_TYPE.TEAM_SEARCH;
			req.str_value = input.text;
		}
		else
		{
			req.msg_type = msg_TeamCommonReq.CHILD_TYPE.TEAM_LIST;
		}
		req.int_value = 0;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_TEAM_COMMON_REQ, req);
	}
	#endregion
	#region rank

	
		
	/// <summary>
	/// Sorts ProxyTeam's member list by member_type, ascending when option1 is on and descending
	/// otherwise, then rebinds memberList. List.Sort reorders that list object itself and is not
	/// stable, so members of equal type may swap places.
	/// </summary>
	public void Inovke_PositionRank(bool onPress)
	{
		List<msg_TeamMemberData> list = Singleton<ProxyTeam>.Instance.getMemberlist;

		if (option1.isOn)
		{
			list.Sort(delegate(msg_TeamMemberData a, msg_TeamMemberData b)
			{
				return a.member_type.CompareTo(b.member_type);
			});
		}
		else
		{
			list.Sort(delegate(msg_TeamMemberData a, msg_TeamMemberData b)
			{
				return b.member_type.CompareTo(a.member_type);
			});

		}
		memberList.SetDataProvider(list);
		memberList.ResetUI();
	}
	/// <summary>
	/// Same as Inovke_PositionRank, but keyed on season_dan and driven by option2.
	/// </summary>
	public void Inovke_DuanRank(bool onPress)
	{
		List<msg_TeamMemberData> list = Singleton<ProxyTeam>.Instance.getMemberlist;
		if (option2.isOn)
		{
			list.Sort(delegate(msg_TeamMemberData a, msg_TeamMemberData b)
			{
				return a.season_dan.CompareTo(b.season_dan);
			});
		}
		else
		{
			list.Sort(delegate(msg_TeamMemberData a, msg_TeamMemberData b)
			{
				return b.season_dan.CompareTo(a.season_dan);
			});
		}

		memberList.SetDataProvider(list);
		memberList.ResetUI();
	}
	#endregion
	#region rightButton
	/// <summary>
	/// Leaving and disbanding send their request only after the player confirms in the OK/Cancel
	/// tooltip.
	/// </summary>
	public void Inovke_Quick()
	{
		TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.TEAM_OPRATE_LEAVE, TextUtil.OK, TextUtil.Cancel, delegate
		{
			Singleton<ProxyTeam>.Instance.MSG_ESC_TEAM();
		});
	}
	public void Inovke_Destory()
	{
		TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.TEAM_OPRATE_DESTORY, TextUtil.OK, TextUtil.Cancel, delegate
		{
			Singleton<ProxyTeam>.Instance.MSG_DESTORY_TEAM();
		});
	}
	#endregion

	/// <summary>
	/// Reuses an open chat window or opens one, then switches it to the channel tab and the team
	/// channel.
	/// </summary>
	public void Invoke_Chat()
	{ 
		var chatUI = Singleton<UIManager>.Instance.GetCurUI(UIType.ChatUI) as ChatUI;
		if (null == chatUI)
		{
			chatUI = Singleton<UIManager>.Instance.OpenUI(UIType.ChatUI) as ChatUI;
		}

		if (null != chatUI)
		{
			chatUI.ChatTabPanel.Toggle(ChatUI.ChatPanelType.PinDao);
			chatUI.ChannelPanel.TeamToggleClick();
		}
	}

  /// <summary>
  /// A null message yields an empty line, and a type 4 message becomes "name:content", cut when too
  /// long. When share_type is 1, CreateLink sets the text instead and the built line is dropped.
  /// </summary>
  private void UpdateChatDisplay(MSG.msg_ChatData chatData)
    {
        // Only chat type 4 builds text; other types leave the shown line as it is.
        if (null != chatData && chatData._type != 4)
        {
            return;
        }
        string text = string.Empty;
        if (null != chatData && chatData._type == 4)
        {
            text = string.Format("{0}:{1}", chatData.player_name, chatData._centent);
            int index = ToolUtils.CalculatePlaces(text);
            // Example: if CalculatePlaces gives 130 and ChatMaxContent is 120, text is cut at
            // GetStrIndex(text, 120) and "..." is added.
            if (index > ChatMaxContent)
            {
                  text = text.Remove(ToolUtils.GetStrIndex(text, ChatMaxContent)) + "...";
            }
        }
        if(null != chatData && chatData.share_type == 1)
        {
            CreateLink(chatData.player_name, chatData._centent);
        }
        else
        {
             ChatContent.text = ToolUtils.FilterWord(text);
        }
    }



	public GameObject dynamicInfo;
	public GameObject teamMemTitle;
	/// <summary>
	/// Switches to the record view: hides the member title, shows dynamicInfo, clears ProxyTeam's
	/// cached records and requests the first page with id 0, with loading shown until getData runs.
	/// </summary>
	public void Invoke_Record()
	{
		teamMemTitle.SetActive (false);
		dynamicInfo.SetActive (true);
		loading.SetActive (false);
		Singleton<ProxyTeam>.Instance.ClearDynamicList();
		if (loading.activeSelf && !_isfirstHud) 
		{
			loading.SetActive (false);
			return;
		}
		loading.SetActive (true);
		sendToHttp ();
	}
    private void sendToHttp()
    {
		Singleton<ProxyTeam>.Instance.GetTeamRecord (() => getData (), 0);
    }

	/// <summary>
	/// Callback for each GetTeamRecord reply; rebuilds the list view, shows empty when no records
	/// are cached, and hides loading.
	/// </summary>
	private void getData()
	{
		UpdateUI();
		if (empty != null)
		{
			empty.SetActive(dynamicdatalist.Count <= 0);
		}

		loading.SetActive (false);

	}

	public LoopListView2 mLoopListView;

	public GameObject loading;

	/// <summary>
	/// Records being shown, refreshed from ProxyTeam in UpdateUI and read by OnGetItemByIndex and
	/// listenScrollview.
	/// </summary>
	List<msg_TeamRecord> dynamicdatalist;

	/// <summary>
	/// The first call initialises mLoopListView with OnGetItemByIndex as its item callback. Later
	/// calls only update the count and redraw the visible items, as tracked by _isfirstHud.
	/// </summary>
	public override void UpdateUI()
	{
		base.UpdateUI();
		dynamicdatalist = Singleton<ProxyTeam>.Instance.GetdynamicInfolist();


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

	/// <summary>
	/// Returns null outside 0..Count-1 or when ProxyTeam has no record at that index; otherwise it
	/// takes a new "DynamicItem1" item and fills it.
	/// </summary>
	private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
	{
		if (index < 0 || index >= dynamicdatalist.Count)
			return null;
		msg_TeamRecord name = Singleton<ProxyTeam>.Instance.GetTeamRecordByIndex(index);
		if (name == null)
			return null;
		LoopListViewItem2 item = null;

		item = listView.NewListViewItem("DynamicItem1");

		TeamDynamicItem it = item.GetComponent<TeamDynamicItem>();
		if (item.IsInitHandlerCalled == false)
		{
			item.IsInitHandlerCalled = true;
		}
		it.SetData(name);
		return item;
	}

	private bool _isfirstHud = true;

	public GameObject empty;

	private float oldvar;
	private float curvar;
	float minHight = -0.001f;

    /// <summary>
    /// Loads the next page when y crosses from above minHight to at or below it while moving down.
    /// E.g. oldvar 0.02 and curvar -0.01 trigger one request; the next event has oldvar -0.01,
    /// which is not above minHight, so nothing repeats until the view scrolls back up.
    /// </summary>
    public void listenScrollview(Vector2 vec)
	{
            curvar = vec.y;
            if (oldvar > minHight && oldvar > curvar && curvar <= minHight
                && dynamicdatalist != null && dynamicdatalist.Count > 0)
            {
			loading.SetActive (true);
			int n = dynamicdatalist.Count;
			int lastId = dynamicdatalist[n - 1].Id;
			Singleton<ProxyTeam>.Instance.GetTeamRecord (() => getData (), lastId);

            }
            oldvar = curvar;

	}

   /// <summary>
   /// Splits on "~" and drops empty parts. With three or more parts, the last part is shown in red
   /// bold inside brackets, e.g. "a~b~Shop" shows "[Shop]"; with fewer parts ChatContent is left
   /// unchanged. playname is not read.
   /// </summary>
   private void CreateLink(string playname, string GroupName)
    {
        string[] btn = GroupName.Split(new string[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
        string targetUI = string.Empty;
        int length = btn.Length;
        if (length >= 3)
        {
            targetUI = btn[length - 1];

            ChatContent.text = string.Format("<color=#ff0000ff><b>{0}</b></color>"
                , "[" + targetUI + "]");
        }
    }
}
