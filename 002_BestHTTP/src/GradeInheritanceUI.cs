/*
 * Compares the previous season's rank record, on the left, with the current season, on the right,
 * using data already cached in ProxyRank. Init calls UpdateUI at once, so SyncRankRecordMsg,
 * SyncSeasonMsg and SyncRankMsg must be set before the panel opens. The reward button closes this
 * panel and opens EmailUI.
 */
using UnityEngine.UI;
/// <summary>
/// 段位传承
/// </summary>
public class GradeInheritanceUI : BaseUI
{
	/// <summary>
	/// 左边赛季名称
	/// </summary>
	public Text LeftSeasonName;
	/// <summary>
	/// 左边赛季时间
	/// </summary>
	public Text LeftSeasonTime;
	/// <summary>
	/// 左边段位
	/// </summary>
	public GradeController LeftGradeController;

	/// <summary>
	/// 右边赛季名称
	/// </summary>
	public Text RightSeasonName;
	/// <summary>
	/// 右边赛季时间
	/// </summary>
	public Text RightSeasonTime;
	/// <summary>
	/// 右边段位
	/// </summary>
	public GradeController RightGradeController;
	
	/// <summary>
	/// 赛季结束Tip
	/// </summary>
	public Text SeasonTip;
	#region  UI管理
	public override void AddListener()
	{
		base.AddListener();
	}

	public override void ReleaseListner()
	{
		base.ReleaseListner();
	}

	public override void Init()
	{
		base.Init();
		UpdateUI();
	}

	public override void OnLoad()
	{
		base.OnLoad();
	}
	public override void UpdateUI()
	{
		base.UpdateUI();
		var s2cSyncRankRecordMsg = ProxyRank.Instance.SyncRankRecordMsg;

        RENMERIODebuger.Log("syncRankRecordMsg:" + s2cSyncRankRecordMsg.season);
		// The left season's name and dates are set only when its config is found; otherwise the
		// previous text stays.
		var config = TournamentSeason.FindtournamentseasonById(s2cSyncRankRecordMsg.season, false);
		if (config != null)
		{
			LeftSeasonName.text = config.season_name;
			// Keeps the first ten characters of each stored start and end string. Both strings
			// must have at least ten characters, or Substring throws.
			LeftSeasonTime.text = config.season_star.Substring(0, 10) + "-" + config.season_over.Substring(0, 10);
		}
		LeftGradeController.enabled = true;
		LeftGradeController.InitRankType(s2cSyncRankRecordMsg.now_rank, s2cSyncRankRecordMsg.star);
		RENMERIODebuger.Log("ProxyRank.Instance.SyncSeasonMsg.season_id:" + ProxyRank.Instance.SyncSeasonMsg.season_id);
		var config1 = TournamentSeason.FindtournamentseasonById(ProxyRank.Instance.SyncSeasonMsg.season_id, false);
		if (config1 != null)
		{
			RightSeasonName.text = config1.season_name;
		}
		// The right side's times come from numeric start and end values, converted by
		// GradeRank.GetTime and shown as yyyy/MM/dd.
		var s2cRankStartMsg = GradeRank.GetTime(ProxyRank.Instance.SyncSeasonMsg.start_time.ToString());
		var s2cRankEndMsg = GradeRank.GetTime(ProxyRank.Instance.SyncSeasonMsg.over_time.ToString());
		RightSeasonTime.text = s2cRankStartMsg.ToString("yyyy/MM/dd") + "-" + s2cRankEndMsg.ToString("yyyy/MM/dd");
		RightGradeController.enabled = true;
		RightGradeController.InitRankType(ProxyRank.Instance.SyncRankMsg.now_rank, ProxyRank.Instance.SyncRankMsg.star);
		var tournament = TournamentConfig.FindtournamentById(s2cSyncRankRecordMsg.now_rank, false);
		// The tip is written only when both the season config and the tournament for the record's
		// now_rank are found.
		if (config != null && tournament != null)
		{
			SeasonTip.text = config.season_name + "已经结束，您在" + config.season_name + "的最高段位为" + tournament.szName + "，请领取您的奖励";
		}
	}
	#endregion


	#region 领取
	public void Invoke_Reward()
	{
		// Closes this panel before opening EmailUI.
		UIManager.Instance.CloseUI(UIType.GradeInheritanceUI, false, false);
		UIManager.Instance.OpenUI(UIType.EmailUI);
	}
	#endregion

}
