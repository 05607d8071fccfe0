/*
 * Loads draw rows from ActivityDrawConfig.xml into a static dictionary on first use and answers
 * lookups from it. Rows are keyed by their own id, not by activity_id, so finding every row for
 * one activity means scanning GetDict.
 */
using System;
using System.Collections.Generic;
using System.Xml;
public class ActivityDrawConfig
{
    private static Dictionary<int,activitydraw> dict=null;
    /// <summary>
    /// Loads on demand. A missing id gives null, or, with invailNull true and a non-empty table,
    /// whichever entry the dictionary enumerates first.
    /// </summary>
    public static activitydraw FindactivitydrawById(Int32 id,bool invailNull=false)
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

    public static Dictionary<int, activitydraw> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }

        return dict;
    }

    private static void ReadXml()
    {
        // Filled with one entry per XML element. Duplicate ids make Add throw.
        dict = new Dictionary<int, activitydraw>();
        XmlNodeList xmlNodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("ActivityDrawConfig.xml");
        foreach (XmlElement xmlNode in xmlNodeList)
        {
            Int32 id = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("id"));
            Int32 activity_id = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("activity_id"));
            String remark = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("remark"));
            String award_item = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("award_item"));
            Int32 rate_weight = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("rate_weight"));

            activitydraw activitydrawInfo = new activitydraw();
            activitydrawInfo.id = id;
            activitydrawInfo.activity_id = activity_id;
            activitydrawInfo.remark = remark;
            activitydrawInfo.award_item = award_item;
            activitydrawInfo.rate_weight = rate_weight;

            dict.Add(activitydrawInfo.id, activitydrawInfo);
        }
    }

    /// <summary>
    /// Plain row holder. activity_id and award_item are stored exactly as read, and nothing in this
    /// class looks them up or parses them.
    /// </summary>
    public class activitydraw
    {
        ///<summary>ID</summary>
        public Int32 id { set; get; }

        ///<summary>对应活动表ID</summary>
        public Int32 activity_id { set; get; }

        ///<summary>备注</summary>
        public String remark { set; get; }

        ///<summary>奖励物品</summary>
        public String award_item { set; get; }

        ///<summary>抽奖概率</summary>
        public Int32 rate_weight { set; get; }

    }
}
