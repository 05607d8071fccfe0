/*
 * Loads ScreeningWordConfig.xml on first use into a static dictionary that maps each row id to its
 * name string. Lookups by id and access to the whole table both go through the same lazily built
 * cache.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using Random = UnityEngine.Random;

public class ScreeningWordConfig
{
   private static Dictionary<int, screeningword> dict = null;

	public class screeningword
	{
		public int id {get;set;}
		public string name {get;set;}
	}

    /// <summary>
    /// Returns null for an unknown id unless invailNull is true; then it returns the first row
    /// enumerated, or null if none were loaded.
    /// </summary>
    public static screeningword FindscreeningwordById(int id,bool invailNull = false)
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
	/// Returns the live cache, so iterating it sees every loaded row, and changes made to it
	/// persist.
	/// </summary>
	public static Dictionary<int, screeningword> GetDict(){
		if(dict == null){
			ReadXml();
		}
		return dict;
	}
    static void ReadXml()
    {
		dict = new Dictionary<int, screeningword> ();
		XmlNodeList nodeList = GameDataManager.Instance.ReadXmlOld("ScreeningWordConfig.xml");
		foreach(XmlElement xl1 in nodeList){
			screeningword info = new screeningword ();
			info.id = GameDataManager.Instance.GetInt(xl1.GetAttribute("id"));
            info.name = GameDataManager.Instance.GetString(xl1.GetAttribute("name"));

			dict.Add(info.id,info);
		}
    }
}
