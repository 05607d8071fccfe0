/*
 * Reads EffectDisplayConfig.xml once, turns each row element into an effectdisplay object and
 * keeps them in a static dictionary keyed by the row's id. The dictionary stays null until the
 * first call to FindeffectdisplayById or GetDict. Either call runs ReadXml, and every later call
 * reuses the same cache without reading the file again. The GameDataManager singleton fetches the
 * rows and converts each attribute string, so it must be usable before the first lookup. Nothing
 * here clears or reloads the cache.
 */
using UnityEngine;
using System.Collections.Generic;
public class EffectDisplayConfig
{
    /// <summary>
    /// One row of the table, with one property per XML attribute of the same name. ReadXml fills
    /// every one of them, and nothing here validates them or links them to each other.
    /// </summary>
    public class effectdisplay
    {
	
				public int id { get; set; }
				
				public string remark { get; set; }
				
				public string remark_2 { get; set; }
				
				public string animation_name { get; set; }
				
				public int Summoner_CastID { get; set; }
				
				/// <summary>
				/// The fx1 to fx4 groups each hold a name, an int target type, an offset kept as
				/// the raw string from the row, and a float delay. Nothing in this file parses the
				/// offset.
				/// </summary>
				public string fx1_name { get; set; }
				
				public int fx1_target_type { get; set; }
				
				public string fx1_offset { get; set; }
				
				public float fx1_delay { get; set; }
				
				public string fx2_name { get; set; }
				
				public int fx2_target_type { get; set; }
				
				public string fx2_offset { get; set; }
				
				public float fx2_delay { get; set; }
				
				public string bullet_fx_name { get; set; }
				
				public int bullet_target_type { get; set; }
				
				public float bullet_delay { get; set; }
				
				public float bullet_duration { get; set; }
				
				public int bullet_type { get; set; }
				
				public float bullet_speed { get; set; }
				
				public int play_hit_anim { get; set; }
				
				public string hit_fx_name { get; set; }
				
				public float hit_fx_delay { get; set; }
				
				public int hit_target_type { get; set; }
				
				public string hit_fx_offset { get; set; }
				
				public string buff_extern_fx { get; set; }
				
				public float buff_extern_fx_delay { get; set; }
				
				public int buff_extern_target_type { get; set; }
				
				public string buff_extern_fx_offset { get; set; }
				
				public string fx3_name { get; set; }
				
				public int fx3_target_type { get; set; }
				
				public string fx3_offset { get; set; }
				
				public float fx3_delay { get; set; }
				
				public string fx4_name { get; set; }
				
				public int fx4_target_type { get; set; }
				
				public string fx4_offset { get; set; }
				
				public float fx4_delay { get; set; }
	}
	
	
	
    /// <summary>
    /// Shared cache for every lookup, where null means not yet loaded. Once ReadXml has assigned
    /// it, it is never set back to null.
    /// </summary>
    static Dictionary<int, EffectDisplayConfig.effectdisplay> dict = null;
    /// <summary>
    /// Returns the row with this id, or null when the id is absent and invailNull is false. With
    /// ids 3 and 7 loaded, id 5 gives null by default, but with invailNull it gives whichever of
    /// rows 3 and 7 the dictionary enumerates first. An empty table gives null either way.
    /// </summary>
    public static EffectDisplayConfig.effectdisplay FindeffectdisplayById(int id, bool invailNull = false)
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
                // The loop returns on its first pass, so it yields only the first enumerated
                // entry, and it never runs when the table is empty.
                foreach (KeyValuePair<int, EffectDisplayConfig.effectdisplay> pair in dict)
                {
                    return pair.Value;
                }
            }
        }
        return null;
    }

	/// <summary>
	/// Returns the cache itself, not a copy, so entries a caller adds or removes are seen by later
	/// FindeffectdisplayById calls.
	/// </summary>
	public static Dictionary<int, EffectDisplayConfig.effectdisplay> GetDict()
    {
        if (dict == null)
            ReadXml();
        return dict;
    }

    static void ReadXml()
    {
        // The field is assigned before any row is read. If reading or conversion throws partway,
        // the cache stays non-null with only the earlier rows, and later calls do not retry the
        // load.
        dict = new Dictionary<int, EffectDisplayConfig.effectdisplay>();
        System.Xml.XmlNodeList nodel = Singleton<GameDataManager>.Instance.ReadXmlOld("EffectDisplayConfig.xml");
        // The foreach casts each node to XmlElement, so the list must hold only elements; a node
        // of any other kind throws InvalidCastException.
        foreach (System.Xml.XmlElement N in nodel)
        {
            EffectDisplayConfig.effectdisplay T = new EffectDisplayConfig.effectdisplay();
			// XmlElement.GetAttribute returns an empty string for a missing attribute, so an
			// absent column reaches the GameDataManager converters as empty text rather than null.
			T.id = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("id"));
			T.remark = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("remark"));
			T.remark_2 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("remark_2"));
			T.animation_name = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("animation_name"));
			T.Summoner_CastID = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("Summoner_CastID"));
			T.fx1_name = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("fx1_name"));
			T.fx1_target_type = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("fx1_target_type"));
			T.fx1_offset = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("fx1_offset"));
			T.fx1_delay = Singleton<GameDataManager>.Instance.GetFloat(N.GetAttribute("fx1_delay"));
			T.fx2_name = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("fx2_name"));
			T.fx2_target_type = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("fx2_target_type"));
			T.fx2_offset = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("fx2_offset"));
			T.fx2_delay = Singleton<GameDataManager>.Instance.GetFloat(N.GetAttribute("fx2_delay"));
			T.bullet_fx_name = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("bullet_fx_name"));
			T.bullet_target_type = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("bullet_target_type"));
			T.bullet_delay = Singleton<GameDataManager>.Instance.GetFloat(N.GetAttribute("bullet_delay"));
			T.bullet_duration = Singleton<GameDataManager>.Instance.GetFloat(N.GetAttribute("bullet_duration"));
			T.bullet_type = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("bullet_type"));
			T.bullet_speed = Singleton<GameDataManager>.Instance.GetFloat(N.GetAttribute("bullet_speed"));
			T.play_hit_anim = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("play_hit_anim"));
			T.hit_fx_name = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("hit_fx_name"));
			T.hit_fx_delay = Singleton<GameDataManager>.Instance.GetFloat(N.GetAttribute("hit_fx_delay"));
			T.hit_target_type = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("hit_target_type"));
			T.hit_fx_offset = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("hit_fx_offset"));
			T.buff_extern_fx = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("buff_extern_fx"));
			T.buff_extern_fx_delay = Singleton<GameDataManager>.Instance.GetFloat(N.GetAttribute("buff_extern_fx_delay"));
			T.buff_extern_target_type = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("buff_extern_target_type"));
			T.buff_extern_fx_offset = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("buff_extern_fx_offset"));
			T.fx3_name = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("fx3_name"));
			T.fx3_target_type = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("fx3_target_type"));
			T.fx3_offset = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("fx3_offset"));
			T.fx3_delay = Singleton<GameDataManager>.Instance.GetFloat(N.GetAttribute("fx3_delay"));
			T.fx4_name = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("fx4_name"));
			T.fx4_target_type = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("fx4_target_type"));
			T.fx4_offset = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("fx4_offset"));
			T.fx4_delay = Singleton<GameDataManager>.Instance.GetFloat(N.GetAttribute("fx4_delay"));

            // Add throws ArgumentException when two rows share an id, which stops the load at the
            // second of them.
            dict.Add(T.id, T);
        }
    }
}
