/*
 * Lazily loads the rows of ResModelConfig.xml into a static dictionary keyed by each row's id and
 * answers lookups from it. The first call to FindresmodelById or GetDict runs ReadXml. ReadXml
 * builds one resmodel per XML element and converts every attribute with GameDataManager's GetInt,
 * GetFloat or GetString. After that the same dictionary is reused for the rest of the run, and
 * nothing reloads it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using Random = UnityEngine.Random;

public class ResModelConfig
{
   /// <summary>
   /// Null until the first lookup; the null check in both public methods is the only thing that
   /// starts loading.
   /// </summary>
   private static Dictionary<int, resmodel> dict = null;

	public class resmodel
	{
		public int id {get;set;}
		public string model_name {get;set;}
		public string remark {get;set;}
		public int attack_effect_display {get;set;}
		public float scale {get;set;}
		public int born_display_id {get;set;}
		public float born_display_delay {get;set;}
		public float born_delay {get;set;}
		public string sfx_walk {get;set;}
		public string born_sfx {get;set;}
		public string texie_born {get;set;}
		public string attack_texie {get;set;}
		public int complex_born_anim {get;set;}
		public float scale_summon {get;set;}
	}

    /// <summary>
    /// Ensures the table is loaded, then looks up id. With invailNull false a missing id yields
    /// null. With it true, the first entry the dictionary enumerates is returned instead, and an
    /// empty table still yields null. Example: with ids 3 and 7 loaded, a call with 5 and true
    /// returns whichever of those enumerates first.
    /// </summary>
    public static resmodel FindresmodelById(int id,bool invailNull = false)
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
	/// Returns the cached dictionary itself, not a copy, so any entry a caller adds or removes is
	/// seen by every later lookup.
	/// </summary>
	public static Dictionary<int, resmodel> GetDict(){
		if(dict == null){
			ReadXml();
		}
		return dict;
	}
    static void ReadXml()
    {
		// The field is assigned before any row is parsed. If a row throws, the partly filled table
		// stays, and later calls will not reread the file.
		dict = new Dictionary<int, resmodel> ();
		XmlNodeList nodeList = GameDataManager.Instance.ReadXmlOld("ResModelConfig.xml");
		// The foreach casts each node to XmlElement, so a non-element node in the list throws
		// InvalidCastException.
		foreach(XmlElement xl1 in nodeList){
			resmodel info = new resmodel ();
			info.id = GameDataManager.Instance.GetInt(xl1.GetAttribute("id"));
            info.model_name = GameDataManager.Instance.GetString(xl1.GetAttribute("model_name"));
            info.remark = GameDataManager.Instance.GetString(xl1.GetAttribute("remark"));
            info.attack_effect_display = GameDataManager.Instance.GetInt(xl1.GetAttribute("attack_effect_display"));
            info.scale = GameDataManager.Instance.GetFloat(xl1.GetAttribute("scale"));
            info.born_display_id = GameDataManager.Instance.GetInt(xl1.GetAttribute("born_display_id"));
            info.born_display_delay = GameDataManager.Instance.GetFloat(xl1.GetAttribute("born_display_delay"));
            info.born_delay = GameDataManager.Instance.GetFloat(xl1.GetAttribute("born_delay"));
            info.sfx_walk = GameDataManager.Instance.GetString(xl1.GetAttribute("sfx_walk"));
            info.born_sfx = GameDataManager.Instance.GetString(xl1.GetAttribute("born_sfx"));
            info.texie_born = GameDataManager.Instance.GetString(xl1.GetAttribute("texie_born"));
            info.attack_texie = GameDataManager.Instance.GetString(xl1.GetAttribute("attack_texie"));
            info.complex_born_anim = GameDataManager.Instance.GetInt(xl1.GetAttribute("complex_born_anim"));
            info.scale_summon = GameDataManager.Instance.GetFloat(xl1.GetAttribute("scale_summon"));

			// Dictionary.Add throws ArgumentException on a repeated id, so ids in the file must be
			// unique.
			dict.Add(info.id,info);
		}
    }
}
