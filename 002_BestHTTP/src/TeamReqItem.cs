/*
 * Renders one applicant row with head frame, name, level and rank. Its buttons send the accept or
 * refuse decision for that player to the server.
 */
using UnityEngine;
using MSG;
using UnityEngine.UI;
using NorlaLix;
public class TeamReqItem : UIItemBase<msg_TeamMemberData>
{
	public Transform logo;
	public Button Btn;
	public Text name;
	public Text level;
	public Image rank;

	private HeadAndFrameItem _headFrame;

	protected override void OnLoad()
	{
		base.OnLoad();
		Btn.onClick.AddListener(Invoke_Click);
	}
	public override void SetData(msg_TeamMemberData data)
	{
		base.SetData(data);

        UpdateHeadFrame();

		name.text = data.player_name;
		level.text = "Lv." + data.player_lv;
		var dan = TournamentConfig.FindtournamentById(data.season_dan);
		if (dan != null)
		{
			rank.sprite = UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + dan.rankType);
		}
	}

	protected void UpdateHeadFrame()
	{
		if (_headFrame == null)
		{
			_headFrame = ToolUtils.CreateItem<HeadAndFrameItem>(logo.gameObject, string.Empty); 
		}

		if (_headFrame != null)
		{
			_headFrame.SetData(_data.head_icon, _data.head_frame, _data.player_id.ToString());
		}
	}


	#region button
	/// <summary>
	/// Only plays the select sound; unlike TeamMemberItem, it opens nothing.
	/// </summary>
	void Invoke_Click()
	{
		if (_data != null)
		{
			Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_xuanzhong");
		}
	}

	public void Invoke_Agree()
	{
		if (_data != null)
		{
			SetReq(1);
		}
	}

	public void Invoke_Defuse()
	{
		if (_data != null)
		{
			SetReq(0);
		}
	}

	/// <summary>
	/// Sends APPLY_LIST_CHANGE with the applicant's player_id and the decision in int_value:
	/// Invoke_Agree passes 1 and Invoke_Defuse passes 0. No local list is changed here.
	/// </summary>
	public void SetReq(int id)
	{
		if (_data != null)
		{
			msg_TeamCommonReq req = new msg_TeamCommonReq();

			req.msg_type = msg_TeamCommonReq.CHILD_TYPE.APPLY_LIST_CHANGE;
			req.player_id = _data.player_id;
			req.int_value = id;
            Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_TEAM_COMMON_REQ, req);
		}
	}
	#endregion
}
