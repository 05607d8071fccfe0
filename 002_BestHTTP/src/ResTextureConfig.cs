/*
 * Caches the rows of ResTextureConfig.xml in a static dictionary keyed by id, loaded on the first
 * FindrestextureById or GetDict call; each row keeps only its id.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using Random = UnityEngine.Random;

public class ResTextureConfig
{
   private static Dictionary<int, restexture> dict = null;

	public class restexture
	{
		public int id {get;set;}
	}

    /// <summary>
    /// Same lookup rule: null on a miss, unless invailNull is true. Then it returns the first
    /// enumerated entry, or null for an empty table.
    /// </summary>
    public static restexture FindrestextureById(int id,bool invailNull = false)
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

	public static Dictionary<int, restexture> GetDict(){
		if(dict == null){
			ReadXml();
		}
		return dict;
	}
    static void ReadXml()
    {
		dict = new Dictionary<int, restexture> ();
		XmlNodeList nodeList = GameDataManager.Instance.ReadXmlOld("ResTextureConfig.xml");
		foreach(XmlElement xl1 in nodeList){
			restexture info = new restexture ();
			info.id = GameDataManager.Instance.GetInt(xl1.GetAttribute("id"));

			// A repeated id makes Add throw and stops the load.
			dict.Add(info.id,info);
		}
    }
}
