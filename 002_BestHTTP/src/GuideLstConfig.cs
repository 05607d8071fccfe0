/*
 * Loads GuideLstConfig.xml once into a static dictionary of guidelst rows keyed by id. ReadXml
 * fills it the first time FindguidelstById or GetDict runs.
 */
using UnityEngine;
using System.Collections.Generic;
public class GuideLstConfig
{
    public class guidelst
    {
	
				public int id { get; set; }
				
				public string remark { get; set; }
				
				/// <summary>
				/// Apart from remark and NeedOpenUI, which stay strings, every column is converted
				/// to an int. Nothing here checks the values against other tables.
				/// </summary>
				public int guide_type { get; set; }
				
				public int LevelId { get; set; }
				
				public int NeedPassLevel { get; set; }
				
				public string NeedOpenUI { get; set; }
				
				public int NeedSystemUnLock { get; set; }
				
				public int save_time { get; set; }
				
				public int need_close_second_panel { get; set; }
	}
	
	
	
    static Dictionary<int, GuideLstConfig.guidelst> dict = null;
    /// <summary>
    /// Returns the row for id. On a miss it returns null, unless invailNull asks for the first
    /// enumerated row, which an empty table cannot supply.
    /// </summary>
    public static GuideLstConfig.guidelst FindguidelstById(int id, bool invailNull = false)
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
                foreach (KeyValuePair<int, GuideLstConfig.guidelst> pair in dict)
                {
                    return pair.Value;
                }
            }
        }
        return null;
    }

	/// <summary>
	/// Gives callers the cache itself, so their changes affect later lookups.
	/// </summary>
	public static Dictionary<int, GuideLstConfig.guidelst> GetDict()
    {
        if (dict == null)
            ReadXml();
        return dict;
    }

    static void ReadXml()
    {
        // Set before the loop, so an exception mid-read leaves a partial cache that is kept.
        dict = new Dictionary<int, GuideLstConfig.guidelst>();
        System.Xml.XmlNodeList nodel = Singleton<GameDataManager>.Instance.ReadXmlOld("GuideLstConfig.xml");
        foreach (System.Xml.XmlElement N in nodel)
        {
            GuideLstConfig.guidelst T = new GuideLstConfig.guidelst();
			T.id = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("id"));
			T.remark = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("remark"));
			T.guide_type = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("guide_type"));
			T.LevelId = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("LevelId"));
			T.NeedPassLevel = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("NeedPassLevel"));
			T.NeedOpenUI = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("NeedOpenUI"));
			T.NeedSystemUnLock = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("NeedSystemUnLock"));
			T.save_time = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("save_time"));
			T.need_close_second_panel = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("need_close_second_panel"));

            // A second row with the same id makes Add throw ArgumentException.
            dict.Add(T.id, T);
        }
    }
}
