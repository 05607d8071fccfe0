/*
 * Loads activity rows from ActivityConfig.xml into a static dictionary keyed by id the first time
 * either public method needs them, and serves lookups from it afterward. FindactivityById and
 * GetDict both check the shared dict field and call ReadXml only while it is null, so the file is
 * parsed once per run. ReadXml reads each element's attributes through the GameDataManager
 * singleton's GetInt and GetString helpers and copies them into an activity object. Lookups on a
 * missing id either return null or, on request, fall back to some loaded row.
 */
using System;
using System.Collections.Generic;
using System.Xml;
public class ActivityConfig
{
    /// <summary>
    /// Cache shared by both public methods: null means nothing is loaded yet, and once ReadXml
    /// assigns it, later calls reuse it.
    /// </summary>
    private static Dictionary<int,activity> dict=null;
    /// <summary>
    /// Loads the table on demand, then returns the row whose id matches. On a miss it returns null,
    /// unless invailNull is true and the table has at least one row; then the loop returns the
    /// first entry the dictionary enumerates.
    /// </summary>
    public static activity FindactivityById(Int32 id,bool invailNull=false)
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
            // Example: with rows 3 and 7 loaded, asking for 5 gives null by default, but with
            // invailNull set it gives one of those two rows instead. An empty table still gives
            // null, because the loop body never runs.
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
    /// Returns the cached dictionary object itself, not a copy, so any entry a caller adds or
    /// removes is seen by later FindactivityById calls.
    /// </summary>
    public static Dictionary<int, activity> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }

        return dict;
    }

    private static void ReadXml()
    {
        dict = new Dictionary<int, activity>();
        XmlNodeList xmlNodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("ActivityConfig.xml");
        // The foreach casts each node to XmlElement. XmlElement.GetAttribute returns an empty
        // string for an absent attribute, and that string goes to GetInt or GetString as is.
        // Attribute names must match the XML exactly.
        foreach (XmlElement xmlNode in xmlNodeList)
        {
            Int32 id = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("id"));
            String remark = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("remark"));
            String name = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("name"));
            String desc = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("desc"));
            Int32 is_add = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("is_add"));
            Int32 iType = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("iType"));
            Int32 param = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("param"));
            String ext_param_list = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("ext_param_list"));
            String param_list = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("param_list"));
            Int32 sort = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("sort"));
            String start_time = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("start_time"));
            String end_time = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("end_time"));
            String link = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("link"));
            String pic = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("pic"));
            Int32 is_open_show = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("is_open_show"));
            Int32 window_order = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("window_order"));
            String window_template = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("window_template"));
            String close_pos = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("close_pos"));
            String click_pos = Singleton<GameDataManager>.Instance.GetString(xmlNode.GetAttribute("click_pos"));
            Int32 carousel = Singleton<GameDataManager>.Instance.GetInt(xmlNode.GetAttribute("carousel"));

            activity activityInfo = new activity();
            activityInfo.id = id;
            activityInfo.remark = remark;
            activityInfo.name = name;
            activityInfo.desc = desc;
            activityInfo.is_add = is_add;
            activityInfo.iType = iType;
            activityInfo.param = param;
            activityInfo.ext_param_list = ext_param_list;
            activityInfo.param_list = param_list;
            activityInfo.sort = sort;
            activityInfo.start_time = start_time;
            activityInfo.end_time = end_time;
            activityInfo.link = link;
            activityInfo.pic = pic;
            activityInfo.is_open_show = is_open_show;
            activityInfo.window_order = window_order;
            activityInfo.window_template = window_template;
            activityInfo.close_pos = close_pos;
            activityInfo.click_pos = click_pos;
            activityInfo.carousel = carousel;

            // Each id must be unique in the file, because Dictionary.Add throws ArgumentException
            // on a key that is already present.
            dict.Add(activityInfo.id, activityInfo);
        }
    }

    /// <summary>
    /// One row per XML element, with one property per attribute of the same name. Times, lists and
    /// positions are kept as the raw strings read, and nothing here parses them.
    /// </summary>
    public class activity
    {
        ///<summary>ID</summary>
        public Int32 id { set; get; }

        ///<summary>备注</summary>
        public String remark { set; get; }

        ///<summary>活动名称</summary>
        public String name { set; get; }

        ///<summary>活动描述</summary>
        public String desc { set; get; }

        ///<summary>是否叠加</summary>
        public Int32 is_add { set; get; }

        ///<summary>活动类型</summary>
        public Int32 iType { set; get; }

        ///<summary>参数</summary>
        public Int32 param { set; get; }

        ///<summary>扩展参数列表</summary>
        public String ext_param_list { set; get; }

        ///<summary>参数列表</summary>
        public String param_list { set; get; }

        ///<summary>排序，大的优先</summary>
        public Int32 sort { set; get; }

        ///<summary>开始时间</summary>
        public String start_time { set; get; }

        ///<summary>结束时间</summary>
        public String end_time { set; get; }

        ///<summary>链接</summary>
        public String link { set; get; }

        ///<summary>图片</summary>
        public String pic { set; get; }

        ///<summary>是否开启弹窗屏蔽，1开启,0不开启</summary>
        public Int32 is_open_show { set; get; }

        ///<summary>弹窗顺序</summary>
        public Int32 window_order { set; get; }

        ///<summary>弹窗模板</summary>
        public String window_template { set; get; }

        ///<summary>关闭按钮位置</summary>
        public String close_pos { set; get; }

        ///<summary>点击区域位置</summary>
        public String click_pos { set; get; }

         ///<summary>轮播时间间隔</summary>
        public Int32 carousel { set; get; }

    }
}
