/*
 * Reads BuffDisplayConfig.xml once, on first use, into a static map of buffdisplay rows keyed by
 * id. The two public methods both read that map. Each row copies one element's attributes as ints
 * or strings through GameDataManager.
 */
using System.Xml;
using System.Collections.Generic;
public class BuffDisplayConfig
{
    static Dictionary<int, buffdisplay> dict = null;
    public class buffdisplay
    {
        public int id { get; set; }
        public string remark { get; set; }
        public string show { get; set; }
        public string buff_remove_show { get; set; }
        public string buff_fx { get; set; }
        public int show_when_gain_buff { get; set; }
        public int show_when_de_buff { get; set; }
    }

    /// <summary>
    /// Returns the row for id. With invailNull true, an unknown id yields the dictionary's first
    /// enumerated entry instead, or null if the file had no elements.
    /// </summary>
    public static buffdisplay FindbuffdisplayById(int id, bool invailNull=false)
    {
        if (null == dict)
            ReadXml();
        if (dict.ContainsKey(id))
            return dict[id];
        else if(invailNull){
			foreach(var item in dict){
				return item.Value;
			}
		}

        return null;
    }

    public static Dictionary<int, buffdisplay> GetDict()
    {
        // The lazy load shared with FindbuffdisplayById; whichever public method is called first
        // runs it.
        if (null == dict)
            ReadXml();
        return dict;
    }

    static void ReadXml()
    {
        dict = new Dictionary<int, buffdisplay>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("BuffDisplayConfig.xml");
        foreach (XmlElement xe in nodeList)
        {
            buffdisplay vo = new buffdisplay();
			vo.id= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
			vo.remark= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
			vo.show= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("show"));
			vo.buff_remove_show= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("buff_remove_show"));
			vo.buff_fx= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("buff_fx"));
			vo.show_when_gain_buff= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("show_when_gain_buff"));
			vo.show_when_de_buff= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("show_when_de_buff"));		
            // Add rejects a repeated id with ArgumentException, so ids must be unique in the file.
            dict.Add(vo.id, vo);
        }
    }
}
