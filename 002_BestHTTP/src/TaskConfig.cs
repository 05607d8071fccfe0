/*
 * Turns TaskConfig.xml into a static, id-keyed cache of task rows that is built lazily and then
 * shared. ReadXml walks the element list, creates a task per element and copies eighteen
 * attributes, using GetInt for numeric columns and GetString for text and for columns such as
 * iNextId and iConParam that are kept unparsed. FindtaskById fetches one row, and GetDict exposes
 * the whole cache; both trigger the load if dict is still null, so callers need no setup call.
 */
using System.Collections.Generic;
using System.Xml;

public class TaskConfig
{
    public class task
    {
        /// 任务编号
        public int id { get; set; }
        /// 任务备注
        public string remark { get; set; }
        /// 任务名称（任务的显示用一个字段 ExcelID 和 备注 是保留）
        public string name { get; set; }
        /// 任务描述（任务的显示用一个字段 ExcelID 和 备注 是保留）
        public string desc { get; set; }
        /// 任务类型（定义大类）
        public int iType { get; set; }
        /// 任务类型（定义子类）
        public int iChildType { get; set; }
        /// 排序（策划设定显示顺序）
        public int show_order { get; set; }
        /// 前置任务编号
        public int iFrontId { get; set; }
        /// 后置任务编号
        public string iNextId { get; set; }
        /// 条件类型（重点内容，见枚举）
        public int iConType { get; set; }
        /// 条件参数1
        public string iConParam { get; set; }
        /// 条件参数2（策划定义）
        public int iConValue { get; set; }
        /// 权重 数值越大优先级越高
        public int random_weight { get; set; }
        /// 奖励物品
        public string award_item { get; set; }
        /// 奖励货币
        public string award_money { get; set; }
        /// 奖励参赛任务
        public int award_tournament { get; set; }
        /// 跳转页面
        public string skip_page { get; set; }
        /// 奖励预览图
        public string reward_icon { get; set; }
    }
    /// <summary>
    /// Null marks "not loaded"; the two public methods are the only places that test it.
    /// </summary>
    private static Dictionary<int, task> dict = null;

    /// <summary>
    /// 读一行数据
    /// </summary>
    private static void ReadXml()
    {
        // Created before reading, so a failing row leaves a partial cache that later calls use
        // without retrying.
        dict = new Dictionary<int, TaskConfig.task>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("TaskConfig.xml");
        // Casting happens in the foreach itself, so a non-element node throws
        // InvalidCastException.
        foreach (XmlElement xe in nodeList)
        {
            TaskConfig.task info = new TaskConfig.task();
            // GetAttribute returns an empty string for an absent attribute, and that string is
            // what GetInt or GetString receives.
            info.id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
            info.remark = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
            info.name = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("name"));
            info.desc = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("desc"));
            info.iType = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("iType"));
            info.iChildType = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("iChildType"));
            info.show_order = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("show_order"));
            info.iFrontId = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("iFrontId"));
            info.iNextId = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("iNextId"));
            info.iConType = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("iConType"));
            info.iConParam = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("iConParam"));
            info.iConValue = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("iConValue"));
            info.random_weight = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("random_weight"));
            info.award_item = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item"));
            info.award_money = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_money"));
            info.award_tournament = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("award_tournament"));
            info.skip_page = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("skip_page"));
            info.reward_icon = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("reward_icon"));
            // Dictionary.Add rejects a repeated id with ArgumentException, which ends the load at
            // that row.
            dict.Add(info.id, info);
        }
    }

    /// <summary>
    /// Looks up id after ensuring the cache exists. With invailNull true a missing id returns the
    /// first enumerated task instead of null, and null only when no rows were loaded.
    /// </summary>
    public static TaskConfig.task FindtaskById(int id, bool invailNull = false)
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
    /// Returns the shared cache by reference, so changes to it are visible to FindtaskById.
    /// </summary>
    public static Dictionary<int, TaskConfig.task> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }
        return dict;
    }


   
}
