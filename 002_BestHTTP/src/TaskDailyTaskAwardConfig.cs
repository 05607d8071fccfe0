/*
 * Loads the daily task award table from TaskDailyTaskAwardConfig.xml into a static dictionary
 * keyed by id, on first use. Each row holds seven numbered pairs of award item and award money
 * strings, read verbatim with GetString, and ReadXml fills them pair by pair from attributes named
 * award_item_N and award_money_N. FindtaskdailytaskawardById and GetDict both go through the same
 * null check on dict, so whichever is called first does the load and the other reuses it.
 */
using System.Collections.Generic;
using System.Xml;

public class TaskDailyTaskAwardConfig
{
    public class taskdailytaskaward
    {
        /// 编号
        public int id { get; set; }
        /// 备注
        public string remark { get; set; }
        /// 奖励物品1
        public string award_item_1 { get; set; }
        /// 奖励货币
        public string award_money_1 { get; set; }
        /// 奖励物品2
        public string award_item_2 { get; set; }
        /// 奖励货币
        public string award_money_2 { get; set; }
        /// 奖励物品3
        public string award_item_3 { get; set; }
        /// 奖励货币
        public string award_money_3 { get; set; }
        /// 奖励物品4
        public string award_item_4 { get; set; }
        /// 奖励货币
        public string award_money_4 { get; set; }
        /// 奖励物品5
        public string award_item_5 { get; set; }
        /// 奖励货币
        public string award_money_5 { get; set; }
        /// 奖励物品6
        public string award_item_6 { get; set; }
        /// 奖励货币
        public string award_money_6 { get; set; }
        /// 奖励物品7
        public string award_item_7 { get; set; }
        /// 奖励货币
        public string award_money_7 { get; set; }
    }
    /// <summary>
    /// Holds every row keyed by id once loaded; null before the first public call.
    /// </summary>
    private static Dictionary<int, taskdailytaskaward> dict = null;

    /// <summary>
    /// 读一行数据
    /// </summary>
    private static void ReadXml()
    {
        // Assigned before any row is parsed, so an exception partway leaves this partly filled
        // dictionary cached and no retry happens.
        dict = new Dictionary<int, TaskDailyTaskAwardConfig.taskdailytaskaward>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("TaskDailyTaskAwardConfig.xml");
        // The explicit XmlElement type makes the loop cast each node, so any other node type
        // throws.
        foreach (XmlElement xe in nodeList)
        {
            TaskDailyTaskAwardConfig.taskdailytaskaward info = new TaskDailyTaskAwardConfig.taskdailytaskaward();
            info.id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
            info.remark = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
            // The attribute names follow the pattern award_item_N and award_money_N for N from 1
            // to 7, and must match the XML exactly; a misspelt one reads as an empty string.
            info.award_item_1 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item_1"));
            info.award_money_1 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_money_1"));
            info.award_item_2 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item_2"));
            info.award_money_2 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_money_2"));
            info.award_item_3 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item_3"));
            info.award_money_3 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_money_3"));
            info.award_item_4 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item_4"));
            info.award_money_4 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_money_4"));
            info.award_item_5 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item_5"));
            info.award_money_5 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_money_5"));
            info.award_item_6 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item_6"));
            info.award_money_6 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_money_6"));
            info.award_item_7 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item_7"));
            info.award_money_7 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_money_7"));
            // An id that appears twice makes Add throw ArgumentException.
            dict.Add(info.id, info);
        }
    }

    /// <summary>
    /// Returns the row for id. If id is absent and invailNull is true, the loop below returns on
    /// its first pass, giving the first enumerated row; otherwise, or if the table is empty, null.
    /// </summary>
    public static TaskDailyTaskAwardConfig.taskdailytaskaward FindtaskdailytaskawardById(int id, bool invailNull = false)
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
    /// The caller gets the cache itself, so modifying it changes what later lookups return.
    /// </summary>
    public static Dictionary<int, TaskDailyTaskAwardConfig.taskdailytaskaward> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }
        return dict;
    }


   
}
