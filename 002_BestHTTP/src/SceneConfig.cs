/*
 * Lazily caches SceneConfig.xml as a static dictionary of scene rows keyed by id. Each row holds a
 * remark, a battle_scene_id, the InFixScene value and a scene_model string. Both public methods
 * load the file once, on first use; after that, lookups only read the cache.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using Random = UnityEngine.Random;

public class SceneConfig
{
   private static Dictionary<int, scene> dict = null;

	public class scene
	{
		public int id {get;set;}
		public string remark {get;set;}
		public int battle_scene_id {get;set;}
		public int InFixScene {get;set;}
		public string scene_model {get;set;}
	}

    /// <summary>
    /// On a miss this returns null, or with invailNull true the first enumerated row. An empty
    /// table gives null either way.
    /// </summary>
    public static scene FindsceneById(int id,bool invailNull = false)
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
	/// Hands out the shared instance, so edits made by a caller affect all later lookups.
	/// </summary>
	public static Dictionary<int, scene> GetDict(){
		if(dict == null){
			ReadXml();
		}
		return dict;
	}
    static void ReadXml()
    {
		dict = new Dictionary<int, scene> ();
		XmlNodeList nodeList = GameDataManager.Instance.ReadXmlOld("SceneConfig.xml");
		foreach(XmlElement xl1 in nodeList){
			scene info = new scene ();
			info.id = GameDataManager.Instance.GetInt(xl1.GetAttribute("id"));
            info.remark = GameDataManager.Instance.GetString(xl1.GetAttribute("remark"));
            info.battle_scene_id = GameDataManager.Instance.GetInt(xl1.GetAttribute("battle_scene_id"));
            info.InFixScene = GameDataManager.Instance.GetInt(xl1.GetAttribute("InFixScene"));
            info.scene_model = GameDataManager.Instance.GetString(xl1.GetAttribute("scene_model"));

			// A repeated id throws ArgumentException and ends the load.
			dict.Add(info.id,info);
		}
    }
}
