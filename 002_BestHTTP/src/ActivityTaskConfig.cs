/*
 * Builds a static, lazily filled dictionary of task rows from ActivityTaskConfig.xml, keyed by
 * task id. Either public method triggers ReadXml while the cache is null. ReadXml turns each
 * element's attributes into an activitytask through the GameDataManager helpers. Tasks point at
 * their activity only through activity_id, so listing the tasks of one activity means filtering
 * GetDict's values, not looking up a key.
 */
using System;
using System.Collections.Generic;
using System.Xml;
public class ActivityTaskConfig
{
    private static Dictionary<int,activitytask> dict=null;
    /// <summary>
    /// Loads the table if needed, then returns the task with this id. A miss gives null, unless
    /// invailNull is true and the table is not empty; then it gives the first entry the dictionary
    /// enumerates.
    /// </summary>
    public static activitytask FindactivitytaskById(Int32 id,bool invailNull=false)
    {
        if (dict == null)
        {
            ReadXml();
        }

        if (dict.ContainsKey(id))
        {
            return dict[id];
        }
        else
        {
            if (invailNull)
            {
                foreach(var val in dict)
                {
                    return val.Value;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Returns the same cached dictionary every time, so it can be enumerated to group tasks by
    /// activity_id or sort them by show_order.
    /// </summary>
    public static Dictionary<int, activitytask> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }

        return dict;
    }

    private static void ReadXml()
    {
        dict = new Dictionary<int, activitytask>();
        XmlNodeList xmlNodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("ActivityTaskConfig.xml");
        // Every node must be an element, because foreach casts it. Of the condition fields,
        // iConParam stays a string while iConType and iConValue go through GetInt. award_money is
        // also read as a string.
        foreach (XmlElement xmlNode in xmlNodeList)
        {
            Int32 id = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("id"));
            String remark = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("remark"));
            String name = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("name"));
            String desc = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("desc"));
            Int32 iType = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("iType"));
            Int32 iChildType = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("iChildType"));
            Int32 activity_id = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("activity_id"));
            Int32 show_order = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("show_order"));
            Int32 iConType = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("iConType"));
            String iConParam = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("iConParam"));
            Int32 iConValue = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("iConValue"));
            String award_item = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("award_item"));
            String award_money = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("award_money"));
            String skip_page = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("skip_page"));

            activitytask activitytaskInfo = new activitytask();
            activitytaskInfo.id = id;
            activitytaskInfo.remark = remark;
            activitytaskInfo.name = name;
            activitytaskInfo.desc = desc;
            activitytaskInfo.iType = iType;
            activitytaskInfo.iChildType = iChildType;
            activitytaskInfo.activity_id = activity_id;
            activitytaskInfo.show_order = show_order;
            activitytaskInfo.iConType = iConType;
            activitytaskInfo.iConParam = iConParam;
            activitytaskInfo.iConValue = iConValue;
            activitytaskInfo.award_item = award_item;
            activitytaskInfo.award_money = award_money;
            activitytaskInfo.skip_page = skip_page;


            // Task ids must be unique across the file, or Add throws on the repeat.
            dict.Add(activitytaskInfo.id, activitytaskInfo);
        }
    }

    /// <summary>
    /// Row holder with one property per XML attribute, assigned only by ReadXml here.
    /// </summary>
    public class activitytask
    {
        ///<summary>ID</summary>
        public Int32 id { set; get; }

        ///<summary>备注</summary>
        public String remark { set; get; }

        ///<summary>活动名称</summary>
        public String name { set; get; }

        ///<summary>活动描述</summary>
        public String desc { set; get; }

        ///<summary>任务类型</summary>
        public Int32 iType { set; get; }

        ///<summary>任务子类型</summary>
        public Int32 iChildType { set; get; }

        ///<summary>活动ID</summary>
        public Int32 activity_id { set; get; }

        ///<summary>显示顺序</summary>
        public Int32 show_order { set; get; }

        ///<summary>活动条件类型，参照GameProtocal.cs里的条件枚举类TaskConType</summary>
        public Int32 iConType { set; get; }

        ///<summary>活动条件参数1</summary>
        public String iConParam { set; get; }

        ///<summary>活动条件参数2</summary>
        public Int32 iConValue { set; get; }

        ///<summary>奖品</summary>
        public String award_item { set; get; }

        ///<summary>奖励银币</summary>
        public String award_money { set; get; }

        ///<summary>行动链接</summary>
        public String skip_page { set; get; }

    }
}
