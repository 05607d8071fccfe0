/*
 * Loads SkillEffectConfig.xml on first use into a static dictionary of skilleffect rows keyed by
 * id. Besides remark and type, each row has ten integer columns, eff_lv1 to eff_lv10. They are
 * stored as ten separate properties rather than an array, so code that needs the Nth one must pick
 * the property by name.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using Random = UnityEngine.Random;

public class SkillEffectConfig
{
   private static Dictionary<int, skilleffect> dict = null;

	/// <summary>
	/// Adding an eleventh column means adding a new property here and a matching GetAttribute line
	/// in ReadXml.
	/// </summary>
	public class skilleffect
	{
		public int id {get;set;}
		public string remark {get;set;}
		public int type {get;set;}
		public int eff_lv1 {get;set;}
		public int eff_lv2 {get;set;}
		public int eff_lv3 {get;set;}
		public int eff_lv4 {get;set;}
		public int eff_lv5 {get;set;}
		public int eff_lv6 {get;set;}
		public int eff_lv7 {get;set;}
		public int eff_lv8 {get;set;}
		public int eff_lv9 {get;set;}
		public int eff_lv10 {get;set;}
	}

    /// <summary>
    /// Null on a miss unless invailNull is true; then the first enumerated row, or null if none
    /// were loaded.
    /// </summary>
    public static skilleffect FindskilleffectById(int id,bool invailNull = false)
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
	/// Returns the shared cache, not a copy.
	/// </summary>
	public static Dictionary<int, skilleffect> GetDict(){
		if(dict == null){
			ReadXml();
		}
		return dict;
	}
    static void ReadXml()
    {
		dict = new Dictionary<int, skilleffect> ();
		XmlNodeList nodeList = GameDataManager.Instance.ReadXmlOld("SkillEffectConfig.xml");
		foreach(XmlElement xl1 in nodeList){
			skilleffect info = new skilleffect ();
			info.id = GameDataManager.Instance.GetInt(xl1.GetAttribute("id"));
            info.remark = GameDataManager.Instance.GetString(xl1.GetAttribute("remark"));
            info.type = GameDataManager.Instance.GetInt(xl1.GetAttribute("type"));
            // The ten columns are read one by one, in order. Each is an independent int, and
            // nothing checks that they rise or relate to each other.
            info.eff_lv1 = GameDataManager.Instance.GetInt(xl1.GetAttribute("eff_lv1"));
            info.eff_lv2 = GameDataManager.Instance.GetInt(xl1.GetAttribute("eff_lv2"));
            info.eff_lv3 = GameDataManager.Instance.GetInt(xl1.GetAttribute("eff_lv3"));
            info.eff_lv4 = GameDataManager.Instance.GetInt(xl1.GetAttribute("eff_lv4"));
            info.eff_lv5 = GameDataManager.Instance.GetInt(xl1.GetAttribute("eff_lv5"));
            info.eff_lv6 = GameDataManager.Instance.GetInt(xl1.GetAttribute("eff_lv6"));
            info.eff_lv7 = GameDataManager.Instance.GetInt(xl1.GetAttribute("eff_lv7"));
            info.eff_lv8 = GameDataManager.Instance.GetInt(xl1.GetAttribute("eff_lv8"));
            info.eff_lv9 = GameDataManager.Instance.GetInt(xl1.GetAttribute("eff_lv9"));
            info.eff_lv10 = GameDataManager.Instance.GetInt(xl1.GetAttribute("eff_lv10"));

			// A duplicate id throws here, and the rows already added stay cached.
			dict.Add(info.id,info);
		}
    }
}
