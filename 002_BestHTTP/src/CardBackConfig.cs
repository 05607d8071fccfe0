/*
 * Lazily loads CardBackConfig.xml into a static map of cardback rows keyed by id. Each row's
 * fields are read from one element's attributes. The map is built on the first lookup and then
 * shared, unchanged, by FindcardbackById and GetDict.
 */
using System.Xml;
using System.Collections.Generic;
public class CardBackConfig
{
    static Dictionary<int, cardback> dict = null;
    public class cardback
    {
        public int id { get; set; }
        public string remark { get; set; }
        public string name { get; set; }
        public string desc { get; set; }
        public string draw { get; set; }
        public int get_type { get; set; }
        public int achieve { get; set; }
    }

    /// <summary>
    /// Gives the row for id, or null when it is absent. With invailNull true it gives an arbitrary
    /// stored row instead.
    /// </summary>
    public static cardback FindcardbackById(int id, bool invailNull=false)
    {
        if (null == dict)
            ReadXml();
        if (dict.ContainsKey(id))
            return dict[id];
        else if(invailNull){
			// Returns on its first pass, so it yields one entry. For an empty map it falls through
			// to null.
			foreach(var item in dict){
				return item.Value;
			}
		}

        return null;
    }

    public static Dictionary<int, cardback> GetDict()
    {
        if (null == dict)
            ReadXml();
        // The caller receives the live map, not a copy.
        return dict;
    }

    static void ReadXml()
    {
        dict = new Dictionary<int, cardback>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("CardBackConfig.xml");
        foreach (XmlElement xe in nodeList)
        {
            cardback vo = new cardback();
			vo.id= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
			vo.remark= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
			vo.name= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("name"));
			vo.desc= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("desc"));
			vo.draw= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("draw"));
			vo.get_type= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("get_type"));
			vo.achieve= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("achieve"));		
            // A duplicate id makes Add throw and stops the load at that element.
            dict.Add(vo.id, vo);
        }
    }
}
