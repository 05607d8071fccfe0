/*
 * One cell in the team logo grid. SetData shows the logo and highlights it when its id equals
 * ProxyTeam's selected logo id. A click broadcasts SELECT_LOGO with the id and plays a sound, and
 * the listening panel updates the selection and rebinds the grid.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamFlagItem : UIItemBase<TeamFlag>
{
    public Image logo;

    public Button Btn;
    public GameObject Choose;
    protected override void OnLoad()
    {
        base.OnLoad();
        Btn.onClick.AddListener(Invoke_Click);
    }
    public override void SetData(TeamFlag data)
    {
        base.SetData(data);
        logo.sprite = Singleton<ProxyTeam>.Instance.GetTeamIcon(data.logoId);
        Choose.SetActive(Singleton<ProxyTeam>.Instance.GetSelectLogoId() == data.logoId);
    }

    private void Invoke_Click()
    {
        if (_data != null)
        {
            // The cell does not update the selection itself; the listening panel does that and
            // rebinds the grid, which refreshes the highlight.
            Messenger.Broadcast(MSG_TEAM.SELECT_LOGO.ToString(),_data.logoId);
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_xuanzhong");	//播放音效
        }
    }
}
