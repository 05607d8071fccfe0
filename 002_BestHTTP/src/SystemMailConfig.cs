/*
 * Reads the system mail table from SystemMailConfig.xml into a static dictionary keyed by id when
 * it is first needed. ReadXml builds one systemmail per XML element, with iType read as an integer
 * and the title, text, attachment and parameter fields kept as raw strings. FindsystemmailById and
 * GetDict share the cached dict, each loading it first if it is still null.
 */
using System.Collections.Generic;
using System.Xml;

public class SystemMailConfig
{
    public class systemmail
    {
        /// 编号
        public int id { get; set; }
        /// 备注
        public string remark { get; set; }
        /// 邮件类型 1=一般邮件 2=难度升级
        public int iType { get; set; }
        /// 标题
        public string title { get; set; }
        /// 描述
        public string desc { get; set; }
        /// 对应附件游戏币
        public string accessory_money { get; set; }
        /// 对应附件物品
        public string accessory_item { get; set; }
        /// 参数
        public string iParameter { get; set; }
    }
    /// <summary>
    /// Null until the first lookup; from then on it holds every row, keyed by id.
    /// </summary>
    private static Dictionary<int, systemmail> dict = null;

    /// <summary>
    /// 读一行数据
    /// </summary>
    private static void ReadXml()
    {
        // Set before the loop, so a failure mid-file leaves the rows read so far cached for good.
        dict = new Dictionary<int, SystemMailConfig.systemmail>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("SystemMailConfig.xml");
        // The typed foreach casts each node and throws if one is not an XmlElement.
        foreach (XmlElement xe in nodeList)
        {
            SystemMailConfig.systemmail info = new SystemMailConfig.systemmail();
            info.id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
            info.remark = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
            info.iType = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("iType"));
            info.title = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("title"));
            info.desc = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("desc"));
            info.accessory_money = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("accessory_money"));
            info.accessory_item = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("accessory_item"));
            info.iParameter = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("iParameter"));
            // Two rows with the same id make Add throw ArgumentException.
            dict.Add(info.id, info);
        }
    }

    /// <summary>
    /// A found id returns its row. A missing one returns null, unless invailNull is true, in which
    /// case the first row the dictionary enumerates comes back.
    /// </summary>
    public static SystemMailConfig.systemmail FindsystemmailById(int id, bool invailNull = false)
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
    /// Gives callers the cached dictionary itself, not a snapshot.
    /// </summary>
    public static Dictionary<int, SystemMailConfig.systemmail> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }
        return dict;
    }


   
}
