/*
 * Holds one history-season entry, picks its icon once in the constructor, and exposes the stored
 * values through read-only getters.
 */
using UnityEngine;

public class SeasonItem
{
    private HistorySeasonType seasonType;
    private int num;
    private int tour;
    private int star;
    private TournamentConfig.tournament config;
    private Sprite path;

    public SeasonItem(HistorySeasonType type, int tour, int star, int num = 0)
    {
        this.seasonType = type;
        this.tour = tour;
        this.star = star;
        // The tournament config is looked up for every tour, including 0 and Imprint entries, but
        // only the last branch reads it.
        this.config = TournamentConfig.FindtournamentById(tour, false);

        if (type == HistorySeasonType.Imprint)
        {
            // For Imprint the icon depends only on num: 0 picks information_icon_13, and any other
            // value picks information_icon_12.
            string iconName = num == 0 ? "information_icon_13" : "information_icon_12";
            this.path = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_PersonnalDataUI", iconName);
        }
        else if (tour == 0)
        {
            this.path = NorlaLix.UIPathDefines.GetSpriteByPath("Atlas_PersonnalDataUI", "information_icon_13");
        }
        else
        {
            // The path comes from the config's rankType; for example, rankType 2 gives
            // "Picture/BattleRecord/icon_c_2".
            this.path = NorlaLix.UIPathDefines.GetSpriteByPath(string.Format("Picture/BattleRecord/icon_c_{0}", config.rankType));
        }

        this.num = num;
    }

    public HistorySeasonType SeasonType
    {
        get { return seasonType; }
    }

    public int Num
    {
        get { return num; }
    }

    public int Tour
    {
        get { return tour; }
    }

    public int Star
    {
        get { return star; }
    }

    public TournamentConfig.tournament Config
    {
        get { return config; }
    }

    public Sprite Path
    {
        get { return path; }
    }
}
