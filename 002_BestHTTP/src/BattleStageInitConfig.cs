/*
 * Lazily loads BattleStageInitConfig.xml into a static map of battlestageinit rows keyed by id.
 * Each row is built from one element's attributes through GameDataManager converters, on the first
 * call to FindbattlestageinitById or GetDict. Both methods share that map, which is read once and
 * never reloaded. Looking up a missing id returns null unless invailNull asks for an arbitrary
 * first entry.
 */
using System.Xml;
using System.Collections.Generic;
public class BattleStageInitConfig
{
    static Dictionary<int, battlestageinit> dict = null;
    /// <summary>
    /// Row type. row and column are read as two separate ints, and buff_list is kept as one
    /// unparsed string.
    /// </summary>
    public class battlestageinit
    {
        public int id { get; set; }
        public string remark { get; set; }
        public int row { get; set; }
        public int column { get; set; }
        public int hero_id { get; set; }
        public int hero_lv { get; set; }
        public int hero_atk { get; set; }
        public int hero_hp { get; set; }
        public int camp { get; set; }
        public string buff_list { get; set; }
    }

    public static battlestageinit FindbattlestageinitById(int id, bool invailNull=false)
    {
        if (null == dict)
            ReadXml();
        // When the id is absent and invailNull is false, control skips to return null.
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
    /// Returns the shared map itself, so edits made through it affect later FindbattlestageinitById
    /// results.
    /// </summary>
    public static Dictionary<int, battlestageinit> GetDict()
    {
        if (null == dict)
            ReadXml();
        return dict;
    }

    static void ReadXml()
    {
        dict = new Dictionary<int, battlestageinit>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("BattleStageInitConfig.xml");
        foreach (XmlElement xe in nodeList)
        {
            battlestageinit vo = new battlestageinit();
			vo.id= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
			vo.remark= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
			vo.row= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("row"));
			vo.column= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("column"));
			vo.hero_id= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("hero_id"));
			vo.hero_lv= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("hero_lv"));
			vo.hero_atk= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("hero_atk"));
			vo.hero_hp= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("hero_hp"));
			vo.camp= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("camp"));
			vo.buff_list= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("buff_list"));		
            // Add throws ArgumentException on a repeated id, which ends the load at that element.
            dict.Add(vo.id, vo);
        }
    }
}
