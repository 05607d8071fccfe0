/*
 * Caches SummonerCastConfig.xml rows in a static dictionary keyed by id on first use. Each row
 * links a SummonerID and DisplayID to an animation name and an fxS group: a name, a target type
 * code, an offset kept as a raw string, and a float delay.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using Random = UnityEngine.Random;

public class SummonerCastConfig
{
   private static Dictionary<int, summonercast> dict = null;

	public class summonercast
	{
		public int id {get;set;}
		public string remark {get;set;}
		public int SummonerID {get;set;}
		public int DisplayID {get;set;}
		public string animation_name {get;set;}
		public string fxS_name {get;set;}
		public int fxS_target_type {get;set;}
		public string fxS_offset {get;set;}
		public float fxS_delay {get;set;}
	}

    /// <summary>
    /// Lookup is by the row id, not by SummonerID; this class keeps no index by SummonerID, so
    /// finding those rows means scanning GetDict. A miss returns null unless invailNull is true.
    /// </summary>
    public static summonercast FindsummonercastById(int id,bool invailNull = false)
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
	/// Returns the live cache, not a copy.
	/// </summary>
	public static Dictionary<int, summonercast> GetDict(){
		if(dict == null){
			ReadXml();
		}
		return dict;
	}
    static void ReadXml()
    {
		dict = new Dictionary<int, summonercast> ();
		XmlNodeList nodeList = GameDataManager.Instance.ReadXmlOld("SummonerCastConfig.xml");
		foreach(XmlElement xl1 in nodeList){
			summonercast info = new summonercast ();
			info.id = GameDataManager.Instance.GetInt(xl1.GetAttribute("id"));
            info.remark = GameDataManager.Instance.GetString(xl1.GetAttribute("remark"));
            info.SummonerID = GameDataManager.Instance.GetInt(xl1.GetAttribute("SummonerID"));
            info.DisplayID = GameDataManager.Instance.GetInt(xl1.GetAttribute("DisplayID"));
            info.animation_name = GameDataManager.Instance.GetString(xl1.GetAttribute("animation_name"));
            info.fxS_name = GameDataManager.Instance.GetString(xl1.GetAttribute("fxS_name"));
            info.fxS_target_type = GameDataManager.Instance.GetInt(xl1.GetAttribute("fxS_target_type"));
            // fxS_offset stays a string; this class does not split it into coordinates.
            info.fxS_offset = GameDataManager.Instance.GetString(xl1.GetAttribute("fxS_offset"));
            info.fxS_delay = GameDataManager.Instance.GetFloat(xl1.GetAttribute("fxS_delay"));

			// A duplicate id throws here, and the rows added before the failure stay cached.
			dict.Add(info.id,info);
		}
    }
}
