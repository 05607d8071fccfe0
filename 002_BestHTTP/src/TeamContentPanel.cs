/*
 * Edits the player's current team settings: the declaration text, the join condition and the logo.
 * ShowInfo reads the team data from ProxyTeam and fills the fields. The toggles and the logo
 * picker then change local state. The logo choice lives in ProxyTeam's selected-logo id, and the
 * picker's SELECT_LOGO broadcast only refreshes the shown sprite here. Inovke_RevisionTeam
 * compares that state with the loaded data and sends a change request only when something differs.
 */
using System;
using MSG;
using UnityEngine;
using UnityEngine.UI;

public class TeamContentPanel : UISinglePanel
{
    public Toggle[] SetOptions;			//选择加入团队类型
    public Text TeamName;				//团队名称
    public InputField TeamComtent;		//团队宣言
    public Image TeamLogo;				//团队Logo

    private int _condition;				//申请条件
    /// <summary>
    /// Snapshot taken in ShowInfo and used as the baseline for change detection; it is refreshed on
    /// every CHANGE_TEAM message.
    /// </summary>
    private msg_TeamData _myteam;	//个人团队信息

    public override void AddListener()
    {
        base.AddListener();
        // CHANGE_TEAM triggers a full reload, so the panel follows the server's view after an edit
        // is accepted.
        Messenger.AddListener(MSG_TEAM.CHANGE_TEAM.ToString(), ShowInfo);
        Messenger.AddListener<int>(MSG_TEAM.SELECT_LOGO.ToString(), ChangeLogo);//选择logo返回
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_TEAM.CHANGE_TEAM.ToString(), ShowInfo);
        Messenger.RemoveListener<int>(MSG_TEAM.SELECT_LOGO.ToString(), ChangeLogo);
    }
    public void Init()
    {
        base.Init();
    }
    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
        ShowInfo();

    }

    /// <summary>
    /// 选择logo返回
    /// </summary>
    /// <param name="id"></param>
    public void ChangeLogo(int id)
    {
        TeamLogo.sprite = Singleton<ProxyTeam>.Instance.GetTeamIcon(id);
    }

    /// <summary>
    /// 显示团队数据
    /// </summary>
    public void ShowInfo()
    {
        _myteam = Singleton<ProxyTeam>.Instance.getTeamData;
        TeamName.text = _myteam.team_name;
        TeamLogo.sprite = Singleton<ProxyTeam>.Instance.GetTeamIcon(_myteam.team_logo);
        TeamComtent.text = _myteam.team_content;
        // The toggle whose index equals team_condition is turned on and all others off, so
        // team_condition must be a valid index into SetOptions.
        for (int i = 0; i < SetOptions.Length; i++)
        {
            if (_myteam.team_condition == i) SetOptions[i].isOn = true;
            else SetOptions[i].isOn = false;
        }
        _condition = _myteam.team_condition;
        // Seeds the shared selection with the current logo, so the logo picker highlights it and
        // the logo comparison in Inovke_RevisionTeam starts out equal.
        Singleton<ProxyTeam>.Instance.SetSelectLogoId(_myteam.team_logo);
        if (_myteam.team_content == string.Empty)	//默认宣言
        {
            TeamComtent.text = TextUtil.DEFAULT_CONTENT;
        }
    }

    public override void ClosePanel(bool forceInit = true)
    {
        base.ClosePanel(forceInit);
    }

    /// <summary>
    /// 修改名字
    /// </summary>
    public void Inovke_ChangeName()
    {
        RechristenUI ui=Singleton<UIManager>.Instance.OpenUI(UIType.RechristenUI) as RechristenUI;
        if (ui != null) ui.ChangeTeamName();	//改名
    }

    /// <summary>
    /// 修改加入团队条件
    /// </summary>
    /// <param name="onPress"></param>
    public void Inovke_ChangeCondition(bool onPress)
    {
        for (int i = 0; i < SetOptions.Length; i++)
        {
            // The last toggle found on wins. If none is on, _condition keeps its previous value.
            // The onPress argument is not used.
            if (SetOptions[i].isOn) _condition = i;
        }
    }

    /// <summary>
    /// 修改logo
    /// </summary>
    public void Inovke_ChangeLogo()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.TeamLogoUI);
    }

    /// <summary>
    /// 修改团队数据
    /// </summary>
    public void Inovke_RevisionTeam()
    {
        string message = TeamComtent.text;
        if (ToolUtils.IsBlackWord(message))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamFAIL_CONTENT);
            return;
        }

        // Each flag is true when that field is unchanged. For example, loaded team_condition 2
        // with toggle 0 now on gives _condition 0, so condition_result is false and the request
        // below is sent.
        bool content_result = message.Equals(_myteam.team_content); //宣言
        bool condition_result = _myteam.team_condition == _condition; //申请条件
        bool logo_result = _myteam.team_logo == Singleton<ProxyTeam>.Instance.GetSelectLogoId();//logo

        if ( content_result && condition_result&& logo_result)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TEAM_SAME_CONTENT);
            return;
        }

        // The request carries all three fields, changed or not.
        msg_ChangeTeamDataReq request = new msg_ChangeTeamDataReq();
        request.team_content = message;
        request.team_logo = Singleton<ProxyTeam>.Instance.GetSelectLogoId();
        request.team_condition = _condition;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_TEAM_DATA_CHANGE_REQ, request, GameSocketType.GameServer);
    }
}
