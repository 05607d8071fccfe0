/*
 * Loads TrialConfig.xml into a static dictionary keyed by id, with one trial record per XML
 * element, and serves lookups from it. The first call to FindtrialById or GetDict triggers
 * ReadXml, and later calls reuse the same dictionary. GetDict returns that shared instance itself,
 * so any change a caller makes to it or to its records is seen by every other caller.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class TrialConfig
{
    /// <summary>
    /// Stays null until the first lookup. ReadXml assigns a new dictionary before filling it.
    /// </summary>
    private static Dictionary<int, trial> dict = null;

    /// <summary>
    /// One table row: stage and boss fields plus four numbered groups of award_need, award_item and
    /// progress values.
    /// </summary>
    public class trial
    {
        public int id { get; set; }
        public string Remark { get; set; }
        public string week { get; set; }
        public int stage_id { get; set; }
        public int boss_type { get; set; }
        public int award_need_1 { get; set; }
        public string award_item_1 { get; set; }
        public float progress1 { get; set; }
        public int award_need_2 { get; set; }
        public string award_item_2 { get; set; }
        public float progress2 { get; set; }
        public int award_need_3 { get; set; }
        public string award_item_3 { get; set; }
        public float progress3 { get; set; }
        public int award_need_4 { get; set; }
        public string award_item_4 { get; set; }
        public float progress4 { get; set; }
        public int boss_pic { get; set; }
        public string boss_model { get; set; }
    }
    
    /// <summary>
    /// When invailNull is true, an unknown id returns whichever entry the dictionary enumerates
    /// first instead of null; an empty table still gives null. For example, with ids 1 and 2
    /// loaded, FindtrialById(5, true) returns one of those two entries, while FindtrialById(5)
    /// returns null.
    /// </summary>
    public static trial FindtrialById(int id, bool invailNull = false)
    {
        if (dict == null)
        {
            ReadXml();
        }

        if (dict.ContainsKey(id))
        {
            return dict[id];
        }

        if (invailNull)
        {
            foreach (var item in dict)
            {
                return item.Value;
            }
        }

        return null;
    }

    public static Dictionary<int, trial> GetDict()
    {
        if (dict == null)
        {
            ReadXml();
        }
        return dict;
    }

    private static void ReadXml()
    {
        // The field is set before parsing starts. If parsing throws partway, later calls see a
        // partly filled dictionary and do not reload it.
        dict = new Dictionary<int, trial>();
        var root = Singleton<GameDataManager>.Instance.ReadXmlOld("TrialConfig.xml");
        // Reads each child of the root by attribute name. Values are converted through
        // GameDataManager's GetInt, GetString and GetFloat helpers.
        foreach (XmlElement bt in root)
        {
            var t = new trial();
            t.id = Singleton<GameDataManager>.Instance.GetInt(bt.GetAttribute("id"));
            t.Remark = (Singleton<GameDataManager>.Instance.GetString(bt.GetAttribute("Remark")));
            t.week = Singleton<GameDataManager>.Instance.GetString(bt.GetAttribute("week"));
            t.stage_id = Singleton<GameDataManager>.Instance.GetInt(bt.GetAttribute("stage_id"));
            t.boss_type = Singleton<GameDataManager>.Instance.GetInt(bt.GetAttribute("boss_type"));
            t.award_need_1 = Singleton<GameDataManager>.Instance.GetInt(bt.GetAttribute("award_need_1"));
            t.award_item_1 = Singleton<GameDataManager>.Instance.GetString(bt.GetAttribute("award_item_1"));
            t.progress1 = Singleton<GameDataManager>.Instance.GetFloat(bt.GetAttribute("progress1"));
            t.award_need_2 = Singleton<GameDataManager>.Instance.GetInt(bt.GetAttribute("award_need_2"));
            t.award_item_2 = Singleton<GameDataManager>.Instance.GetString(bt.GetAttribute("award_item_2"));
            t.progress2 = Singleton<GameDataManager>.Instance.GetFloat(bt.GetAttribute("progress2"));
            t.award_need_3 = Singleton<GameDataManager>.Instance.GetInt(bt.GetAttribute("award_need_3"));
            t.award_item_3 = Singleton<GameDataManager>.Instance.GetString(bt.GetAttribute("award_item_3"));
            t.progress3 = Singleton<GameDataManager>.Instance.GetFloat(bt.GetAttribute("progress3"));
            t.award_need_4 = Singleton<GameDataManager>.Instance.GetInt(bt.GetAttribute("award_need_4"));
            t.award_item_4 = Singleton<GameDataManager>.Instance.GetString(bt.GetAttribute("award_item_4"));
            t.progress4 = Singleton<GameDataManager>.Instance.GetFloat(bt.GetAttribute("progress4"));
            t.boss_pic = Singleton<GameDataManager>.Instance.GetInt(bt.GetAttribute("boss_pic"));
            t.boss_model = Singleton<GameDataManager>.Instance.GetString(bt.GetAttribute("boss_model"));

            // Dictionary.Add throws on a duplicate key, so each id may appear only once in the
            // file.
            dict.Add(t.id, t);
        }
    }
}
