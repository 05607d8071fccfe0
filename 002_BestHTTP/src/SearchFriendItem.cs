/*
 * Shows one player found by a friend search: name, server name, follow buttons, a lazily created
 * avatar frame and a rank icon. UpdateUI redraws all of these whenever SetData is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class SearchFriendItem : UIItemBase<MSG.msg_FriendData>
{
	public Text NameTxt;
	public Text ServerTxt;
	public FriendRelationItem FriendRelationItem;
	public Transform HeadFrameParent;
	private HeadAndFrameItem _headFrame;
	public Image RankIcon;

	public override void SetData(MSG.msg_FriendData data)
	{
		base.SetData(data);
		UpdateUI();
	}

	public void UpdateUI()
	{
		NameTxt.text = _data.player_name;
		var server = Singleton<ProxyLogin>.Instance.GetServerListByID(_data.server_id.ToString());
		// Falls back to the logged-in player's own server when the found player's server_id has no
		// entry in the server list.
		if (server == null)
		{
			server = Singleton<ProxyLogin>.Instance.GetServerListByID(Singleton<ProxyLogin>.Instance.GetDbPlayerData().server_id);
		}
		ServerTxt.text = server.name;
		_UpdateRelation();
		_UpdateHeadFrame();
		_UpdateRankIcon();
	}

	protected void _UpdateRelation()
	{
		if (_data != null)
		{
			FriendRelationItem.SetData(_data.player_id);
		}
	}

	protected void _UpdateHeadFrame()
	{
		// The avatar frame is created once per item and then refilled on each update.
		if (_headFrame == null)
		{
			_headFrame = ToolUtils.CreateItem<HeadAndFrameItem>(HeadFrameParent.gameObject, string.Empty);
		}
		if (_headFrame != null)
		{
			_headFrame.SetData(_data.player_icon, _data.player_border, _data.player_id.ToString());
		}
	}
	
	protected void _UpdateRankIcon()
	{
		var rankData = TournamentConfig.FindtournamentById(_data.player_dan, true);
		if (rankData != null)
		{
			RankIcon.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + rankData.rankType);
		}
	}
}
