/*
 * Loads ExpeditionConfig.xml into a static dictionary of expedition rows keyed by id the first
 * time FindexpeditionById or GetDict is called, and answers every later call from that cache.
 * ReadXml does the load through the GameDataManager singleton, which both supplies the row
 * elements and converts each attribute string.
 */
using UnityEngine;
using System.Collections.Generic;
public class ExpeditionConfig
{
    public class expedition
    {
	
				public int id { get; set; }
				
				/// <summary>
				/// power_level1 to power_level10 are ten separate int columns, each read on its own
				/// line. Nothing here orders them or checks them against each other.
				/// </summary>
				public int power_level1 { get; set; }
				
				public int power_level2 { get; set; }
				
				public int power_level3 { get; set; }
				
				public int power_level4 { get; set; }
				
				public int power_level5 { get; set; }
				
				public int power_level6 { get; set; }
				
				public int power_level7 { get; set; }
				
				public int power_level8 { get; set; }
				
				public int power_level9 { get; set; }
				
				public int power_level10 { get; set; }
				
				public int level_change { get; set; }
				
				/// <summary>
				/// The award columns and rand_scene stay as raw strings, and nothing in this file
				/// splits their contents.
				/// </summary>
				public string award_money { get; set; }
				
				public string award_item { get; set; }
				
				public string award_color1 { get; set; }
				
				public string award_color2 { get; set; }
				
				public string award_color3 { get; set; }
				
				public string award_color4 { get; set; }
				
				public string award_color5 { get; set; }
				
				public string rand_scene { get; set; }
	}
	
	
	
    /// <summary>
    /// Null until the first lookup loads it; after that it is only read, never reset.
    /// </summary>
    static Dictionary<int, ExpeditionConfig.expedition> dict = null;
    /// <summary>
    /// A found id returns its row. A missed id returns null unless invailNull is set, in which case
    /// the first entry the dictionary enumerates is returned instead, or null if the table has no
    /// rows.
    /// </summary>
    public static ExpeditionConfig.expedition FindexpeditionById(int id, bool invailNull = false)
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
                foreach (KeyValuePair<int, ExpeditionConfig.expedition> pair in dict)
                {
                    return pair.Value;
                }
            }
        }
        return null;
    }

	/// <summary>
	/// Hands out the cached dictionary itself, so changes made through it alter what
	/// FindexpeditionById sees.
	/// </summary>
	public static Dictionary<int, ExpeditionConfig.expedition> GetDict()
    {
        if (dict == null)
            ReadXml();
        return dict;
    }

    static void ReadXml()
    {
        // The empty dictionary is assigned first, so a throw while reading leaves a partly filled
        // cache that is never loaded again.
        dict = new Dictionary<int, ExpeditionConfig.expedition>();
        System.Xml.XmlNodeList nodel = Singleton<GameDataManager>.Instance.ReadXmlOld("ExpeditionConfig.xml");
        // Each node is cast to XmlElement by the foreach, so a non-element node in the list throws
        // InvalidCastException.
        foreach (System.Xml.XmlElement N in nodel)
        {
            ExpeditionConfig.expedition T = new ExpeditionConfig.expedition();
			T.id = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("id"));
			T.power_level1 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("power_level1"));
			T.power_level2 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("power_level2"));
			T.power_level3 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("power_level3"));
			T.power_level4 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("power_level4"));
			T.power_level5 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("power_level5"));
			T.power_level6 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("power_level6"));
			T.power_level7 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("power_level7"));
			T.power_level8 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("power_level8"));
			T.power_level9 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("power_level9"));
			T.power_level10 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("power_level10"));
			T.level_change = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("level_change"));
			T.award_money = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("award_money"));
			T.award_item = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("award_item"));
			T.award_color1 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("award_color1"));
			T.award_color2 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("award_color2"));
			T.award_color3 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("award_color3"));
			T.award_color4 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("award_color4"));
			T.award_color5 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("award_color5"));
			T.rand_scene = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("rand_scene"));

            // A repeated id makes Add throw ArgumentException and ends the load there.
            dict.Add(T.id, T);
        }
    }
}
