/*
 * Loads arena reward rows from ArenaAwardConfig.xml into a static dictionary keyed by id, the
 * first time a lookup or GetDict call finds the cache null. It then serves all later requests from
 * that cache.
 */
using System;
using System.Collections.Generic;
using System.Xml;
public class ArenaAwardConfig
{
    private static Dictionary<int,arenaaward> dict=null;
    /// <summary>
    /// On a miss, returns null, or, with invailNull true and any rows loaded, the first entry the
    /// dictionary enumerates.
    /// </summary>
    public static arenaaward FindarenaawardById(Int32 id,bool invailNull=false)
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

    public static Dictionary<int, arenaaward> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }

        return dict;
    }

    private static void ReadXml()
    {
        dict = new Dictionary<int, arenaaward>();
        XmlNodeList xmlNodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("ArenaAwardConfig.xml");
        foreach (XmlElement xmlNode in xmlNodeList)
        {
            Int32 id = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("id"));
            String remark = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("remark"));
            String award_money = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("award_money"));
            String award_item = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("award_item"));
            String award_icon = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("award_icon"));

            arenaaward arenaawardInfo = new arenaaward();
            arenaawardInfo.id = id;
            arenaawardInfo.remark = remark;
            arenaawardInfo.award_money = award_money;
            arenaawardInfo.award_item = award_item;
            arenaawardInfo.award_icon = award_icon;

            // Duplicate ids in the XML make this Add throw ArgumentException.
            dict.Add(arenaawardInfo.id, arenaawardInfo);
        }
    }

    /// <summary>
    /// award_money, award_item and award_icon are all stored as unparsed strings.
    /// </summary>
    public class arenaaward
    {
        ///<summary>ID</summary>
        public Int32 id { set; get; }

        ///<summary>备注</summary>
        public String remark { set; get; }

        ///<summary>奖励银币</summary>
        public String award_money { set; get; }

        ///<summary>奖售物品</summary>
        public String award_item { set; get; }

        ///<summary>图标</summary>
        public String award_icon { set; get; }

    }
}
