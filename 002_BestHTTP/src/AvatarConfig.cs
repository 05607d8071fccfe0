/*
 * Reads AvatarConfig.xml once into a static id-keyed dictionary of avatar rows, either when a
 * lookup runs or when GetDict runs while the cache is still empty. Each element's attributes
 * become an avatar object through the GameDataManager GetInt and GetString helpers.
 */
using System;
using System.Collections.Generic;
using System.Xml;
public class AvatarConfig
{
    private static Dictionary<int,avatar> dict=null;
    /// <summary>
    /// Loads on demand. A missing id yields null, or, with invailNull true and a non-empty table,
    /// whichever entry enumerates first.
    /// </summary>
    public static avatar FindavatarById(Int32 id,bool invailNull=false)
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

    public static Dictionary<int, avatar> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }

        return dict;
    }

    private static void ReadXml()
    {
        dict = new Dictionary<int, avatar>();
        XmlNodeList xmlNodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("AvatarConfig.xml");
        foreach (XmlElement xmlNode in xmlNodeList)
        {
            Int32 id = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("id"));
            String remark = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("remark"));
            Int32 show_order = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("show_order"));
            String name = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("name"));
            String desc = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("desc"));
            String draw = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("draw"));

            avatar avatarInfo = new avatar();
            avatarInfo.id = id;
            avatarInfo.remark = remark;
            avatarInfo.show_order = show_order;
            avatarInfo.name = name;
            avatarInfo.desc = desc;
            avatarInfo.draw = draw;

            // Each avatar id must appear once, because Dictionary.Add throws on duplicates.
            dict.Add(avatarInfo.id, avatarInfo);
        }
    }

    /// <summary>
    /// Same fields as an avatar border row, minus get_type and achieve. show_order is stored as
    /// read, and nothing here sorts by it.
    /// </summary>
    public class avatar
    {
        ///<summary>ID</summary>
        public Int32 id { set; get; }

        ///<summary>备注</summary>
        public String remark { set; get; }

        ///<summary>显示顺序</summary>
        public Int32 show_order { set; get; }

        ///<summary>头像名称</summary>
        public String name { set; get; }

        ///<summary>描述</summary>
        public String desc { set; get; }

        ///<summary>draw</summary>
        public String draw { set; get; }

    }
}
