/*
 * Caches the tournament season table from TournamentSeason.xml in a static dictionary keyed by
 * season id, built on first use. ReadXml makes one tournamentseason per element, reading the two
 * tournament_id columns and id as integers and the rest as raw strings, including season_star and
 * the reward columns. FindtournamentseasonById and GetDict share the cache and each loads it if it
 * is still null.
 */
using System.Collections.Generic;
using System.Xml;

public class TournamentSeason
{
    public class tournamentseason
    {
        /// 赛季ID
        public int id { get; set; }
        /// 赛季名称
        public string season_name { get; set; }
        /// 赛季星价(小=1;中=2;大=4;)
        public string season_star { get; set; }
        /// 区间时间
        public string season_over { get; set; }
        /// 赛制ID
        public int tournament_id1 { get; set; }
        /// 赛季结束获得奖励
        public string reward_item1 { get; set; }
        /// 赛制ID
        public int tournament_id2 { get; set; }
        /// 赛季结束获得奖励
        public string reward_item2 { get; set; }
        /// 赛季活动列表
        public string activity_list { get; set; }
    }
    /// <summary>
    /// Null until the first public call; afterwards it holds every season row keyed by id.
    /// </summary>
    private static Dictionary<int, tournamentseason> dict = null;

    /// <summary>
    /// 读一行数据
    /// </summary>
    private static void ReadXml()
    {
        // Assigned before parsing, so a failing row leaves the seasons read so far cached and no
        // retry happens.
        dict = new Dictionary<int, TournamentSeason.tournamentseason>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("TournamentSeason.xml");
        // The foreach casts each node and throws if one is not an XmlElement.
        foreach (XmlElement xe in nodeList)
        {
            TournamentSeason.tournamentseason info = new TournamentSeason.tournamentseason();
            info.id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
            info.season_name = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("season_name"));
            info.season_star = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("season_star"));
            info.season_over = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("season_over"));
            info.tournament_id1 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("tournament_id1"));
            info.reward_item1 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("reward_item1"));
            info.tournament_id2 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("tournament_id2"));
            info.reward_item2 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("reward_item2"));
            info.activity_list = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("activity_list"));
            // Add throws ArgumentException when two seasons share an id.
            dict.Add(info.id, info);
        }
    }

    /// <summary>
    /// Returns the season for id. A missing id returns null, or the first enumerated season when
    /// invailNull is true and the table is not empty.
    /// </summary>
    public static TournamentSeason.tournamentseason FindtournamentseasonById(int id, bool invailNull = false)
    {
        if (dict == null)
        {
            ReadXml();
        }
        if (dict.ContainsKey(id))
        {
            return dict[id];
        }
        if (invailNull)
        {
            foreach (var v in dict)
            {
                return v.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the shared cache by reference, so changes through it affect later lookups.
    /// </summary>
    public static Dictionary<int, TournamentSeason.tournamentseason> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }
        return dict;
    }


   
}
