/*
 * Loads the ranked tournament tier table from TournamentConfig.xml into a static dictionary keyed
 * by id, the first time FindtournamentById or GetDict runs. ReadXml creates one tournament per XML
 * element and copies twenty-seven attributes onto it, using GetInt for every column except szName,
 * icon, max_rank_award and rand_scene, which are kept as raw strings. The two public methods share
 * the cached dict and load it only while it is null, so the XML is parsed once per run on a single
 * thread; nothing here locks.
 */
using System.Collections.Generic;
using System.Xml;

public class TournamentConfig
{
    public class tournament
    {
        /// 参赛序号
        public int id { get; set; }
        /// 赛季名称（客户端显示）
        public string szName { get; set; }
        /// 匹配类型-对应TournamentMatch字段
        public int rankType { get; set; }
        /// 段位：枚举显示（用数字）
        public int step { get; set; }
        /// <summary>
        /// Read with GetInt from the "grade" attribute.
        /// </summary>
        public int grade { get; set; }
        /// 星级（4=大，2=中，1=小赛季）
        public int star { get; set; }
        /// 保段积分
        public int protect_point { get; set; }
        /// 升段积分要求
        public int uplevel_point { get; set; }
        /// 积分变化胜利
        public int win_gold { get; set; }
        /// 每周积分上限
        public int week_gold_limit { get; set; }
        /// 玩家经验胜利（客户端不显示）
        public int win_exp { get; set; }
        /// 积分变化失败
        public int lose_gold { get; set; }
        /// 玩家经验失败（客户端不显示）
        public int lose_exp { get; set; }
        /// 对应段位图标
        public string icon { get; set; }
        /// 降档轮数
        public int match_down { get; set; }
        /// 升档轮数
        public int match_up { get; set; }
        /// 赛季结束对局段位
        public int end_dan { get; set; }
        /// 赛季结束对局积分
        public int score { get; set; }
        /// 赛季结束邮件
        public int end_email { get; set; }
        /// 赛季结束发放奖励对应奖励编号
        public string max_rank_award { get; set; }
        /// 随机场景
        public string rand_scene { get; set; }
        /// <summary>
        /// Read with GetInt from the "max_role_lv" attribute.
        /// </summary>
        public int max_role_lv { get; set; }
        /// 必出AI
        public int must_ai { get; set; }
        /// 匹配类型
        public int match_type { get; set; }
        /// 匹配最大时间（秒）
        public int max_match_time { get; set; }
        /// 初始隐藏积分
        public int ai_power_1 { get; set; }
        /// 同档机器人隐藏积分随机范围
        public int ai_power_2 { get; set; }
    }
    /// <summary>
    /// Null means not loaded; once ReadXml runs it always holds a dictionary, even if loading
    /// failed partway.
    /// </summary>
    private static Dictionary<int, tournament> dict = null;

    /// <summary>
    /// 读一行数据
    /// </summary>
    private static void ReadXml()
    {
        // Created before any row is read, so an exception in the loop leaves a partial table that
        // later calls reuse without rereading the file.
        dict = new Dictionary<int, TournamentConfig.tournament>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("TournamentConfig.xml");
        // Casting to XmlElement happens in the foreach, so a comment or text node in the list
        // throws InvalidCastException.
        foreach (XmlElement xe in nodeList)
        {
            TournamentConfig.tournament info = new TournamentConfig.tournament();
            // GetAttribute returns an empty string for a missing attribute, and that empty string
            // is passed to GetInt or GetString unchanged.
            info.id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
            info.szName = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("szName"));
            info.rankType = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("rankType"));
            info.step = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("step"));
            info.grade = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("grade"));
            info.star = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("star"));
            info.protect_point = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("protect_point"));
            info.uplevel_point = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("uplevel_point"));
            info.win_gold = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("win_gold"));
            info.week_gold_limit = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("week_gold_limit"));
            info.win_exp = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("win_exp"));
            info.lose_gold = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("lose_gold"));
            info.lose_exp = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("lose_exp"));
            info.icon = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("icon"));
            info.match_down = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("match_down"));
            info.match_up = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("match_up"));
            // Each attribute name must match the XML column exactly; a misspelt name does not fail
            // here but reads as an empty string.
            info.end_dan = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("end_dan"));
            info.score = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("score"));
            info.end_email = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("end_email"));
            info.max_rank_award = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("max_rank_award"));
            info.rand_scene = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("rand_scene"));
            info.max_role_lv = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("max_role_lv"));
            info.must_ai = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("must_ai"));
            info.match_type = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("match_type"));
            info.max_match_time = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("max_match_time"));
            info.ai_power_1 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("ai_power_1"));
            info.ai_power_2 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("ai_power_2"));
            // Dictionary.Add throws ArgumentException if two rows have the same id, ending the
            // load at that row.
            dict.Add(info.id, info);
        }
    }

    /// <summary>
    /// Ensures the cache is loaded, then returns the row for id. A missing id gives null unless
    /// invailNull is true, in which case the loop returns the first enumerated row on its first
    /// pass; an empty table still gives null.
    /// </summary>
    public static TournamentConfig.tournament FindtournamentById(int id, bool invailNull = false)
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
    /// Exposes the cached dictionary itself, so callers iterating or editing it work on the same
    /// data FindtournamentById uses.
    /// </summary>
    public static Dictionary<int, TournamentConfig.tournament> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }
        return dict;
    }


   
}
