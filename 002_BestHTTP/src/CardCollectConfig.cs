/*
 * Loads CardCollectConfig.xml into a static id-keyed map of cardcollect rows the first time either
 * public method runs. ReadXml converts each element's attributes with GameDataManager's GetInt and
 * GetString. Lookups then read from that one map for the rest of the run.
 */
using System.Xml;
using System.Collections.Generic;
public class CardCollectConfig
{
    static Dictionary<int, cardcollect> dict = null;
    /// <summary>
    /// Row type. content, award_item and the two desc fields are kept as the strings read; nothing
    /// here splits or parses them.
    /// </summary>
    public class cardcollect
    {
        public int id { get; set; }
        public string remark { get; set; }
        public string name { get; set; }
        public int edition { get; set; }
        public string content { get; set; }
        public string award_item { get; set; }
        public string desc_initial { get; set; }
        public string desc_unlock { get; set; }
        public string ico { get; set; }
    }

    /// <summary>
    /// Returns the matching row. With invailNull true, a missing id returns whichever entry the
    /// dictionary enumerates first; with no entries it returns null.
    /// </summary>
    public static cardcollect FindcardcollectById(int id, bool invailNull=false)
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
    /// Shares the map by reference, so changes made through it reach FindcardcollectById.
    /// </summary>
    public static Dictionary<int, cardcollect> GetDict()
    {
        if (null == dict)
            ReadXml();
        return dict;
    }

    static void ReadXml()
    {
        // Assigned before parsing, which keeps later calls from running ReadXml a second time.
        dict = new Dictionary<int, cardcollect>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("CardCollectConfig.xml");
        foreach (XmlElement xe in nodeList)
        {
            cardcollect vo = new cardcollect();
			vo.id= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
			vo.remark= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
			vo.name= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("name"));
			vo.edition= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("edition"));
			vo.content= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("content"));
			vo.award_item= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item"));
			vo.desc_initial= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("desc_initial"));
			vo.desc_unlock= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("desc_unlock"));
			vo.ico= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("ico"));		
            // Ids must be unique: Add throws ArgumentException on a repeat.
            dict.Add(vo.id, vo);
        }
    }
}
