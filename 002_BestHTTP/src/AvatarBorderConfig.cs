/*
 * Loads avatar border rows from AvatarBorderConfig.xml into a static dictionary keyed by id on
 * first use, then reuses it. FindavatarborderById and GetDict both check whether the cache is
 * still null before reading. ReadXml converts each element's attributes into an avatarborder with
 * the GameDataManager helpers.
 */
using System;
using System.Collections.Generic;
using System.Xml;
public class AvatarBorderConfig
{
    private static Dictionary<int,avatarborder> dict=null;
    /// <summary>
    /// Returns the row for id. A miss gives null, or, when invailNull is true and rows exist, the
    /// dictionary's first enumerated entry.
    /// </summary>
    public static avatarborder FindavatarborderById(Int32 id,bool invailNull=false)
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

    public static Dictionary<int, avatarborder> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }

        return dict;
    }

    private static void ReadXml()
    {
        dict = new Dictionary<int, avatarborder>();
        XmlNodeList xmlNodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("AvatarBorderConfig.xml");
        foreach (XmlElement xmlNode in xmlNodeList)
        {
            Int32 id = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("id"));
            String remark = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("remark"));
            Int32 show_order = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("show_order"));
            String name = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("name"));
            String desc = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("desc"));
            String draw = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("draw"));
            // get_type and achieve are read as integers. The acquisition codes listed for get_type
            // are not checked here, so any integer in the XML is kept.
            Int32 get_type = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("get_type"));
            Int32 achieve = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("achieve"));

            avatarborder avatarborderInfo = new avatarborder();
            avatarborderInfo.id = id;
            avatarborderInfo.remark = remark;
            avatarborderInfo.show_order = show_order;
            avatarborderInfo.name = name;
            avatarborderInfo.desc = desc;
            avatarborderInfo.draw = draw;
            avatarborderInfo.get_type = get_type;
            avatarborderInfo.achieve = achieve;

            // A repeated id throws from Add.
            dict.Add(avatarborderInfo.id, avatarborderInfo);
        }
    }

    /// <summary>
    /// Row holder filled only by ReadXml. draw is kept as the raw attribute string.
    /// </summary>
    public class avatarborder
    {
        ///<summary>ID</summary>
        public Int32 id { set; get; }

        ///<summary>备注</summary>
        public String remark { set; get; }

        ///<summary>显示顺序</summary>
        public Int32 show_order { set; get; }

        ///<summary>头像框名称</summary>
        public String name { set; get; }

        ///<summary>描述</summary>
        public String desc { set; get; }

        ///<summary>draw</summary>
        public String draw { set; get; }

        ///<summary>获取方式;1.新手赠送2.活动获得3.签到获得</summary>
        public Int32 get_type { set; get; }

        ///<summary>获取后能否预览</summary>
        public Int32 achieve { set; get; }

    }
}
