/*
 * Holds the skill table from SkillConfig.xml in a static dictionary keyed by id, filled the first
 * time FindskillById or GetDict runs. ReadXml creates one skill per XML element and fills all of
 * its columns. Integer columns are converted with GetInt, and the rest, such as use_cost,
 * screen_choose, need_buff and lua, are kept as strings. The cache is never cleared, so every
 * later call sees the same skill objects.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using Random = UnityEngine.Random;

public class SkillConfig
{
   /// <summary>
   /// Null means not yet loaded. ReadXml assigns it before reading, so a load that throws is not
   /// retried.
   /// </summary>
   private static Dictionary<int, skill> dict = null;

	/// <summary>
	/// Property names match the XML attribute names read in ReadXml one for one, so a rename must
	/// keep the attribute string unchanged.
	/// </summary>
	public class skill
	{
		public int id {get;set;}
		public string remark {get;set;}
		public string name {get;set;}
		public string desc {get;set;}
		public int trigger {get;set;}
		public int show_skill_1 {get;set;}
		public int show_skill_2 {get;set;}
		public int use_cd {get;set;}
		public string use_cost {get;set;}
		public int choose {get;set;}
		public string screen_choose {get;set;}
		public string lua {get;set;}
		public int skill_effect_display_id {get;set;}
		public string need_buff {get;set;}
		public int special_trigger_sign {get;set;}
		public int special_trigger_value {get;set;}
		public int ai_menace_vlue {get;set;}
		public int ai_hold_value {get;set;}
		public int ai_dead_value {get;set;}
		public string ai_target_limit {get;set;}
		public int ui_symbol {get;set;}
		public string icon {get;set;}
		public int show_buff_fx {get;set;}
		public string relevance_value {get;set;}
		public int show_desc {get;set;}
		public string icon_in_card {get;set;}
		public int show_skill_relevance {get;set;}
	}

    /// <summary>
    /// Returns the row for id. On a miss it returns null, or with invailNull true the first row the
    /// dictionary enumerates, which is unrelated to the requested id. An empty table gives null in
    /// both cases.
    /// </summary>
    public static skill FindskillById(int id,bool invailNull = false)
    {
        
		if(dict == null){
			ReadXml();
		}
		if(dict.ContainsKey(id))
		{
			return dict[id];
		}else{
			//如果没有找到 直接给他返回第一条数据
			if(invailNull){
				foreach(var item in dict)
				{
					return item.Value;
				}
			}
		}
		return null;
    }

	/// <summary>
	/// The returned dictionary is the cache itself, so changing it changes what FindskillById
	/// returns.
	/// </summary>
	public static Dictionary<int, skill> GetDict(){
		if(dict == null){
			ReadXml();
		}
		return dict;
	}
    static void ReadXml()
    {
		dict = new Dictionary<int, skill> ();
		XmlNodeList nodeList = GameDataManager.Instance.ReadXmlOld("SkillConfig.xml");
		// The foreach casts each node to XmlElement, so a non-element node throws.
		foreach(XmlElement xl1 in nodeList){
			skill info = new skill ();
			info.id = GameDataManager.Instance.GetInt(xl1.GetAttribute("id"));
            info.remark = GameDataManager.Instance.GetString(xl1.GetAttribute("remark"));
            info.name = GameDataManager.Instance.GetString(xl1.GetAttribute("name"));
            info.desc = GameDataManager.Instance.GetString(xl1.GetAttribute("desc"));
            info.trigger = GameDataManager.Instance.GetInt(xl1.GetAttribute("trigger"));
            info.show_skill_1 = GameDataManager.Instance.GetInt(xl1.GetAttribute("show_skill_1"));
            info.show_skill_2 = GameDataManager.Instance.GetInt(xl1.GetAttribute("show_skill_2"));
            info.use_cd = GameDataManager.Instance.GetInt(xl1.GetAttribute("use_cd"));
            info.use_cost = GameDataManager.Instance.GetString(xl1.GetAttribute("use_cost"));
            info.choose = GameDataManager.Instance.GetInt(xl1.GetAttribute("choose"));
            info.screen_choose = GameDataManager.Instance.GetString(xl1.GetAttribute("screen_choose"));
            // lua is kept as a plain string; nothing in this class runs or checks it.
            info.lua = GameDataManager.Instance.GetString(xl1.GetAttribute("lua"));
            info.skill_effect_display_id = GameDataManager.Instance.GetInt(xl1.GetAttribute("skill_effect_display_id"));
            info.need_buff = GameDataManager.Instance.GetString(xl1.GetAttribute("need_buff"));
            info.special_trigger_sign = GameDataManager.Instance.GetInt(xl1.GetAttribute("special_trigger_sign"));
            info.special_trigger_value = GameDataManager.Instance.GetInt(xl1.GetAttribute("special_trigger_value"));
            info.ai_menace_vlue = GameDataManager.Instance.GetInt(xl1.GetAttribute("ai_menace_vlue"));
            info.ai_hold_value = GameDataManager.Instance.GetInt(xl1.GetAttribute("ai_hold_value"));
            info.ai_dead_value = GameDataManager.Instance.GetInt(xl1.GetAttribute("ai_dead_value"));
            info.ai_target_limit = GameDataManager.Instance.GetString(xl1.GetAttribute("ai_target_limit"));
            info.ui_symbol = GameDataManager.Instance.GetInt(xl1.GetAttribute("ui_symbol"));
            info.icon = GameDataManager.Instance.GetString(xl1.GetAttribute("icon"));
            info.show_buff_fx = GameDataManager.Instance.GetInt(xl1.GetAttribute("show_buff_fx"));
            info.relevance_value = GameDataManager.Instance.GetString(xl1.GetAttribute("relevance_value"));
            info.show_desc = GameDataManager.Instance.GetInt(xl1.GetAttribute("show_desc"));
            info.icon_in_card = GameDataManager.Instance.GetString(xl1.GetAttribute("icon_in_card"));
            info.show_skill_relevance = GameDataManager.Instance.GetInt(xl1.GetAttribute("show_skill_relevance"));

			// A repeated id throws ArgumentException and leaves the rows already added in place.
			dict.Add(info.id,info);
		}
    }
}
