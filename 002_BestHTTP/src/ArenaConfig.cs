/*
 * Parses ArenaConfig.xml once into a static dictionary of arena rows keyed by id and answers
 * lookups from it. The shared dict field starts null, and FindarenaById and GetDict each call
 * ReadXml while it is still null, so whichever runs first pays the parsing cost. ReadXml builds
 * one arena object per element, reading each attribute through the GameDataManager GetInt or
 * GetString helpers, and adds it under its id.
 */
using System;
using System.Collections.Generic;
using System.Xml;
public class ArenaConfig
{
    /// <summary>
    /// Null until the first load; after that it holds every parsed row for the rest of the run.
    /// </summary>
    private static Dictionary<int,arena> dict=null;
    /// <summary>
    /// Example: with arenas 1 and 2 loaded, FindarenaById(9) returns null. FindarenaById(9, true)
    /// returns whichever of the two the dictionary enumerates first. If no rows loaded at all, it
    /// returns null either way.
    /// </summary>
    public static arena FindarenaById(Int32 id,bool invailNull=false)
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
    /// Returns the cached instance, not a copy, and loads it first if needed.
    /// </summary>
    public static Dictionary<int, arena> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }

        return dict;
    }

    private static void ReadXml()
    {
        dict = new Dictionary<int, arena>();
        // The file name is fixed, and the node list comes from the GameDataManager's ReadXmlOld.
        XmlNodeList xmlNodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("ArenaConfig.xml");
        foreach (XmlElement xmlNode in xmlNodeList)
        {
            Int32 id = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("id"));
            String remark = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("remark"));
            String name = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("name"));
            String desc = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("desc"));
            Int32 award_start = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("award_start"));
            Int32 open_lv = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("open_lv"));
            Int32 win_exp = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("win_exp"));
            Int32 lose_exp = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("lose_exp"));
            // start_time and end_time go through GetInt here, so they are kept as integers rather
            // than text.
            Int32 start_time = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("start_time"));
            Int32 end_time = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("end_time"));
            String tickets = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("tickets"));
            String choice_grade = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("choice_grade"));
            // The eight card pool columns are each read into their own property. Adding a ninth
            // pool needs an attribute read, a property and an assignment, because nothing loops
            // over them.
            String cards_pool_1 = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("cards_pool_1"));
            String cards_pool_2 = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("cards_pool_2"));
            String cards_pool_3 = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("cards_pool_3"));
            String cards_pool_4 = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("cards_pool_4"));
            String cards_pool_5 = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("cards_pool_5"));
            String cards_pool_6 = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("cards_pool_6"));
            String cards_pool_7 = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("cards_pool_7"));
            String cards_pool_8 = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("cards_pool_8"));
            String activity_list = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("activity_list"));

            arena arenaInfo = new arena();
            arenaInfo.id = id;
            arenaInfo.remark = remark;
            arenaInfo.name = name;
            arenaInfo.desc = desc;
            arenaInfo.award_start = award_start;
            arenaInfo.open_lv = open_lv;
            arenaInfo.win_exp = win_exp;
            arenaInfo.lose_exp = lose_exp;
            arenaInfo.start_time = start_time;
            arenaInfo.end_time = end_time;
            arenaInfo.tickets = tickets;
            arenaInfo.choice_grade = choice_grade;
            arenaInfo.cards_pool_1 = cards_pool_1;
            arenaInfo.cards_pool_2 = cards_pool_2;
            arenaInfo.cards_pool_3 = cards_pool_3;
            arenaInfo.cards_pool_4 = cards_pool_4;
            arenaInfo.cards_pool_5 = cards_pool_5;
            arenaInfo.cards_pool_6 = cards_pool_6;
            arenaInfo.cards_pool_7 = cards_pool_7;
            arenaInfo.cards_pool_8 = cards_pool_8;
            arenaInfo.activity_list = activity_list;

            // Arena ids must be unique, since Add throws on a key already present.
            dict.Add(arenaInfo.id, arenaInfo);
        }
    }

    /// <summary>
    /// Data row whose property names mirror the XML attribute names one for one.
    /// </summary>
    public class arena
    {
        ///<summary>ID</summary>
        public Int32 id { set; get; }

        ///<summary>备注</summary>
        public String remark { set; get; }

        ///<summary>竞技名称</summary>
        public String name { set; get; }

        ///<summary>竞技描述</summary>
        public String desc { set; get; }

        ///<summary>奖励开始时间</summary>
        public Int32 award_start { set; get; }

        ///<summary>开放等级</summary>
        public Int32 open_lv { set; get; }

        ///<summary>胜利经验</summary>
        public Int32 win_exp { set; get; }

        ///<summary>失败经验</summary>
        public Int32 lose_exp { set; get; }

        ///<summary>开启时间(小时)</summary>
        public Int32 start_time { set; get; }

        ///<summary>结束时间(小时)</summary>
        public Int32 end_time { set; get; }

        ///<summary>竞技门票</summary>
        public String tickets { set; get; }

        ///<summary>筛选卡牌Grade--从高到低</summary>
        public String choice_grade { set; get; }

        ///<summary>卡池1时间</summary>
        public String cards_pool_1 { set; get; }

        ///<summary>卡池2时间</summary>
        public String cards_pool_2 { set; get; }

        ///<summary>卡池3时间</summary>
        public String cards_pool_3 { set; get; }

        ///<summary>卡池4时间</summary>
        public String cards_pool_4 { set; get; }

        ///<summary>卡池5时间</summary>
        public String cards_pool_5 { set; get; }

        ///<summary>卡池6时间</summary>
        public String cards_pool_6 { set; get; }

        ///<summary>卡池7时间</summary>
        public String cards_pool_7 { set; get; }

        ///<summary>卡池8时间</summary>
        public String cards_pool_8 { set; get; }

        ///<summary>关联活动</summary>
        public String activity_list { set; get; }

    }
}
