/*
 * Caches ShopPageConfig.xml rows on first use in a static dictionary keyed by id. Each shoppage
 * carries string columns (name, pic, child, skip) and integer sort, show and goods columns. All
 * reads come from the one cache that ReadXml builds.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using Random = UnityEngine.Random;

public class ShopPageConfig
{
   private static Dictionary<int, shoppage> dict = null;

	public class shoppage
	{
		public int id {get;set;}
		public string remark {get;set;}
		public string name {get;set;}
		public string pic {get;set;}
		public string child {get;set;}
		public int sort {get;set;}
		public int show {get;set;}
		public int goods {get;set;}
		public string skip {get;set;}
	}

    /// <summary>
    /// On a miss this returns null, or with invailNull true the first enumerated page. An empty
    /// table gives null.
    /// </summary>
    public static shoppage FindshoppageById(int id,bool invailNull = false)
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
	/// Exposes the live cache. Entries are not ordered by sort here, and the dictionary itself has
	/// no defined order.
	/// </summary>
	public static Dictionary<int, shoppage> GetDict(){
		if(dict == null){
			ReadXml();
		}
		return dict;
	}
    static void ReadXml()
    {
		dict = new Dictionary<int, shoppage> ();
		XmlNodeList nodeList = GameDataManager.Instance.ReadXmlOld("ShopPageConfig.xml");
		foreach(XmlElement xl1 in nodeList){
			shoppage info = new shoppage ();
			info.id = GameDataManager.Instance.GetInt(xl1.GetAttribute("id"));
            info.remark = GameDataManager.Instance.GetString(xl1.GetAttribute("remark"));
            info.name = GameDataManager.Instance.GetString(xl1.GetAttribute("name"));
            info.pic = GameDataManager.Instance.GetString(xl1.GetAttribute("pic"));
            // child and skip are stored unparsed as strings.
            info.child = GameDataManager.Instance.GetString(xl1.GetAttribute("child"));
            info.sort = GameDataManager.Instance.GetInt(xl1.GetAttribute("sort"));
            info.show = GameDataManager.Instance.GetInt(xl1.GetAttribute("show"));
            info.goods = GameDataManager.Instance.GetInt(xl1.GetAttribute("goods"));
            info.skip = GameDataManager.Instance.GetString(xl1.GetAttribute("skip"));

			dict.Add(info.id,info);
		}
    }
}
