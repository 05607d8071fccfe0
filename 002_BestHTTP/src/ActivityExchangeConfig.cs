/*
 * Reads ActivityExchangeConfig.xml once into a static dictionary keyed by id, triggered by
 * whichever of the two public methods runs first while the cache is null. Each element becomes an
 * activityexchange object built from its attributes through the GameDataManager parsing helpers,
 * and later calls reuse the cache.
 */
using System;
using System.Collections.Generic;
using System.Xml;
public class ActivityExchangeConfig
{
    private static Dictionary<int,activityexchange> dict=null;
    /// <summary>
    /// Returns the row for id. For an unknown id it returns null, or, if invailNull is true and
    /// rows exist, the first entry in dictionary enumeration order.
    /// </summary>
    public static activityexchange FindactivityexchangeById(Int32 id,bool invailNull=false)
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
    /// Hands out the live cache itself, so caller changes affect later lookups.
    /// </summary>
    public static Dictionary<int, activityexchange> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }

        return dict;
    }

    private static void ReadXml()
    {
        dict = new Dictionary<int, activityexchange>();
        XmlNodeList xmlNodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("ActivityExchangeConfig.xml");
        foreach (XmlElement xmlNode in xmlNodeList)
        {
            Int32 id = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("id"));
            String remark = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("remark"));
            String name = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("name"));
            String award_item = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("award_item"));
            String exchange_need = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("exchange_need"));
            Int32 exchange_num = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("exchange_num"));

            activityexchange activityexchangeInfo = new activityexchange();
            activityexchangeInfo.id = id;
            activityexchangeInfo.remark = remark;
            activityexchangeInfo.name = name;
            activityexchangeInfo.award_item = award_item;
            activityexchangeInfo.exchange_need = exchange_need;
            activityexchangeInfo.exchange_num = exchange_num;

            // A repeated id in the XML makes Dictionary.Add throw.
            dict.Add(activityexchangeInfo.id, activityexchangeInfo);
        }
    }

    /// <summary>
    /// award_item and exchange_need are kept as raw text, and this class does not split or parse
    /// them.
    /// </summary>
    public class activityexchange
    {
        ///<summary>ID</summary>
        public Int32 id { set; get; }

        ///<summary>备注</summary>
        public String remark { set; get; }

        ///<summary>兑换活动名</summary>
        public String name { set; get; }

        ///<summary>奖品</summary>
        public String award_item { set; get; }

        ///<summary>兑换所需物品</summary>
        public String exchange_need { set; get; }

        ///<summary>单期可兑换次数限制</summary>
        public Int32 exchange_num { set; get; }

    }
}
