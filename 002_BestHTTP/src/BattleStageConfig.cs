/*
 * Loads the stage rows in BattleStageConfig.xml into a static map keyed by id and serves every
 * later call from that same map. The load happens once, on the first call to either public method.
 * ReadXml turns each XML element's attributes into a battlestage object through the
 * GameDataManager singleton's typed converters. FindbattlestageById answers a single id and can
 * fall back to an arbitrary stored row. GetDict hands out the whole map. Nothing clears or reloads
 * the map, so it holds the file as it was read at first use.
 */
using System.Xml;
using System.Collections.Generic;
public class BattleStageConfig
{
    /// <summary>
    /// Stays null until the first lookup. The null checks in the two public methods are the only
    /// thing that triggers ReadXml, and ReadXml sets this field before it parses anything, so the
    /// file is read at most once.
    /// </summary>
    static Dictionary<int, battlestage> dict = null;
    /// <summary>
    /// One row of the stage table. Each property is filled from the XML attribute of the same name,
    /// as an int, string or float chosen in ReadXml. Callers get the stored instances by reference,
    /// so setting a property changes what later lookups return.
    /// </summary>
    public class battlestage
    {
        public int id { get; set; }
        public string remark { get; set; }
        public string name { get; set; }
        public string desc { get; set; }
        public int front { get; set; }
        public int unlock { get; set; }
        public int need_lv { get; set; }
        public int need_combat { get; set; }
        public string award_item { get; set; }
        public string award_money { get; set; }
        public int battle_id { get; set; }
        public int stage_idx { get; set; }
        public int uesr_deck { get; set; }
        public string robot_id { get; set; }
        public int scene_id { get; set; }
        public int boss_id { get; set; }
        public int summoner_model { get; set; }
        public string summoner_ico { get; set; }
        public string stage_init { get; set; }
        public int ai_id { get; set; }
        public int switch_hands { get; set; }
        public int player_first { get; set; }
        public int player_auto { get; set; }
        public string lua { get; set; }
        public string pve_pic_bg { get; set; }
        public int dialog_start { get; set; }
        public int dialog_summoner_enter { get; set; }
        public int dialog_summoner_vs { get; set; }
        public int dialog_win { get; set; }
        public int battle_enter { get; set; }
        public int stage_type { get; set; }
        public int start_round { get; set; }
        public int puzzle_turn { get; set; }
        public string star_conditions { get; set; }
        public int is_help { get; set; }
        public string help_desc { get; set; }
        public int win_conditions { get; set; }
        public string icons { get; set; }
        public int loading_id { get; set; }
        public int texie_open { get; set; }
        public int vs_open { get; set; }
        public string scene_texie_name { get; set; }
        /// <summary>
        /// The only float property in the row, read with GetFloat rather than GetInt.
        /// </summary>
        public float oppo_summoner_born_delay_time { get; set; }
        public int field_card_before_summon { get; set; }
        public int next_stage_icon { get; set; }
        public int recommend_operate { get; set; }
    }

    /// <summary>
    /// Returns the row with a matching id, or null when there is none. With invailNull true, a
    /// missing id returns the first entry the dictionary enumerates instead, and Dictionary does
    /// not promise that order. Example: with ids 1 and 2 loaded, FindbattlestageById(5) gives null,
    /// and FindbattlestageById(5, true) gives one of the two rows. If the map is empty, null comes
    /// back either way.
    /// </summary>
    public static battlestage FindbattlestageById(int id, bool invailNull=false)
    {
        // Runs the one-time load; after this, dict is never null.
        if (null == dict)
            ReadXml();
        // Checking ContainsKey first avoids the KeyNotFoundException that the indexer alone would
        // throw for an absent id.
        if (dict.ContainsKey(id))
            return dict[id];
        else if(invailNull){
			// The loop only fetches one element: it returns during its first pass. On an empty map
			// it never enters and control falls through to return null.
			foreach(var item in dict){
				return item.Value;
			}
		}

        return null;
    }

    /// <summary>
    /// Returns the live map, not a copy. Adding, removing or replacing entries through it changes
    /// what FindbattlestageById returns afterwards.
    /// </summary>
    public static Dictionary<int, battlestage> GetDict()
    {
        if (null == dict)
            ReadXml();
        return dict;
    }

    /// <summary>
    /// Builds the map from the file's elements in list order. It is reached only from the two
    /// public methods, and only while dict is null.
    /// </summary>
    static void ReadXml()
    {
        // Setting dict here, before any parsing, makes it non-null for every later call, so the
        // null checks never send control back into ReadXml. Rows are then added one at a time.
        dict = new Dictionary<int, battlestage>();
        // The element list comes from GameDataManager's ReadXmlOld for this file name; each
        // element in it becomes one row.
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("BattleStageConfig.xml");
        // foreach casts every node to XmlElement, so the list must contain only elements. Any
        // other node type throws InvalidCastException.
        foreach (XmlElement xe in nodeList)
        {
            battlestage vo = new battlestage();
			// GetAttribute returns an empty string, not null, for an attribute the element lacks,
			// so every converter below always receives a string.
			vo.id= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
			vo.remark= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
			vo.name= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("name"));
			vo.desc= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("desc"));
			vo.front= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("front"));
			vo.unlock= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("unlock"));
			vo.need_lv= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("need_lv"));
			vo.need_combat= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("need_combat"));
			vo.award_item= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item"));
			vo.award_money= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_money"));
			vo.battle_id= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("battle_id"));
			vo.stage_idx= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("stage_idx"));
			// The attribute name must match the XML exactly. If it is renamed on one side only,
			// GetAttribute finds nothing and the property gets whatever the converter makes of an
			// empty string.
			vo.uesr_deck= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("uesr_deck"));
			vo.robot_id= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("robot_id"));
			vo.scene_id= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("scene_id"));
			vo.boss_id= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("boss_id"));
			vo.summoner_model= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("summoner_model"));
			vo.summoner_ico= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("summoner_ico"));
			vo.stage_init= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("stage_init"));
			vo.ai_id= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("ai_id"));
			vo.switch_hands= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("switch_hands"));
			vo.player_first= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("player_first"));
			vo.player_auto= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("player_auto"));
			vo.lua= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("lua"));
			vo.pve_pic_bg= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("pve_pic_bg"));
			vo.dialog_start= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("dialog_start"));
			vo.dialog_summoner_enter= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("dialog_summoner_enter"));
			vo.dialog_summoner_vs= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("dialog_summoner_vs"));
			vo.dialog_win= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("dialog_win"));
			vo.battle_enter= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("battle_enter"));
			vo.stage_type= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("stage_type"));
			vo.start_round= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("start_round"));
			vo.puzzle_turn= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("puzzle_turn"));
			vo.star_conditions= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("star_conditions"));
			vo.is_help= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("is_help"));
			vo.help_desc= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("help_desc"));
			vo.win_conditions= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("win_conditions"));
			vo.icons= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("icons"));
			vo.loading_id= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("loading_id"));
			vo.texie_open= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("texie_open"));
			vo.vs_open= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("vs_open"));
			vo.scene_texie_name= Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("scene_texie_name"));
			// Read as a float, unlike the int and string attributes around it.
			vo.oppo_summoner_born_delay_time= Singleton<GameDataManager>.Instance.GetFloat(xe.GetAttribute("oppo_summoner_born_delay_time"));
			vo.field_card_before_summon= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("field_card_before_summon"));
			vo.next_stage_icon= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("next_stage_icon"));
			vo.recommend_operate= Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("recommend_operate"));		
            // Dictionary.Add throws ArgumentException when an id repeats, so the load stops at the
            // second element that shares an id. Ids must be unique in the file.
            dict.Add(vo.id, vo);
        }
    }
}
