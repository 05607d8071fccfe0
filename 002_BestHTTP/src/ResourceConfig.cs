/*
 * Loads ResourceConfig.xml once, on first use, into a static dictionary of resource rows keyed by
 * id. Each row holds type codes plus name, description and value strings. Unlike the other tables
 * here, FindresourceById has no fallback flag, so any unknown id yields null.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using Random = UnityEngine.Random;

public class ResourceConfig
{
   private static Dictionary<int, resource> dict = null;

	public class resource
	{
		public int id {get;set;}
		public int res_type {get;set;}
		public string res_name {get;set;}
		public string descript {get;set;}
		public int e_type {get;set;}
		public string e_value {get;set;}
	}

    /// <summary>
    /// Callers must handle null; there is no option to substitute another row.
    /// </summary>
    public static resource FindresourceById(int id)
    {
        
		if(dict == null){
			ReadXml();
		}
		if(dict.ContainsKey(id))
		{
			return dict[id];
		}
		return null;
    }

	/// <summary>
	/// Returns the live shared table, not a copy.
	/// </summary>
	public static Dictionary<int, resource> GetDict(){
		if(dict == null){
			ReadXml();
		}
		return dict;
	}
    static void ReadXml()
    {
		dict = new Dictionary<int, resource> ();
		XmlNodeList nodeList = GameDataManager.Instance.ReadXmlOld("ResourceConfig.xml");
		foreach(XmlElement xl1 in nodeList){
			resource info = new resource ();
			info.id = GameDataManager.Instance.GetInt(xl1.GetAttribute("id"));
            info.res_type = GameDataManager.Instance.GetInt(xl1.GetAttribute("res_type"));
            info.res_name = GameDataManager.Instance.GetString(xl1.GetAttribute("res_name"));
            info.descript = GameDataManager.Instance.GetString(xl1.GetAttribute("descript"));
            info.e_type = GameDataManager.Instance.GetInt(xl1.GetAttribute("e_type"));
            info.e_value = GameDataManager.Instance.GetString(xl1.GetAttribute("e_value"));

			// A duplicate id throws here and leaves the table partly filled. Because dict is
			// already non-null, it is never reloaded.
			dict.Add(info.id,info);
		}
    }
}
