/*
 * Builds a static map of card rows keyed by id from CardConfig.xml, once, on the first call to
 * FindcardById or GetDict. ReadXml walks the element list and creates one card per element. Each
 * attribute goes through GameDataManager's GetInt or GetString into the property of the same name.
 * After that load, both public methods serve the same stored objects by reference, and nothing
 * reloads them.
 */
using System.Xml;
using System.Collections.Generic;
public class CardConfig
{
    static Dictionary<int, card> dict = null;
    /// <summary>
    /// Card row type. skills_id, skills_id2, skills_id3, related and all_skin_id are strings stored
    /// exactly as converted; nothing in this class parses them.
    /// </summary>
    public class card
    {
        public int id { get; set; }
        public string remark { get; set; }
        public string remark3 { get; set; }
        public string name { get; set; }
        public int cost { get; set; }
        public int kind { get; set; }
        public string colour { get; set; }
        public int grade { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public int type { get; set; }
        public int expansion { get; set; }
        public int derive { get; set; }
        public string skills_id { get; set; }
        public string skills_id2 { get; set; }
        public string skills_id3 { get; set; }
        public int atk_id { get; set; }
        public int back_atk_id { get; set; }
        public string skills_desc { get; set; }
        public string related { get; set; }
        public int str_id { get; set; }
        public int skin_probability { get; set; }
        public string all_skin_id { get; set; }
        public string story { get; set; }
        public int item { get; set; }
        public int upgrade { get; set; }
        public int group { get; set; }
        public int visualize { get; set; }
    }

    /// <summary>
    /// Returns the card with the given id, or null when it is absent. With invailNull true, an
    /// absent id returns the dictionary's first enumerated card instead. Example: FindcardById(999,
    /// true) on a map holding cards 10 and 20 returns one of those two. On an empty map it returns
    /// null.
    /// </summary>
    public static card FindcardById(int id, bool invailNull=false)
    {
        if (null == dict)
            ReadXml();
        // Checking the key first avoids the KeyNotFoundException the indexer would raise for a
        // missing id.
        if (dict.ContainsKey(id))
            return dict[id];
        else if(invailNull){
			// The loop body runs at most once, because it returns immediately.
			foreach(var item in dict){
				return item.Value;
			}
		}

        return null;
    }

    /// <summary>
    /// Returns the shared map, not a copy, after making sure it is loaded.
    /// </summary>
    public static Dictionary<int, card> GetDict()
    {
        if (null == dict)
            ReadXml();
        return dict;
    }

    static void ReadXml()
    {
        // dict becomes non-null here, before parsing starts, which is what stops the public
        // methods from calling ReadXml again.
        dict = new Dictionary<int, card>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("CardConfig.xml");
        // foreach casts each node to XmlElement, so every node in the list must be an element.
        foreach (XmlElement xe in nodeList)
        {
            card vo = new card();
			// id is read first and later becomes the dictionary key.
			vo.id= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
			vo.remark= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
			vo.remark3= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark3"));
			vo.name= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("name"));
			vo.cost= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("cost"));
			vo.kind= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("kind"));
			vo.colour= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("colour"));
			vo.grade= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("grade"));
			vo.desc= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("desc"));
			vo.pic= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("pic"));
			vo.type= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("type"));
			vo.expansion= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("expansion"));
			vo.derive= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("derive"));
			vo.skills_id= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("skills_id"));
			vo.skills_id2= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("skills_id2"));
			vo.skills_id3= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("skills_id3"));
			vo.atk_id= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("atk_id"));
			vo.back_atk_id= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("back_atk_id"));
			vo.skills_desc= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("skills_desc"));
			vo.related= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("related"));
			vo.str_id= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("str_id"));
			vo.skin_probability= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("skin_probability"));
			vo.all_skin_id= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("all_skin_id"));
			vo.story= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("story"));
			vo.item= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("item"));
			vo.upgrade= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("upgrade"));
			vo.group= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("group"));
			vo.visualize= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("visualize"));		
            // Add throws ArgumentException if two elements share an id, so ids must be unique in
            // the file.
            dict.Add(vo.id, vo);
        }
    }
}
