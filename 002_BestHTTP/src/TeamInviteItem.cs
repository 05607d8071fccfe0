/*
 * One row in a friend list used to invite players into the player's team. SetData fills the
 * avatar, name, level, rank icon and server name, and resets the invite button's tint.
 * Invoke_Invite greys the button, enforces the minimum level from system entry 131, and sends a
 * TEAM_INVITATION request. That request carries the team id and name from ProxyTeam and the
 * sender's name.
 */
using UnityEngine;
using UnityEngine.UI;
using MSG;

public class TeamInviteItem: UIItemBase<msg_FriendData>
{
    public Transform logo;
    public Text name;
    public Text level;       // msg_FriendData.level;
    public Image rank;
    public Text server;
    public Button btn;
    public Button inviteBtn;

    /// <summary>
    /// Created on first use under logo and reused for every later friend shown in this row.
    /// </summary>
    private HeadAndFrameItem _headFrame;	//头像和头像框

    protected override void OnLoad()
    {
        base.OnLoad();
        btn.onClick.AddListener(Invoke_Check);	//玩家信息
    }

    public override void SetData(msg_FriendData data)
    {
        base.SetData(data);
        // Runs after base.SetData so _data already holds the new friend.
        UpdateHeadFrame();

        name.text = data.player_name;
        level.text ="Lv." + data.level;
        // The rank icon is only replaced when a tournament entry exists for the friend's dan.
        // Otherwise the previous sprite stays.
        TournamentConfig.tournament mData = TournamentConfig.FindtournamentById(data.player_dan, true);
        if (mData != null)
        {
            rank.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + mData.rankType);
        }
        // A server_id of 0 falls back to the local player's own server for the name lookup.
        if (data.server_id == 0)
        {
            server.text = Singleton<ProxyLogin>.Instance.GetServerListByID(Singleton<ProxyLogin>.Instance.GetDbPlayerData().server_id.ToString()).name;
        }
        else
        {
            server.text = Singleton<ProxyLogin>.Instance.GetServerListByID(data.server_id.ToString()).name;
        }
        // Restores the white tint that Invoke_Invite turns grey, so each newly bound friend starts
        // with a normal-looking button.
        ToolUtils.SetColor(inviteBtn.gameObject, ToolUtils.UIWhiteColor);
    }

    /// <summary>
    /// 更新头像框
    /// </summary>
    protected void UpdateHeadFrame()
    {
        if (_headFrame == null)
        {
            //为空就创建头像和头像框
            _headFrame = ToolUtils.CreateItem<HeadAndFrameItem>(logo.gameObject, string.Empty);
        }

        if (_headFrame != null)
        {
            // Relies on _data already being set by base.SetData.
            _headFrame.SetData(_data.player_icon, _data.player_border, _data.player_id.ToString());
        }

    }

    public void Invoke_Invite()
    {
        if (_data != null)
        {
            // The button is greyed before the level check, so it also turns grey when the invite
            // is refused for level.
            ToolUtils.SetColor(inviteBtn.gameObject, ToolUtils.UIGrayColor);
            long LimitLev = SystemConfig.FindsystemById(131).value;
            // The invite is refused when the friend's level is below the configured minimum. For
            // example, a limit of 20 blocks a level-15 friend.
            if (LimitLev > _data.level)
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TEAM_MEMBER_INVITE);
                return;
            }
            msg_TeamCommonReq request = new msg_TeamCommonReq();
            request.msg_type = msg_TeamCommonReq.CHILD_TYPE.TEAM_INVITATION;
            request.player_id = _data.player_id;
            request.int_value = Singleton<ProxyTeam>.Instance.getTeamData.team_id;
            request.str_value = Singleton<ProxyTeam>.Instance.getTeamData.team_name;
            request.player_name = Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_name;
            Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_TEAM_COMMON_REQ, request, GameSocketType.GameServer);
        }
    }
    public void Invoke_Check()
    {
    }
}
