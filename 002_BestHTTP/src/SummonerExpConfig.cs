/*
 * Builds a cache of summoner experience rows from SummonerExpConfig.xml the first time either
 * public method is called, and answers every later call from that cache. ReadXml turns each XML
 * element into a summonerexp by reading one attribute per property through GameDataManager's
 * GetInt or GetString. FindsummonerexpById and GetDict share the static dict and both check it for
 * null before use, so on one thread the file is parsed once per run.
 */
using System.Collections.Generic;
using System.Xml;

public class SummonerExpConfig
{
    public class summonerexp
    {
        /// 编号
        public int id { get; set; }
        /// 备注
        public string remark { get; set; }
        /// 升级累积经验
        public int exp { get; set; }
        /// 累积生命血量
        public int hp { get; set; }
        /// 最大卡牌等级
        public int max_card_lv { get; set; }
        /// 卡牌栏位开放
        public int grouplv { get; set; }
        /// 卡牌卡牌持有数量
        public int max_card_num { get; set; }
        /// 可发送卡包栏位
        public int max_cardteam_num { get; set; }
    }
    /// <summary>
    /// Null means not loaded yet; the public methods test this before any access, so nothing else
    /// needs to call ReadXml first.
    /// </summary>
    private static Dictionary<int, summonerexp> dict = null;

    /// <summary>
    /// 读一行数据
    /// </summary>
    private static void ReadXml()
    {
        // The field is set before parsing starts, so a row that throws leaves dict non-null and
        // partly filled, and no later call rereads the file.
        dict = new Dictionary<int, SummonerExpConfig.summonerexp>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("SummonerExpConfig.xml");
        // The foreach casts each node to XmlElement, so a node of any other kind in the list
        // throws InvalidCastException.
        foreach (XmlElement xe in nodeList)
        {
            SummonerExpConfig.summonerexp info = new SummonerExpConfig.summonerexp();
            info.id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
            info.remark = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
            info.exp = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("exp"));
            info.hp = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("hp"));
            info.max_card_lv = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("max_card_lv"));
            info.grouplv = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("grouplv"));
            info.max_card_num = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("max_card_num"));
            info.max_cardteam_num = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("max_cardteam_num"));
            // Dictionary.Add throws ArgumentException if two rows share the same id.
            dict.Add(info.id, info);
        }
    }

    /// <summary>
    /// With invailNull false a missing id returns null; with true it returns whichever row the
    /// dictionary enumerates first, and null only if the table is empty.
    /// </summary>
    public static SummonerExpConfig.summonerexp FindsummonerexpById(int id, bool invailNull = false)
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
    /// Hands out the cached dictionary itself rather than a copy, so changes made through it are
    /// seen by FindsummonerexpById.
    /// </summary>
    public static Dictionary<int, SummonerExpConfig.summonerexp> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }
        return dict;
    }


   
}
