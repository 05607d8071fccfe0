/*
 * Caches the system table from SystemConfig.xml in a static dictionary keyed by system id and
 * serves rows from it. The first call to FindsystemById or GetDict runs ReadXml, which maps each
 * XML element's attributes onto a new system object and adds it under its id. Later calls skip the
 * load because dict is already non-null.
 */
using System.Collections.Generic;
using System.Xml;

public class SystemConfig
{
    public class system
    {
        /// 系统编号
        public int id { get; set; }
        /// 备注(系统名称)
        public string remark { get; set; }
        /// <summary>
        /// Filled from the "name" attribute with GetString; the table keeps it apart from remark.
        /// </summary>
        public string name { get; set; }
        /// 系统类型 见模块定义
        public int type { get; set; }
        /// 类型为系统时：系统默认状态：0关闭 1开启
        public int value { get; set; }
        /// 是否需要引导（1是）
        public int need_guide { get; set; }
        /// 点击查看详情需要跳转打开界面，如果区分下级界面，需要配置？如是活动就是活动列表，如果是游戏任务？财富等级就是活动列表
        public string bind_ui { get; set; }
        /// 未解锁状态下显示ICON的路径
        public string unlock_icon_path { get; set; }
        /// 解锁后是否主动弹出，如果要配置成VIP就是 每日活动就是0。 保留功能，默认都是1主动弹出一次。
        public int pop_unlock_ui { get; set; }
    }
    /// <summary>
    /// Shared cache for both public methods; null is the "not yet loaded" marker.
    /// </summary>
    private static Dictionary<int, system> dict = null;

    /// <summary>
    /// 读一行数据
    /// </summary>
    private static void ReadXml()
    {
        // Assigned first, so if parsing fails partway the partial table is what every later call
        // sees.
        dict = new Dictionary<int, SystemConfig.system>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("SystemConfig.xml");
        // A non-element node in the list would make the cast in this foreach throw.
        foreach (XmlElement xe in nodeList)
        {
            SystemConfig.system info = new SystemConfig.system();
            info.id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
            info.remark = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
            info.name = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("name"));
            info.type = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("type"));
            info.value = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("value"));
            info.need_guide = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("need_guide"));
            info.bind_ui = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("bind_ui"));
            info.unlock_icon_path = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("unlock_icon_path"));
            info.pop_unlock_ui = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("pop_unlock_ui"));
            // Duplicate ids cause ArgumentException here instead of one row overwriting another.
            dict.Add(info.id, info);
        }
    }

    /// <summary>
    /// Loads on demand, then returns the row for id. A missing id gives null, or with invailNull
    /// true the first enumerated row, which is still null for an empty table.
    /// </summary>
    public static SystemConfig.system FindsystemById(int id, bool invailNull = false)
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
    /// The returned reference is the cache itself, so edits through it affect FindsystemById.
    /// </summary>
    public static Dictionary<int, SystemConfig.system> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }
        return dict;
    }


   
}
