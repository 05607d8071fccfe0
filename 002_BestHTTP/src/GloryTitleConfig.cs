/*
 * Caches the rows of GloryTitleConfig.xml in a static dictionary keyed by id. ReadXml builds it on
 * the first call to FindglorytitleById or GetDict, and later calls reuse it.
 */
using UnityEngine;
using System.Collections.Generic;
public class GloryTitleConfig
{
    public class glorytitle
    {
	
				public int id { get; set; }
				
				/// <summary>
				/// lower_limit and upper_limit are read as independent ints. Nothing here checks
				/// that lower is at most upper, or that the ranges of different rows do not
				/// overlap.
				/// </summary>
				public int lower_limit { get; set; }
				
				public int upper_limit { get; set; }
				
				public string name_1 { get; set; }
				
				public string name_2 { get; set; }
				
				public string name_3 { get; set; }
				
				public string name_4 { get; set; }
				
				public string name_5 { get; set; }
				
				public string name_6 { get; set; }
	}
	
	
	
    static Dictionary<int, GloryTitleConfig.glorytitle> dict = null;
    /// <summary>
    /// Returns the matching row, or else null. With invailNull true, a miss returns the first
    /// enumerated row when the table has one.
    /// </summary>
    public static GloryTitleConfig.glorytitle FindglorytitleById(int id, bool invailNull = false)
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
                foreach (KeyValuePair<int, GloryTitleConfig.glorytitle> pair in dict)
                {
                    return pair.Value;
                }
            }
        }
        return null;
    }

	public static Dictionary<int, GloryTitleConfig.glorytitle> GetDict()
    {
        if (dict == null)
            ReadXml();
        return dict;
    }

    static void ReadXml()
    {
        // Created before the loop, so a failure while reading leaves a non-null, partial cache
        // that later calls keep using.
        dict = new Dictionary<int, GloryTitleConfig.glorytitle>();
        System.Xml.XmlNodeList nodel = Singleton<GameDataManager>.Instance.ReadXmlOld("GloryTitleConfig.xml");
        foreach (System.Xml.XmlElement N in nodel)
        {
            GloryTitleConfig.glorytitle T = new GloryTitleConfig.glorytitle();
			T.id = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("id"));
			T.lower_limit = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("lower_limit"));
			T.upper_limit = Singleton<GameDataManager>.Instance.GetInt(N.GetAttribute("upper_limit"));
			T.name_1 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("name_1"));
			T.name_2 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("name_2"));
			T.name_3 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("name_3"));
			T.name_4 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("name_4"));
			T.name_5 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("name_5"));
			T.name_6 = Singleton<GameDataManager>.Instance.GetString(N.GetAttribute("name_6"));

            // Duplicate ids make Add throw ArgumentException.
            dict.Add(T.id, T);
        }
    }
}
