/*
 * Shows a popup with another player's profile, chosen by player id. Show resets the fields, hides
 * the root and sets which buttons are visible for the given context type, then asks ProxyFriend
 * for the player's data. The reply arrives through Messenger as MSG_FRIEND_GET, which stores it in
 * friendData, reveals the root and fills the UI. The action handlers read friendData, so they
 * expect that reply to have arrived. Sparring is a chain of messages: Invoke_Compare opens the
 * card group picker, SelCardGroup records the chosen group, and startStudyReq confirms and sends
 * the request. The apply reply then opens the compare screen, while a study error plays the tip
 * animation.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 好友信息界面
/// </summary>
public class FriendInfoUI : BaseUI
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
	/// 状态
	/// </summary>
	public UnityEngine.UI.Text State;
	/// <summary>
	/// 粉丝
	/// </summary>
	public UnityEngine.UI.Text Fans;
	/// <summary>
	/// 关注
	/// </summary>
	public UnityEngine.UI.Text Follow;
	/// <summary>
	/// 队伍tip
	/// </summary>
	public UnityEngine.UI.Text InGame;
	/// <summary>
	/// 头像挂点
	/// </summary>
	public Transform hdbordParent;
	/// <summary>
	/// 好友关系
	/// </summary>
	public FriendRelationItem FriendRelationItem;

	#region 按钮

	/// <summary>
	/// 举报按钮
	/// </summary>
	[Header("举报按钮")]
	public GameObject ReportBtn;
	/// <summary>
	/// 信息按钮
	/// </summary>
	[Header("信息按钮")]
	public GameObject InfoBtn;
	/// <summary>
	/// 详情按钮
	/// </summary>
	[Header("详情按钮")]
	public GameObject DataBtn;
	/// <summary>
	/// 切磋按钮
	/// </summary>
	[Header("切磋按钮")]
	public GameObject CompareBtn;
	/// <summary>
	/// 离开队伍
	/// </summary>
	public GameObject LeaveBtn;
	/// <summary>
	/// 踢出队伍
	/// </summary>
	public GameObject KickBtn;
	/// <summary>
	/// 解散队伍按钮
	/// </summary>
	public GameObject DestoryBtn;
	/// <summary>
	/// 设置为队长
	/// </summary>
	public GameObject LeaderBtn;
	/// <summary>
	/// 设置为副官
	/// </summary>
	public GameObject Leader2Btn;
	/// <summary>
	/// 设置为士兵
	/// </summary>
	public GameObject Leader3Btn;

	#endregion
	/// <summary>
	/// Avatar and frame widget under hdbordParent, created on the first UpdateUI and reused after
	/// that.
	/// </summary>
	private HeadAndFrameItem headAndframeItem;
	//0 的UI配置为 屏蔽 私聊
	private int _type;

	//数据
	private MSG.msg_LookPlayerData friendData;
	/// <summary>
	/// Asks UIManager to open the panel, and asks once more if the cast gives null. It then returns
	/// the panel fetched with GetCurUI, logging an error if that is still null.
	/// </summary>
	public static FriendInfoUI Instance
	{
		get
		{
			var ui = UIManager.Instance.OpenUI(UIType.FriendInfoUI) as FriendInfoUI;
			if (ui == null)
			{
				UIManager.Instance.OpenUI(UIType.FriendInfoUI);
			}
			ui = UIManager.Instance.GetCurUI(UIType.FriendInfoUI) as FriendInfoUI;
			if (ui == null)
			{
				RENMERIODebuger.LogError("代码错误，界面没有正常打开");
			}
			return ui;
		}
	}

	/// <summary>
	/// Each subscription here has a matching removal in ReleaseListner, with the same message key
	/// and handler, so the two lists must be changed together.
	/// </summary>
	public override void AddListener()
	{
		base.AddListener();
		Messenger.AddListener<MSG.msg_LookPlayerData>(MSG_FRIEND.MSG_FRIEND_GET_DATA.ToString(), MSG_FRIEND_GET);
		Messenger.AddListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), OnFriendAdd);
		Messenger.AddListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(), OnFriendRemove);
		Messenger.AddListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_RELATION_UPDATE.ToString(), OnFriendUpdate);


		Messenger.AddListener(MSG_COMPARE_STUDY.STUDY_ERROR.ToString(), studyError);
		Messenger.AddListener<MSG.StudyResMsg>(MSG_COMPARE_STUDY.APPLY_STUDY.ToString(), applyStudy);

		Messenger.AddListener(MSG_COMPARE_STUDY.OPEN_UI.ToString(), startStudyReq);
		
        Messenger.AddListener<uint>(MSG_CARD.MSG_CARD_GROUP_EQUIP.ToString(), SelCardGroup);

	}

	public override void ReleaseListner()
	{
		base.ReleaseListner();
		Messenger.RemoveListener<MSG.msg_LookPlayerData>(MSG_FRIEND.MSG_FRIEND_GET_DATA.ToString(),MSG_FRIEND_GET);
		Messenger.RemoveListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_ADD.ToString(), OnFriendAdd);
		Messenger.RemoveListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_REMOVE.ToString(), OnFriendRemove);
		Messenger.RemoveListener<MSG.msg_FriendData>(MSG_FRIEND.MSG_FRIEND_RELATION_UPDATE.ToString(), OnFriendUpdate);

		Messenger.RemoveListener(MSG_COMPARE_STUDY.STUDY_ERROR.ToString(), studyError);
		Messenger.RemoveListener<MSG.StudyResMsg>(MSG_COMPARE_STUDY.APPLY_STUDY.ToString(), applyStudy);

		Messenger.RemoveListener(MSG_COMPARE_STUDY.OPEN_UI.ToString(), startStudyReq);

        Messenger.RemoveListener<uint>(MSG_CARD.MSG_CARD_GROUP_EQUIP.ToString(), SelCardGroup);
	}

	
	public override void OnLoad()
	{
		base.OnLoad();
	}

	/// <summary>
	/// 显示详情
	/// </summary>
	/// <param name="playerid"></param>
	/// <param name="report"></param>
	/// <param name="type">0：好友界面 1：队伍界面 被邀请入队雾化界面</param>
	public void Show(int playerid, bool report = false, int type = 0)
	{
		// Clears the previous player's data and hides the root until the reply for the new id
		// arrives. Fans and Follow show "0" in the meantime.
		friendData = null;
		_type = type;
		SetState(false);

		ReportBtn.SetActive(report);
		Fans.text = "0";
		Follow.text = "0";
		// If playerid is zero or negative, no request is sent, so the root stays hidden.
		if (playerid > 0)
			ProxyFriend.Instance.MSG_LOOK_PLAYER_REQ(playerid);

		LeaveBtn.SetActive(false);
		KickBtn.SetActive(false);
		DestoryBtn.SetActive(false);
		LeaderBtn.SetActive(false);
		Leader2Btn.SetActive(false);
		Leader3Btn.SetActive(false);
		DataBtn.SetActive(true);
		// The defaults show DataBtn, show InfoBtn only for type 0, and hide every team button. The
		// branches below override this per type. For example, type 5 ends with Kick, Leader and
		// Leader3 visible and DataBtn still visible from the default. Types 1 and 2 hide DataBtn.
		// Any type above 7 keeps the defaults.
		InfoBtn.SetActive(type == 0);

		SetGameTip(false);

		if (type == 1)
		{

			LeaveBtn.SetActive(true);
			KickBtn.SetActive(false);
			DestoryBtn.SetActive(false);
			LeaderBtn.SetActive(false);
			Leader2Btn.SetActive(false);
			Leader3Btn.SetActive(false);
			DataBtn.SetActive(false);
		}
		else if (type == 2)
		{

			LeaveBtn.SetActive(false);
			KickBtn.SetActive(false);
			DestoryBtn.SetActive(true);
			LeaderBtn.SetActive(false);
			Leader2Btn.SetActive(false);
			Leader3Btn.SetActive(false);
			DataBtn.SetActive(false);
		}
		else if (type == 3)
		{

			LeaveBtn.SetActive(false);
			KickBtn.SetActive(false);
			DestoryBtn.SetActive(false);
			LeaderBtn.SetActive(false);
			Leader2Btn.SetActive(false);
			Leader3Btn.SetActive(false);
		}
		else if (type == 4)
		{

			LeaveBtn.SetActive(false);
			KickBtn.SetActive(true);
			DestoryBtn.SetActive(false);
			LeaderBtn.SetActive(false);
			Leader2Btn.SetActive(false);
			Leader3Btn.SetActive(false);
		}
		else if (type == 5)
		{

			LeaveBtn.SetActive(false);
			KickBtn.SetActive(true);
			DestoryBtn.SetActive(false);
			LeaderBtn.SetActive(true);
			Leader2Btn.SetActive(false);
			Leader3Btn.SetActive(true);
		}
		else if (type == 6)
		{

			LeaveBtn.SetActive(false);
			KickBtn.SetActive(true);
			DestoryBtn.SetActive(false);
			LeaderBtn.SetActive(true);
			// For type 6, the deputy button appears only when ProxyTeam.GET_IS_LEADER() returns 0.
			Leader2Btn.SetActive(ProxyTeam.Instance.GET_IS_LEADER() == 0);
			Leader3Btn.SetActive(false);
		}
		else if (type == 7)
		{
			DataBtn.SetActive(true);
			LeaveBtn.SetActive(false);
			KickBtn.SetActive(false);
			DestoryBtn.SetActive(false);
			LeaderBtn.SetActive(false);
			Leader2Btn.SetActive(false);
			Leader3Btn.SetActive(false);
		}
	}

	/// <summary>
	/// 离开队伍
	/// </summary>
	public void LeaveTeam()
	{
		TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.TEAM_OPRATE_LEAVE, TextUtil.OK, TextUtil.Cancel, () =>
		{
			ProxyTeam.Instance.MSG_ESC_TEAM();
		});
		// The panel closes as soon as the dialog opens; the leave request is sent only if the
		// player confirms.
		Invoke_Close();
	}

	/// <summary>
	/// 踢出队伍
	/// </summary>
	public void KickTeam()
	{
		// Uses friendData both for the dialog text and for the id in the callback, which reads the
		// field when the player confirms, not when the dialog opens.
		TooltipUI.Instance.OpenOKCancelTooltip(string.Format(TextUtil.TEAM_OPRATE_KICK, friendData.player_name), TextUtil.OK, TextUtil.Cancel, () =>
		{
			ProxyTeam.Instance.MSG_KICK_TEAM(friendData.player_id);
		});
		Invoke_Close();
	}

	/// <summary>
	/// 解散队伍
	/// </summary>
	public void DestoryTeam()
	{
		TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.TEAM_OPRATE_DESTORY, TextUtil.OK, TextUtil.Cancel, () =>
		{
			ProxyTeam.Instance.MSG_DESTORY_TEAM();
		});
		Invoke_Close();
	}

	/// <summary>
	/// 设置为队长
	/// </summary>
	public void Leader()
	{
		TooltipUI.Instance.OpenOKCancelTooltip(
			string.Format(TextUtil.TEAM_OPRATE_MOVE, friendData.player_name), TextUtil.OK, TextUtil.Cancel, () =>
			{
				// Passes 3 as the position argument; Leader2 passes 2 and Leader3 passes 1.
				ProxyTeam.Instance.MSG_CHANGE_TEAM(friendData.player_id, 3);
			});
		Invoke_Close();
	}

	/// <summary>
	/// 设置为副官
	/// </summary>
	public void Leader2()
	{
		// Unlike Leader, this sends the change straight away with no confirmation dialog.
		ProxyTeam.Instance.MSG_CHANGE_TEAM(friendData.player_id, 2);
		Invoke_Close();
	}

	/// <summary>
	/// 设置为士兵
	/// </summary>
	public void Leader3()
	{
		ProxyTeam.Instance.MSG_CHANGE_TEAM(friendData.player_id, 1);
		Invoke_Close();
	}
	
	#region 监听
	/// <summary>
	/// 请求到好友信息
	/// </summary>
	private void MSG_FRIEND_GET(MSG.msg_LookPlayerData data)
	{
		// A null reply keeps the root hidden; otherwise the panel is shown and filled.
		friendData = data;
		if (friendData == null)
		{
			SetState(false);
		}
		else
		{
			SetState(true);
			UpdateUI();
		}
	}
	/// <summary>
	/// 设置显示
	/// </summary>
	private void SetState(bool isShow)
	{
		Root.gameObject.SetActive(isShow);
	}
	/// <summary>
	/// 刷新UI
	/// </summary>
	public override void UpdateUI()
	{
		base.UpdateUI();
		// Expects friendData to be set, since every field below reads it.
		Fans.text = friendData.fans_num + "";
		Follow.text = friendData.follow_num + "";
		if (headAndframeItem == null)
		{
			headAndframeItem =
						 ToolUtils.CreateItem<HeadAndFrameItem>(hdbordParent.gameObject, "");
		}
		if (headAndframeItem != null)
		{
			headAndframeItem.SetData(friendData.head_icon, friendData.head_frame, friendData.player_id.ToString());
		}
		PlayerName.text = friendData.player_name;
        TournamentConfig.tournament t = TournamentConfig.FindtournamentById(friendData.season_rank_max, true);
        // If no tournament matches season_rank_max, RankName and RankIco keep whatever they showed
        // before.
        if (t != null)
        {
            RankName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.TournamentConfig, t.id));
            RankIco.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + t.rankType);

        }
		_UpdateRelation();
		// The online state comes from the local friend list. A player who is not in that list gets
		// an empty state text.
		MSG.msg_FriendData dataInfo = ProxyFriend.Instance.GetFriendData(friendData.player_id);
		if (dataInfo != null)
			State.text = TextUtil.GetStateTxt(dataInfo.is_online, dataInfo.relation);
		else
			State.text = string.Empty;
	}
	/// <summary>
	/// 更新关系
	/// </summary>
	protected void _UpdateRelation()
	{
		FriendRelationItem.SetData(friendData.player_id);
	}
	/// <summary>
	/// 新朋友
	/// </summary>
	private void OnFriendAdd(MSG.msg_FriendData data)
	{
		// Reacts only to messages about the player being shown; other players' changes are
		// ignored.
		if (friendData != null && data.player_id == friendData.player_id)
		{
			UpdateUI();
		}
	}
	/// <summary>
	/// 删除朋友
	/// </summary>
	private void OnFriendRemove(MSG.msg_FriendData data)
	{
		if (friendData != null && data.player_id == friendData.player_id)
		{
			UpdateUI();
			// After a remove or a relation update for the shown player, the panel is refreshed and
			// then closed.
			Invoke_Close();
		}
	}

	private void OnFriendUpdate(MSG.msg_FriendData data)
	{
		if (friendData != null && data.player_id == friendData.player_id)
		{
			UpdateUI();
			Invoke_Close();
		}
	}
	#endregion
	#region 回调
	/// <summary>
	/// 打开详情
	/// </summary>
	public void Invoke_LookFriend()
	{
		if (friendData != null)
		{
			PersonnalDataUI.Open(friendData);
			Invoke_Close();
		}
		else
		{
			RENMERIODebuger.LogError("未找到该好友的信息");
			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, LanguageConfig.Get("A1299"));
		}

	}
	/// <summary>
	/// 打开聊天UI，并且选择关注界面
	/// </summary>
	public void Invoke_SendMsg()
	{
		if (friendData != null)
		{
			// Reuses a ChatUI that is already open, otherwise opens one, then switches it to the
			// GuanZhu tab.
			var ui = UIManager.Instance.GetCurUI(UIType.ChatUI) as ChatUI;
			if (ui == null)
			{
				ui = UIManager.Instance.OpenUI(UIType.ChatUI) as ChatUI;
			}
			if (ui != null)
			{
				ui.ChatTabPanel.Toggle(ChatUI.ChatPanelType.GuanZhu);
				// Registers the shown player with ProxyFriend before looking it up and passing its
				// relation to the attention panel.
				ProxyFriend.Instance.AddFansData(friendData);
				var data = ProxyFriend.Instance.GetFriendData(friendData.player_id);
				ui.AttentionManagerPanel.SetData((MSG.RelationShip)data.relation,data);
			}
		}

		// Closes the panel even when friendData is null.
		Invoke_Close();

	}
	/// <summary>
	/// 屏蔽
	/// </summary>
	public void Invoke_Shield()
	{
		if (friendData != null)
		{
			// On confirmation, shows the success tip and sends a report for this player through
			// ProxyChat.
			TooltipUI.Instance.OpenOKCancelTooltip(string.Format(TextUtil.ChatReport, friendData.player_name), TextUtil.OK, TextUtil.Cancel, () =>
			{
				TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ReportSucess);
				ProxyChat.Instance.Report(friendData.player_id);
			});

		}
	}
	/// <summary>
	/// 切磋
	/// </summary>
	public void Invoke_Compare()
	{
		if (friendData != null)
		{
			// The checks run in order: a local friend record exists, IsFriend holds, the player is
			// not offline (is_online 0) and not in states 2 to 6. For example, is_online 1 passes
			// every check and opens CardGroupSelectUI, while 4 stops at the in-battle tip.
			MSG.msg_FriendData data = ProxyFriend.Instance.GetFriendData(friendData.player_id);
			if (data != null)
			{
				//判断是否是好友
				if (!ProxyFriend.Instance.IsFriend(data.player_id))
				{
					TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.StudyError);
					return;
				}
				//好友不在线
				if (data.is_online == 0)
				{
					TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, string.Format(TextUtil.OffLine, data.player_name));
					return;
				}
				if (data.is_online == 2 || data.is_online == 3 || data.is_online == 6 || data.is_online == 5 || data.is_online == 4)
				{
					TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.InBattleNoStudy);
					return;
				}
				UIManager.Instance.OpenUI(UIType.CardGroupSelectUI);

			}
			else
			{
				TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.StudyError);
				RENMERIODebuger.LogError(GetType() + "/msg_FriendData 数据为空，请重新检查！");
			}
		}
		else
		{
			RENMERIODebuger.LogError("friendData 数据为空！");
		}

	}
	#endregion
	
	#region 牌组选择回调

	/// <summary>
	/// Card group chosen in the picker. It is never reset here, so a later sparring request reuses
	/// the last selection.
	/// </summary>
	int _groundId;
	private void SelCardGroup(uint groundId)
	{
		// A uint above int.MaxValue becomes negative here, and startStudyReq then ignores it.
		_groundId = (int)groundId;
		
	}

	private void startStudyReq()
	{
		// Does nothing until a positive group id has been recorded by SelCardGroup.
		if (_groundId > 0)
		{
			TooltipUI.Instance.OpenOKCancelTooltip(string.Format(TextUtil.IsCompareText, ProxyCard.Instance.GetGroupData(_groundId).GroupName), TextUtil.OK, TextUtil.Cancel,
				() =>
				{
					ProxyStudy.Instance.MSG_APPLY_STUDY_REQ(_groundId, friendData.player_id);
				});

		}
	}

	private void applyStudy(MSG.StudyResMsg _studyResMsg)
	{
		if (_studyResMsg != null)
		{
			CompareNotesUI.Open(_studyResMsg);
		}
	}
	#endregion

	/// <summary>
	/// Applies ToolUtils' gray color when isGray is true, otherwise its white color.
	/// </summary>
	private void SetGray(GameObject go, bool isGray)
	{
		Color color = isGray ? ToolUtils.UIGrayColor : ToolUtils.UIWhiteColor;
		ToolUtils.SetColor(go, color);
	}



	private void studyError()
	{
		GameCallBack();
	}

	/// <summary>
	/// 设置队伍提示的显示
	/// </summary>
	private void SetGameTip(bool isShow)
	{
		// Sets InGame inactive.
		InGame.gameObject.SetActive(false);
	}
	private void GameCallBack()
	{
		var isShow = true;
		SetGameTip(isShow);
		// Snaps the tip to y 89 at full opacity, then moves it to y 129 while fading it out over 2
		// seconds, killing its tweens and hiding it when done.
		InGame.transform.DOLocalMoveY(89, 0.01f);
		InGame.DOFade(1, 0.01f);
		if (isShow)
		{
			InGame.transform.DOLocalMoveY(129, 2f);
			InGame.DOFade(0, 2f).OnComplete(() =>
			{
				InGame.DOKill();
				SetGameTip(false);
			});
		}
		// Chooses the message by the friend's online state: 2 or 3 gives the in-battle tip, and
		// any other value gives the cancel tip with the player's name.
		var data = ProxyFriend.Instance.GetFriendData(friendData.player_id);
		if (data.is_online == 3 || data.is_online == 2)
		{
			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.InBattle);
		}
		else
		{
			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, string.Format(TextUtil.CancelStudy, data.player_name));
		}
	}
}
