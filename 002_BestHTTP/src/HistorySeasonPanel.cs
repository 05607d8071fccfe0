/*
 * Shows the highest season rank, by name and icon, for the player or for a viewed player. The
 * history button is shown only on the player's own view.
 */
using MSG;
using NorlaLix;
using UnityEngine.UI;

/// <summary>
/// 历史赛季: the best rank reached; on the player's own profile a button opens HistorySeasonUI.
/// </summary>
public class HistorySeasonPanel : UISinglePanel
{
    public Text RankName;
    public Image RankIcon;
    public Button HistoryBtn;

    public void SetData(PersonDataType perType, msg_LookPlayerData friendData)
    {
        bool self = perType == PersonDataType.ViewOwnInformation || friendData == null;
        SyncRankMsg rank = Singleton<ProxyRank>.Instance.SyncRankMsg;
        // The own rank reads 0 while no rank sync has arrived. A null friendData counts as the own
        // view.
        int maxRank = self ? (rank != null ? rank.max_rank : 0) : friendData.season_rank_max;
        TournamentConfig.tournament t = TournamentConfig.FindtournamentById(maxRank, true);
        // With no tournament row for the rank, the name and icon keep whatever they showed before.
        if (t != null)
        {
            RankName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.TournamentConfig, t.id));
            RankIcon.sprite = UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + t.rankType);
        }
        HistoryBtn.gameObject.SetActive(self);
    }

    public void Invoke_History()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.HistorySeasonUI);
    }
}
