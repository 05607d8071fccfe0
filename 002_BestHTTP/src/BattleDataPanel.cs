/*
 * Fills the current-season summary from ProxyRank's cached sync messages: match, win and streak
 * counts, the season date span, the current rank's name, icon and weekly gold, and one count and
 * title per honor slot. Everything is read when UpdateUI runs; no listeners are added.
 */
using System;
using System.Linq;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class BattleDataPanel : UISinglePanel
{
    public Transform CurretnSeason;
    public Transform HistorySeason;
    public Text CurrentSeasonTime;
    public Image CurrentMaxRank;
    public Text CurrentMaxRankText;

    public Text MatchesText;
    public Text StreakWin;
    public Text WinText;
    public Text WeeklyGoldTxt;
    public Text[] ColorArray;
    [Header("相对的色点的称号")]
    public Text[] HonorNameArray;
    private MSG.SyncRankMsg syncRankMsg;
    private int _historySeasonMax;
    private int _select;
    public override void AddListener()
    {
        base.AddListener();
      
    }
    public override void ReleaseListener()
    {
        base.ReleaseListener();
    }

    public override void Init()
    {
        base.Init();
        UpdateUI();
    }
    public override void UpdateUI()
    {
        base.UpdateUI();
        syncRankMsg = Singleton<ProxyRank>.Instance.SyncRankMsg;
        //显示三个对应的胜利 当前排名 已经称号一致
        MatchesText.text = (syncRankMsg.season_win + syncRankMsg.season_lose).ToString();
        StreakWin.text = syncRankMsg.max_wi_streak + "";
        WinText.text = syncRankMsg.season_win + "";
        TournamentSeason.tournamentseason tour = TournamentSeason.FindtournamentseasonById(Singleton<ProxyRank>.Instance.SyncSeasonMsg.season_id, false);
        if (tour != null)
        {
            // Takes the first 10 characters of the start and end strings and joins them with "-".
            // Substring throws if either string is shorter than 10 characters.
            CurrentSeasonTime.text = tour.season_star.Substring(0, 10) + "-" + tour.season_over.Substring(0, 10);
        }
        TournamentConfig.tournament tournament = TournamentConfig.FindtournamentById(Singleton<ProxyRank>.Instance.SyncRankMsg.now_rank, false);
        if (tournament != null)
        {
            CurrentMaxRankText.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.TournamentConfig, tournament.id));
            // The icon path ends in the rank type, so rankType 3 loads
            // "Picture/BattleRecord/icon_c_3".
            CurrentMaxRank.sprite = UIPathDefines.GetSpriteByPath(string.Format("Picture/BattleRecord/icon_c_{0}", tournament.rankType));
            WeeklyGoldTxt.text = string.Format(TextUtil.WeeklyGold, syncRankMsg.week_get_good, tournament.week_gold_limit);
        }
        // If the honor list is null or empty, the slot texts keep whatever they showed before.
        if (syncRankMsg.use_cards_honor != null && syncRankMsg.use_cards_honor.Count != 0)
        {
            // ColorArray sets the slot count, so HonorNameArray must be at least as long. Slots
            // past the list's end show 0 and the title for 0.
            for (int i = 0; i < ColorArray.Length; i++)
            {
                if (i < syncRankMsg.use_cards_honor.Count)
                {
                    ColorArray[i].text = syncRankMsg.use_cards_honor[i] + "";
                    // The title lookup gets a 1-based slot number, so the first slot passes 1.
                    HonorNameArray[i].text = ToolUtils.GetGloryName(syncRankMsg.use_cards_honor[i], i + 1);
                }
                else
                {
                    ColorArray[i].text = "0";
                    HonorNameArray[i].text = ToolUtils.GetGloryName(0, i + 1);
                }
            }
           
        }
    }

}
