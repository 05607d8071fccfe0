/*
 * Reads RoundSetConfig.xml on first use into a static dictionary that maps each row id to its
 * first_cost and after_cost integers, and answers id lookups from that cache.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using Random = UnityEngine.Random;

public class RoundSetConfig
{
   private static Dictionary<int, roundset> dict = null;

	public class roundset
	{
		public int id {get;set;}
		public int first_cost {get;set;}
		public int after_cost {get;set;}
	}

    /// <summary>
    /// Example: with ids 1 and 2 loaded, FindroundsetById(9) returns null, and FindroundsetById(9,
    /// true) returns whichever row the dictionary enumerates first.
    /// </summary>
    public static roundset FindroundsetById(int id,bool invailNull = false)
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

	public static Dictionary<int, roundset> GetDict(){
		if(dict == null){
			ReadXml();
		}
		return dict;
	}
    static void ReadXml()
    {
		// Assigned before parsing, so a row that throws leaves a partial table that is never
		// reread.
		dict = new Dictionary<int, roundset> ();
		XmlNodeList nodeList = GameDataManager.Instance.ReadXmlOld("RoundSetConfig.xml");
		foreach(XmlElement xl1 in nodeList){
			roundset info = new roundset ();
			info.id = GameDataManager.Instance.GetInt(xl1.GetAttribute("id"));
            info.first_cost = GameDataManager.Instance.GetInt(xl1.GetAttribute("first_cost"));
            info.after_cost = GameDataManager.Instance.GetInt(xl1.GetAttribute("after_cost"));

			dict.Add(info.id,info);
		}
    }
}
