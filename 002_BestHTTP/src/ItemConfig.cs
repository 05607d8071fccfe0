/*
 * Caches the rows of ItemConfig.xml as item objects in a static dictionary keyed by id. ReadXml
 * loads it on the first FinditemById or GetDict call, and later calls reuse it.
 */
using UnityEngine;
using System.Collections.Generic;
public class ItemConfig
{
    public class item
    {
	
				public int id { get; set; }
				
				public string remark { get; set; }
				
				public string name { get; set; }
				
				public string desc { get; set; }
				
				public string ico { get; set; }
				
				public int type { get; set; }
				
				public int use { get; set; }
				
				public int grade { get; set; }
				
				public int sell_price { get; set; }
				
				/// <summary>
				/// parameter, item_come1, item_come2 and show_item stay as the raw attribute
				/// strings, and nothing in this file parses them.
				/// </summary>
				public string parameter { get; set; }
				
				public int daily_limit { get; set; }
				
				public string item_come1 { get; set; }
				
				public string item_come2 { get; set; }
				
				public string show_item { get; set; }
	}
	
	
	
    static Dictionary<int, ItemConfig.item> dict = null;
    /// <summary>
    /// Looks up id in the cache. A miss gives null, or with invailNull true the first row in
    /// enumeration order, which is still null when the table is empty. With rows 10 and 20 loaded,
    /// id 15 gives null by default and row 10 or 20 with the flag.
    /// </summary>
    public static ItemConfig.item FinditemById(int id, bool invailNull = false)
    {
        if (dict == null) ReadXml();

        if (dict.ContainsKey(id))
        {
            return dict[id];
        }
        else
        {
            if (invailNull)
            {
                foreach (KeyValuePair<int, ItemConfig.item> pair in dict)
                {
                    return pair.Value;
                }
            }
        }
        return null;
    }

	/// <summary>
	/// Returns the cache itself rather than a copy.
	/// </summary>
	public static Dictionary<int, ItemConfig.item> GetDict()
    {
        if (dict == null)
            ReadXml();
        return dict;
    }

    static void ReadXml()
    {
        // Created before reading, so a failure partway leaves the rows read so far in place, and
        // no reload happens.
        dict = new Dictionary<int, ItemConfig.item>();
        System.Xml.XmlNodeList nodel = Singleton<GameDataManager>.Instance.ReadXmlOld("ItemConfig.xml");
        foreach (System.Xml.XmlElement N in nodel)
        {
            ItemConfig.item T = new ItemConfig.item();
			T.id = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("id"));
			T.remark = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("remark"));
			T.name = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("name"));
			T.desc = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("desc"));
			T.ico = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("ico"));
			T.type = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("type"));
			T.use = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("use"));
			T.grade = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("grade"));
			T.sell_price = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("sell_price"));
			T.parameter = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("parameter"));
			T.daily_limit = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("daily_limit"));
			T.item_come1 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("item_come1"));
			T.item_come2 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("item_come2"));
			T.show_item = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("show_item"));

            // Two rows sharing an id make Add throw ArgumentException.
            dict.Add(T.id, T);
        }
    }
}
