/*
 * Loads the summoner figure table from SummonerFigureConfig.xml into a static dictionary keyed by
 * id, on the first call to FindsummonerfigureById or GetDict. ReadXml makes one summonerfigure per
 * XML element, copying each attribute into the property of the same name, using GetInt for numeric
 * fields and GetString for text. Both public methods read the same cached dict, so the XML is
 * parsed only once unless calls from several threads race, since nothing here locks.
 */
using System.Collections.Generic;
using System.Xml;

public class SummonerFigureConfig
{
    public class summonerfigure
    {
        /// 编号
        public int id { get; set; }
        /// 备注
        public string remark { get; set; }
        /// 造型标题
        public string name { get; set; }
        /// 造型编号
        public int model { get; set; }
        /// 造型图标
        public string ico { get; set; }
        /// 造型描述
        public string desc { get; set; }
        /// <summary>
        /// Read from the "avatar" attribute through GetInt, like the other numeric fields.
        /// </summary>
        public int avatar { get; set; }
        /// 造型获取方式
        public int get_type { get; set; }
        /// 奖杯庆祝绑定
        public int achieve { get; set; }
        /// 造型资源前缀
        public int client_visual { get; set; }
        /// 服饰配件（牌位 MYHERP·MYCARD·MYWORD ）
        public string card_herp { get; set; }
    }
    /// <summary>
    /// Stays null until the first public call triggers ReadXml; after that it is never reset.
    /// </summary>
    private static Dictionary<int, summonerfigure> dict = null;

    /// <summary>
    /// 读一行数据
    /// </summary>
    private static void ReadXml()
    {
        // Created before any row is read, so an exception in the loop leaves this partly built
        // table cached.
        dict = new Dictionary<int, SummonerFigureConfig.summonerfigure>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("SummonerFigureConfig.xml");
        // Every node must be an XmlElement, because the typed foreach casts it and throws on
        // anything else.
        foreach (XmlElement xe in nodeList)
        {
            SummonerFigureConfig.summonerfigure info = new SummonerFigureConfig.summonerfigure();
            // XmlElement.GetAttribute yields an empty string when the attribute is absent, and
            // GameDataManager decides what that becomes.
            info.id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
            info.remark = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
            info.name = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("name"));
            info.model = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("model"));
            info.ico = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("ico"));
            info.desc = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("desc"));
            info.avatar = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("avatar"));
            info.get_type = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("get_type"));
            info.achieve = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("achieve"));
            info.client_visual = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("client_visual"));
            info.card_herp = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("card_herp"));
            // A repeated id makes Add throw ArgumentException and stops the load at that row.
            dict.Add(info.id, info);
        }
    }

    /// <summary>
    /// Returns the row stored under id. If id is missing, invailNull true falls back to the first
    /// row the dictionary enumerates, while the default false returns null.
    /// </summary>
    public static SummonerFigureConfig.summonerfigure FindsummonerfigureById(int id, bool invailNull = false)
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
    /// Returns the live cached dictionary, not a copy, so callers must not modify it unless they
    /// mean to change later lookups.
    /// </summary>
    public static Dictionary<int, SummonerFigureConfig.summonerfigure> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }
        return dict;
    }


   
}
