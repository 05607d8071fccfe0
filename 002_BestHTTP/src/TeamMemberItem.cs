/*
 * Renders one member row with name, level, rank icon, role text and icon, and last-time text, and
 * marks the player's own row with bg. A click hands the row's data to ProxyTeam.SHOW_INFO_UI and
 * plays the select sound.
 */
using UnityEngine;
using UnityEngine.UI;
using MSG;
using NorlaLix;
public class TeamMemberItem : UIItemBase<msg_TeamMemberData>
{
	public GameObject bg;
	public Transform logo;
	public Button Btn;
	public GameObject Choose;
	public Text name;
	public Text level;
	public Image rank;
	public Text condition;
	public Text leader;
	public Image leaderIcon;

	private HeadAndFrameItem _headFrame;

	protected override void OnLoad()
	{
		base.OnLoad();
		Btn.onClick.AddListener(Invoke_Click);
	}

	public override void SetData(msg_TeamMemberData data)
	{
		base.SetData(data);
		Choose.SetActive(false);

        // Must come after base.SetData, because UpdateHeadFrame reads _data.
        UpdateHeadFrame();

		name.text = data.player_name;
		level.text = "Lv." +data.player_lv;
		var dan = TournamentConfig.FindtournamentById(data.season_dan);
		if (dan != null)
		{
			rank.sprite = UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + dan.rankType);
		}
		leader.text = GetJobName(data.member_type);

		condition.text = ToolUtils.getOffLineTime(data.last_time);
		// member_type 1 hides the role icon, while 2 and 3 show different atlas sprites; other
		// values leave the icon unchanged.
		if (data.member_type == 1)
		{
			leaderIcon.gameObject.SetActive(false);
		}
		else if (data.member_type == 2)
		{
			leaderIcon.gameObject.SetActive(true);
			leaderIcon.sprite = UIPathDefines.GetSpriteByPath("Atlas_TeamUI", "team_icon_07");
		}
		else if (data.member_type == 3)
		{
			leaderIcon.gameObject.SetActive(true);
			leaderIcon.sprite = UIPathDefines.GetSpriteByPath("Atlas_TeamUI", "team_icon_06");
		}

		// Compares the row with the logged-in player's id, which is parsed from a string;
		// int.Parse throws if that id is not numeric.
		bg.SetActive(data.player_id == int.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id));
		// last_time 0 colors the condition text green (2,210,29), and any other value colors it
		// gray (169,169,169).
		if (data.last_time == 0)
		{
			condition.color = new Color(2f / 255, 210f / 255, 29f / 255);
		}
		else
		{
			condition.color = new Color(169f / 255, 169f / 255, 169f / 255);
		}
	}


	/// <summary>
	/// Creates the head frame under logo on the first call and reuses it on later SetData calls.
	/// </summary>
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

	/// <summary>
	/// Ids 1, 2 and 3 map to text entries; any other id gives an empty string.
	/// </summary>
	public string GetJobName(int id)
	{
		string str = string.Empty;
		if (id == 1)
		{
			str = TextUtil.TEAM_MEMBER_M;
		}
		if (id == 2)
		{
			str = TextUtil.TEAM_MEMBER_LEADER2;
		}
		if (id == 3) 
		{ 
			str = TextUtil.TEAM_MEMBER_LEADER;
		}
		return str;
	}
	#region button

	void Invoke_Click()
	{
		if (_data != null)
		{
			Singleton<ProxyTeam>.Instance.SHOW_INFO_UI(_data);
			Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_xuanzhong");
		}
	}
	#endregion
}
