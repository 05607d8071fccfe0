/*
 * Tab panel of chat channels inside the chat UI; each channel toggle opens the owning ChatUI's
 * shared ChatPanel with a chat type and a list number. Opening always selects the first toggle and
 * shows the team toggle only when team data exists with a positive team id.
 */
using UnityEngine;
using UnityEngine.UI;
using MSG;
using Spine.Unity;

public class ChannelPanel : UISinglePanel
{
    public Toggle FirstToggle;
    public Toggle TeamToggle;
    public Toggle GMToggle;

    public override void Init()
    {
        base.Init();
        gameObject.SetActive(false);
    }

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
        FirstToggle.isOn = true;
        // Invoked explicitly so the first channel loads even if its toggle was already on.
        FirstToggle.onValueChanged.Invoke(FirstToggle.isOn);

        if (ProxyTeam.Instance.getTeamData != null)
        {
            // Missing team data hides the team toggle, like a zero team id.
            TeamToggle.gameObject.SetActive(ProxyTeam.Instance.getTeamData.team_id > 0);
        }
        else
        {
            TeamToggle.gameObject.SetActive(false);
        }
    }

    public override void ClosePanel(bool forceInit = true)
    {
        base.ClosePanel(forceInit);
        ChatUI chatUI = _baseUI as ChatUI;
        chatUI.CloseChatPanel();
    }

    protected void OpenChatPanel(ChatType chatType, int type)
    {
        ChatUI chatUI = _baseUI as ChatUI;
        // The panel is opened, then sent the number, then given the chat type with no player data.
        chatUI.ChatPanel.OpenPanel();
        // The number passed in picks the list (3: the GM list) that SetData loads.
        chatUI.ChatPanel.SendGM_Msg(type);
        chatUI.ChatPanel.SetData((int)chatType, null);
    }

    public void Invoke_World(bool isOn)
    {
        if(isOn)   // 世界
        {
            OpenChatPanel(ChatType.CT_World,1);                    
        }
    }

    public void Invoke_NearBy(bool isOn)
    {
        if (isOn)   // 附近
        {
            // The nearby toggle opens the team chat type with list number 2.
            OpenChatPanel(ChatType.CT_Team,2);                         
        }
    }

    public void Invoke_GM(bool isOn)
    {
        if (isOn)   // GM
        {
            OpenChatPanel(ChatType.CT_GM, 3);
        }
    }

    public void TeamToggleClick()
    {
        // Selects the team tab and fires its callback even when it is already on.
        TeamToggle.isOn = true;
        TeamToggle.onValueChanged.Invoke(TeamToggle.isOn);
    }
}
