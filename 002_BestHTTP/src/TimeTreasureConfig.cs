/*
 * Caches the timed treasure table from TimeTreasureConfig.xml in a static dictionary keyed by id,
 * filled on the first call to either public method. ReadXml creates a timetreasure per element,
 * reading id and time as integers and the text and reward columns as strings.
 */
using System.Collections.Generic;
using System.Xml;

public class TimeTreasureConfig
{
    public class timetreasure
    {
        /// 编号
        public int id { get; set; }
        /// 备注(宝箱显示)
        public string remark { get; set; }
        /// 名字
        public string name { get; set; }
        /// 倒计时时间
        public int time { get; set; }
        /// 奖品（物品）
        public string award_item { get; set; }
        /// 奖励货币
        public string award_money { get; set; }
    }
    /// <summary>
    /// Null until loaded; never cleared afterwards.
    /// </summary>
    private static Dictionary<int, timetreasure> dict = null;

    /// <summary>
    /// 读一行数据
    /// </summary>
    private static void ReadXml()
    {
        // Set before parsing, so a mid-file failure leaves a partial table that later calls reuse.
        dict = new Dictionary<int, TimeTreasureConfig.timetreasure>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("TimeTreasureConfig.xml");
        // A node that is not an XmlElement makes the foreach cast throw.
        foreach (XmlElement xe in nodeList)
        {
            TimeTreasureConfig.timetreasure info = new TimeTreasureConfig.timetreasure();
            info.id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
            info.remark = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
            info.name = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("name"));
            info.time = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("time"));
            info.award_item = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item"));
            info.award_money = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_money"));
            // Add throws ArgumentException on a duplicate id.
            dict.Add(info.id, info);
        }
    }

    /// <summary>
    /// A missing id gives null, or the first enumerated row when invailNull is true and the table
    /// is not empty.
    /// </summary>
    public static TimeTreasureConfig.timetreasure FindtimetreasureById(int id, bool invailNull = false)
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
    /// Returns the live cache, not a copy.
    /// </summary>
    public static Dictionary<int, TimeTreasureConfig.timetreasure> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }
        return dict;
    }


   
}
