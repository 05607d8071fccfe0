/*
 * One row in a team list. It shows the team's logo, id, name, leader, member count and join
 * condition, and it is highlighted when its team id equals ProxyTeam's selected team. A click
 * broadcasts SELECT_TEAM with the whole team data.
 */
using UnityEngine;
using UnityEngine.UI;
using MSG;

public class TeamGridItem : UIItemBase<msg_TeamData>
{
    public Image logo;
    public Button Btn;
    public GameObject Choose;

    public Text id;	//id
    public Text name;//name	
    public Text count;//count
    public Text condition;//condition,0、自由加入、1、不允许、2、批准加入
    public Text leader;//队长
    protected override void OnLoad()
    {
        base.OnLoad();
        Btn.onClick.AddListener(Invoke_Click);
    }
    public override void SetData(msg_TeamData data)
    {
        base.SetData(data);
        logo.sprite = Singleton<ProxyTeam>.Instance. GetTeamIcon(data.team_logo);
        Choose.SetActive(Singleton<ProxyTeam>.Instance.GetSelectTeam() == data.team_id);

        id.text = "(ID:"+data.team_id+")";
        name.text = data.team_name + ""; 
        leader.text = data.team_leader_name + "";
        // Shows the member count against the cap from parameter 5003. For example, 12 members and
        // a cap of 30 give the label text followed by "12/30".
        count.text = LanguageConfig.Get("A1516") + data.team_member_num +"/" + ParameterConfig.FindparameterById(5003).value;
        // Condition 0 hides the label, while 1 and 2 show bracketed text. Any other value leaves
        // the label as it was.
        if (data.team_condition == 0) condition.gameObject.SetActive(false);//自由加入
        if (data.team_condition == 1) { condition.gameObject.SetActive(true); condition.text ="("+LanguageConfig.Get("A1402")+")"; }//不允许	
        if (data.team_condition == 2) { condition.gameObject.SetActive(true); condition.text ="("+LanguageConfig.Get("A1403")+")"; }//批准加入 
    }

    private void Invoke_Click()
    {
        if (_data != null)
        {
            Messenger.Broadcast(MSG_TEAM.SELECT_TEAM.ToString(),_data);
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_xuanzhong");	//播放音效
        }
    }
}
