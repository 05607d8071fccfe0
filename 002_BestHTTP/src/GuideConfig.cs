/*
 * Builds, on first use, a static id-keyed dictionary of guide rows read from GuideConfig.xml
 * through the GameDataManager singleton, and serves FindguideById and GetDict from it. ReadXml
 * fills the cache once and nothing clears it, so edits to the XML after the first lookup are not
 * picked up.
 */
using UnityEngine;
using System.Collections.Generic;
public class GuideConfig
{
    public class guide
    {
	
				public int id { get; set; }
				
				public string remark { get; set; }
				
				public string remark2 { get; set; }
				
				/// <summary>
				/// BigId and the Trigger columns are plain values copied from the row. Nothing here
				/// groups rows by BigId or evaluates the triggers.
				/// </summary>
				public int BigId { get; set; }
				
				public int TriggerByGuideIdFinish { get; set; }
				
				public string TriggerByUIOpen { get; set; }
				
				public int TriggerByObjFlag { get; set; }
				
				public float TriggerDelayTime { get; set; }
				
				public int GuidBehaviourType { get; set; }
				
				/// <summary>
				/// The GuideParam columns do not share one type. Params 1 to 4, 6 and 7 are floats;
				/// 5, 8, 11 and 12 are strings; 9 and 10 are ints. Changing a column's type means
				/// changing both the property and its converter call in ReadXml.
				/// </summary>
				public float GuideParam1 { get; set; }
				
				public float GuideParam2 { get; set; }
				
				public float GuideParam3 { get; set; }
				
				public float GuideParam4 { get; set; }
				
				public string GuideParam5 { get; set; }
				
				public float GuideParam6 { get; set; }
				
				public float GuideParam7 { get; set; }
				
				public string GuideParam8 { get; set; }
				
				public int GuideParam9 { get; set; }
				
				public int GuideParam10 { get; set; }
				
				public string GuideParam11 { get; set; }
				
				public string GuideParam12 { get; set; }
	}
	
	
	
    /// <summary>
    /// Stays null until a lookup or GetDict triggers ReadXml.
    /// </summary>
    static Dictionary<int, GuideConfig.guide> dict = null;
    /// <summary>
    /// Found ids return their row. For a missing id, invailNull false gives null and true gives the
    /// first enumerated row, which is still null when the table is empty.
    /// </summary>
    public static GuideConfig.guide FindguideById(int id, bool invailNull = false)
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
                foreach (KeyValuePair<int, GuideConfig.guide> pair in dict)
                {
                    return pair.Value;
                }
            }
        }
        return null;
    }

	/// <summary>
	/// Returns the live cache, not a copy, so a caller's changes show up in later lookups.
	/// </summary>
	public static Dictionary<int, GuideConfig.guide> GetDict()
    {
        if (dict == null)
            ReadXml();
        return dict;
    }

    static void ReadXml()
    {
        // Assigned before reading, so an exception mid-load leaves a partial cache that is not
        // reloaded.
        dict = new Dictionary<int, GuideConfig.guide>();
        System.Xml.XmlNodeList nodel = Singleton<GameDataManager>.Instance.ReadXmlOld("GuideConfig.xml");
        // The foreach casts every node to XmlElement, so the list must hold only elements.
        foreach (System.Xml.XmlElement N in nodel)
        {
            GuideConfig.guide T = new GuideConfig.guide();
			T.id = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("id"));
			T.remark = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("remark"));
			T.remark2 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("remark2"));
			T.BigId = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("BigId"));
			T.TriggerByGuideIdFinish = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("TriggerByGuideIdFinish"));
			T.TriggerByUIOpen = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("TriggerByUIOpen"));
			T.TriggerByObjFlag = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("TriggerByObjFlag"));
			T.TriggerDelayTime = Singleton<GameDataManager>.Instance.GetFloat(N.GetAttribute("TriggerDelayTime"));
			T.GuidBehaviourType = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("GuidBehaviourType"));
			T.GuideParam1 = Singleton<GameDataManager>.Instance.GetFloat(N.GetAttribute("GuideParam1"));
			T.GuideParam2 = Singleton<GameDataManager>.Instance.GetFloat(N.GetAttribute("GuideParam2"));
			T.GuideParam3 = Singleton<GameDataManager>.Instance.GetFloat(N.GetAttribute("GuideParam3"));
			T.GuideParam4 = Singleton<GameDataManager>.Instance.GetFloat(N.GetAttribute("GuideParam4"));
			T.GuideParam5 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("GuideParam5"));
			T.GuideParam6 = Singleton<GameDataManager>.Instance.GetFloat(N.GetAttribute("GuideParam6"));
			T.GuideParam7 = Singleton<GameDataManager>.Instance.GetFloat(N.GetAttribute("GuideParam7"));
			T.GuideParam8 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("GuideParam8"));
			T.GuideParam9 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("GuideParam9"));
			T.GuideParam10 = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("GuideParam10"));
			T.GuideParam11 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("GuideParam11"));
			T.GuideParam12 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("GuideParam12"));

            // Add throws ArgumentException on a repeated id.
            dict.Add(T.id, T);
        }
    }
}
