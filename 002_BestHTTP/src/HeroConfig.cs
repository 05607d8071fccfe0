/*
 * Reads HeroConfig.xml into a static dictionary of hero rows keyed by id on the first call to
 * FindheroById or GetDict, and answers all later calls from that cache. Each row carries a pair of
 * atk and hp ints for each of ten levels, alongside remark, model_id and two scope values. All
 * numbers are read by the GameDataManager singleton's GetInt. Nothing here picks a level's pair by
 * number; callers choose the property themselves.
 */
using UnityEngine;
using System.Collections.Generic;
public class HeroConfig
{
    public class hero
    {
	
				public int id { get; set; }
				
				public string remark { get; set; }
				
				public int model_id { get; set; }
				
				public int move_scope { get; set; }
				
				public int attack_scope { get; set; }
				
				/// <summary>
				/// Levels run from atk_lv1/hp_lv1 to atk_lv10/hp_lv10 as twenty separate
				/// properties. Adding an eleventh level therefore needs two new properties and two
				/// new lines in ReadXml.
				/// </summary>
				public int atk_lv1 { get; set; }
				
				public int hp_lv1 { get; set; }
				
				public int atk_lv2 { get; set; }
				
				public int hp_lv2 { get; set; }
				
				public int atk_lv3 { get; set; }
				
				public int hp_lv3 { get; set; }
				
				public int atk_lv4 { get; set; }
				
				public int hp_lv4 { get; set; }
				
				public int atk_lv5 { get; set; }
				
				public int hp_lv5 { get; set; }
				
				public int atk_lv6 { get; set; }
				
				public int hp_lv6 { get; set; }
				
				public int atk_lv7 { get; set; }
				
				public int hp_lv7 { get; set; }
				
				public int atk_lv8 { get; set; }
				
				public int hp_lv8 { get; set; }
				
				public int atk_lv9 { get; set; }
				
				public int hp_lv9 { get; set; }
				
				public int atk_lv10 { get; set; }
				
				public int hp_lv10 { get; set; }
	}
	
	
	
    /// <summary>
    /// Shared by all lookups, and null only before the first load.
    /// </summary>
    static Dictionary<int, HeroConfig.hero> dict = null;
    /// <summary>
    /// A known id returns its row. An unknown id returns null unless invailNull is true, in which
    /// case the row the dictionary enumerates first is returned, or null when no rows were loaded.
    /// </summary>
    public static HeroConfig.hero FindheroById(int id, bool invailNull = false)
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
                foreach (KeyValuePair<int, HeroConfig.hero> pair in dict)
                {
                    return pair.Value;
                }
            }
        }
        return null;
    }

	/// <summary>
	/// Returns the same dictionary instance the lookups use.
	/// </summary>
	public static Dictionary<int, HeroConfig.hero> GetDict()
    {
        if (dict == null)
            ReadXml();
        return dict;
    }

    static void ReadXml()
    {
        // Assigned before any row is read. If a row throws, the cache keeps the rows read so far
        // and ReadXml is not called again.
        dict = new Dictionary<int, HeroConfig.hero>();
        System.Xml.XmlNodeList nodel = Singleton<GameDataManager>.Instance.ReadXmlOld("HeroConfig.xml");
        // The foreach casts every node to XmlElement, so a non-element node throws
        // InvalidCastException.
        foreach (System.Xml.XmlElement N in nodel)
        {
            HeroConfig.hero T = new HeroConfig.hero();
			T.id = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("id"));
			T.remark = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("remark"));
			T.model_id = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("model_id"));
			T.move_scope = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("move_scope"));
			T.attack_scope = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("attack_scope"));
			T.atk_lv1 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("atk_lv1"));
			T.hp_lv1 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("hp_lv1"));
			T.atk_lv2 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("atk_lv2"));
			T.hp_lv2 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("hp_lv2"));
			T.atk_lv3 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("atk_lv3"));
			T.hp_lv3 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("hp_lv3"));
			T.atk_lv4 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("atk_lv4"));
			T.hp_lv4 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("hp_lv4"));
			T.atk_lv5 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("atk_lv5"));
			T.hp_lv5 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("hp_lv5"));
			T.atk_lv6 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("atk_lv6"));
			T.hp_lv6 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("hp_lv6"));
			T.atk_lv7 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("atk_lv7"));
			T.hp_lv7 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("hp_lv7"));
			T.atk_lv8 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("atk_lv8"));
			T.hp_lv8 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("hp_lv8"));
			T.atk_lv9 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("atk_lv9"));
			T.hp_lv9 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("hp_lv9"));
			T.atk_lv10 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("atk_lv10"));
			T.hp_lv10 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("hp_lv10"));

            // Add throws ArgumentException for a duplicate id.
            dict.Add(T.id, T);
        }
    }
}
