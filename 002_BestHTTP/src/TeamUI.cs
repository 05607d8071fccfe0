/*
 * Tab container for the team window: four toggles open the main, create, settings and record
 * panels, and OpenPanel keeps one UISinglePanel open at a time. It forwards listener setup to its
 * three panels. On CHANGE_MEMBER it shows or hides tabs depending on whether the player has a team
 * and on their role code.
 */
using UnityEngine;
using UnityEngine.UI;
using MSG;
public class TeamUI : BaseUI
{
    [Header("点券跳转界面")]
    public string GoToCoupon = "ShopUI~5";

    public enum TeamPanelType
	{
		Main,
		Create,
		Set,
		Dynamic,
	}
	public Toggle MainTeamTog;
	public Toggle CreateTeamTog;
	public Toggle SetTeamTog;
	public Toggle DynamicTog;

	public TeamCreatePanel createPanel;
	public TeamContentPanel contentPanel;
	public TeamMainPanel mainPanel;

	private UISinglePanel _curPanel;

	public override void AddListener()
	{
		base.AddListener();
		createPanel.AddListener();
		mainPanel.AddListener();
		contentPanel.AddListener();
		Messenger.AddListener(MSG_TEAM.CREATE_TEAM.ToString(), InitUI);
		Messenger.AddListener(MSG_TEAM.CHANGE_MEMBER.ToString(), CHANGE_MEMBER);
	}

	public override void ReleaseListner()
	{
		base.ReleaseListner();
		createPanel.ReleaseListener();
		mainPanel.ReleaseListener();
		contentPanel.ReleaseListener();
		Messenger.RemoveListener(MSG_TEAM.CREATE_TEAM.ToString(), InitUI);
		Messenger.RemoveListener(MSG_TEAM.CHANGE_MEMBER.ToString(), CHANGE_MEMBER);
	}

    /// <summary>
    /// Setting isOn on a toggle that is already on raises no event, so onValueChanged is invoked by
    /// hand to make sure the main panel opens.
    /// </summary>
    public void OnCreateTeam()
    {
                MainTeamTog.isOn = true;
                MainTeamTog.onValueChanged.Invoke(MainTeamTog.isOn);
    }

	public override void Init()
	{
		InitUI();
		base.Init();
	}

	/// <summary>
	/// With a team, the create tab hides, the record tab shows, and the settings tab shows only for
	/// role codes 2 and 3; without a team, only the create tab of these three shows.
	/// </summary>
	void CHANGE_MEMBER()
	{
		msg_TeamData data = Singleton<ProxyTeam>.Instance.getTeamData;
		if (data != null && data.team_id != 0)
		{
			CreateTeamTog.gameObject.SetActive(false);
			var state = Singleton<ProxyTeam>.Instance.SHOW_INFO_UI();
			SetTeamTog.gameObject.SetActive(state == 3 || state == 2);
			DynamicTog.gameObject.SetActive(true);
		}
		else
		{
			CreateTeamTog.gameObject.SetActive(true);
			SetTeamTog.gameObject.SetActive(false);
			DynamicTog.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Also runs on CREATE_TEAM, so a newly made team lands on the main tab with refreshed tab
	/// visibility.
	/// </summary>
	private void InitUI()
	{
		MainTeamTog.isOn = true;
		MainTeamTog.onValueChanged.Invoke(MainTeamTog.isOn);
		CHANGE_MEMBER();
	}

	/// <summary>
	/// Closes the current panel before opening another. Dynamic has no panel of its own: it opens
	/// mainPanel and switches it to the record view.
	/// </summary>
	public void OpenPanel(TeamPanelType type)
	{
		if (_curPanel != null)
		{
			_curPanel.ClosePanel(true);
			_curPanel = null;
		}
		if (type == TeamPanelType.Dynamic) {
			_curPanel = mainPanel;
			mainPanel.OpenPanel ();
			mainPanel.Invoke_Record ();
			return;
		}
		if (type == TeamPanelType.Main)
			_curPanel = mainPanel;
		if (type == TeamPanelType.Create)
			_curPanel = createPanel;
		if (type == TeamPanelType.Set)
			_curPanel = contentPanel;


	
			
		if (_curPanel != null)
		{
			_curPanel.OpenPanel();
		}
	}

	#region button
	/// <summary>
	/// Toggles also call these with false when switched off, so only the true call opens a panel.
	/// </summary>
	public void Invoke_TeamMain(bool isOn)
	{
		if (isOn)
			OpenPanel(TeamPanelType.Main);
	}

	public void Invoke_TeamCreate(bool isOn)
	{
		if (isOn)
			OpenPanel(TeamPanelType.Create);
	}

	public void Invoke_TeamSet(bool isOn)
	{
		if (isOn)
			OpenPanel(TeamPanelType.Set);
	}

	public void Invoke_Dynamic(bool isOn)
	{
		if (isOn)
			OpenPanel(TeamPanelType.Dynamic);
	}



    /// <summary>
    /// 点券点击
    /// </summary>
    public void Invoke_CouponUI()
    {
        GoTo(GoToCoupon);
    }

    #endregion
    #region override

    /// <summary>
    /// Gives createPanel a reference to this window.
    /// </summary>
    public override void OnLoad()
	{
		base.OnLoad();
		createPanel.SetManager(this);
	}

	public override void UpdateUI()
	{
		base.UpdateUI();
	}
	#endregion
}
