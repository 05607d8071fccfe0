/*
 * Lazily reads CardCollectEditionConfig.xml into a static map of cardcollectedition rows keyed by
 * id. ReadXml builds one row per element, with attribute values converted through GameDataManager.
 * FindcardcollecteditionById and GetDict both trigger that load on first use and afterwards read
 * the same map. A missing id gives null unless invailNull requests a fallback entry.
 */
using System.Xml;
using System.Collections.Generic;
public class CardCollectEditionConfig
{
    static Dictionary<int, cardcollectedition> dict = null;
    /// <summary>
    /// Holds five numbered award_need/award_item pairs, each need an int and each item a string.
    /// They are separate properties, so any code that walks them must name each index; adding a
    /// sixth pair means a new property and a new read in ReadXml.
    /// </summary>
    public class cardcollectedition
    {
        public int id { get; set; }
        public string remark { get; set; }
        public string name { get; set; }
        public string include { get; set; }
        public int award_need_1 { get; set; }
        public string award_item_1 { get; set; }
        public int award_need_2 { get; set; }
        public string award_item_2 { get; set; }
        public int award_need_3 { get; set; }
        public string award_item_3 { get; set; }
        public int award_need_4 { get; set; }
        public string award_item_4 { get; set; }
        public int award_need_5 { get; set; }
        public string award_item_5 { get; set; }
    }

    /// <summary>
    /// Looks up by id. With invailNull true, an unknown id returns the first entry in the
    /// dictionary's enumeration order, which Dictionary does not define, or null when the map is
    /// empty.
    /// </summary>
    public static cardcollectedition FindcardcollecteditionById(int id, bool invailNull=false)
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

    /// <summary>
    /// Returns the map itself; callers share it with FindcardcollecteditionById.
    /// </summary>
    public static Dictionary<int, cardcollectedition> GetDict()
    {
        if (null == dict)
            ReadXml();
        return dict;
    }

    static void ReadXml()
    {
        dict = new Dictionary<int, cardcollectedition>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("CardCollectEditionConfig.xml");
        // Each node is cast to XmlElement, so a non-element node in the list throws
        // InvalidCastException.
        foreach (XmlElement xe in nodeList)
        {
            cardcollectedition vo = new cardcollectedition();
			vo.id= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
			vo.remark= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
			vo.name= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("name"));
			vo.include= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("include"));
			// A missing attribute reaches GetInt as an empty string, since GetAttribute never
			// returns null.
			vo.award_need_1= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("award_need_1"));
			vo.award_item_1= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item_1"));
			vo.award_need_2= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("award_need_2"));
			vo.award_item_2= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item_2"));
			vo.award_need_3= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("award_need_3"));
			vo.award_item_3= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item_3"));
			vo.award_need_4= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("award_need_4"));
			vo.award_item_4= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item_4"));
			vo.award_need_5= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("award_need_5"));
			vo.award_item_5= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item_5"));		
            // Add throws on a duplicate id, so every id in the file must be distinct.
            dict.Add(vo.id, vo);
        }
    }
}
