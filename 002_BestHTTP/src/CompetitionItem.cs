/*
 * Fills one season-history row from a TournamentRecord. The season and best-rank strings are
 * parsed as config ids, and int.Parse throws on text that is not a number. The season table gives
 * the name, the tournament table gives the rank name and icon, and the record gives the wins and
 * losses.
 */
using NorlaLix;
using UnityEngine.UI;

/// <summary>
/// One past season in the season history: season name, best rank and the season's wins and losses.
/// </summary>
public class CompetitionItem : UIItemBase<TournamentRecord>
{
    public Text SeasonName;
    public Text RankName;
    public Image RankIcon;
    public Text WinText;

    public override void SetData(TournamentRecord data)
    {
        base.SetData(data);
        TournamentSeason.tournamentseason season = TournamentSeason.FindtournamentseasonById(int.Parse(data.season), false);
        // An id missing from the season table shows the raw season string instead.
        SeasonName.text = season != null ? season.season_name : data.season;
        TournamentConfig.tournament t = TournamentConfig.FindtournamentById(int.Parse(data.max_rank), true);
        // With no matching rank, the rank name and icon keep whatever they showed before.
        if (t != null)
        {
            RankName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.TournamentConfig, t.id));
            RankIcon.sprite = UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + t.rankType);
        }
        // Wins, then losses: 12 wins and 3 losses read "12/3".
        WinText.text = data.season_win + "/" + data.season_lose;
    }
}
