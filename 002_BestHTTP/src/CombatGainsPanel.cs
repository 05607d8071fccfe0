using MSG;
using UnityEngine.UI;

/// <summary>
/// 战绩: wins and win rate of the season and of the whole career. The player's own figures come
/// from the rank sync, a viewed player's from the profile message.
/// </summary>
public class CombatGainsPanel : UISinglePanel
{
    public Text SeasonWin;
    public Text SeasonRate;
    public Text CareerWin;
    public Text CareerRate;

    public void SetData(PersonDataType perType, msg_LookPlayerData friendData)
    {
        int seasonWin = 0, seasonTotal = 0, careerWin = 0, careerTotal = 0;
        if (perType != PersonDataType.ViewOwnInformation && friendData != null)
        {
            seasonWin = friendData.season_win;
            seasonTotal = friendData.season_total;
            careerWin = friendData.match_career_win;
            careerTotal = friendData.match_career;
        }
        else if (Singleton<ProxyRank>.Instance.SyncRankMsg != null)
        {
            SyncRankMsg rank = Singleton<ProxyRank>.Instance.SyncRankMsg;
            seasonWin = rank.season_win;
            seasonTotal = rank.season_win + rank.season_lose;
            careerWin = rank.total_win;
            careerTotal = rank.total_win + rank.total_lose;
        }
        SeasonWin.text = TextUtil.NumFormat1(seasonWin, seasonTotal);
        SeasonRate.text = _Rate(seasonWin, seasonTotal);
        CareerWin.text = TextUtil.NumFormat1(careerWin, careerTotal);
        CareerRate.text = _Rate(careerWin, careerTotal);
    }

    private static string _Rate(int win, int total)
    {
        return (total > 0 ? win * 100 / total : 0) + "%";
    }
}
