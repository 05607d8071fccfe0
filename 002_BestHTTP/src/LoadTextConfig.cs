/*
 * Lazily loads the rows of LoadTextConfig.xml into a static dictionary keyed by id.
 * FindloadtextById and GetDict run ReadXml only while the dictionary is null. As a result the file
 * is parsed once, and every caller shares the same table.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using DG.Tweening;
using System.Net.Sockets;
/// <summary>
/// 载入界面配置表。对应文件LoadTextConfig.xml
/// </summary>
public class LoadTextConfig {
	/// <summary>
	/// 载入界面配置表数据结构
	/// </summary>
	public class loadtext
	{
		/// <summary>
		/// 载入ID
		/// </summary>
		public int id { get; set; } 
		/// <summary>
		/// 备注
		/// </summary>
		public string remark { get; set; } 
		/// <summary>
		/// 标题
		/// </summary>
		public string title { get; set; } 
		/// <summary>
		/// 说明文字
		/// </summary>
		public string text { get; set; } 
		/// <summary>
		/// 类型
		/// </summary>
		public int type { get; set; } 
		/// <summary>
		/// 资源ID
		/// </summary>
		public string pic { get; set; } 
		/// <summary>
		/// 特效预设
		/// </summary>
		public string prefab { get; set; } 
		/// <summary>
		/// 最短显示时间
		/// </summary>
		public int min_time { get; set; } 
	}

	/// <summary>
	/// Null means not yet loaded. The null checks in FindloadtextById and GetDict are the only
	/// triggers for ReadXml.
	/// </summary>
	static Dictionary<int,loadtext> dict = null;

	/// <summary>
	/// An id not in the table gives null, or, with invailNull, the first row the enumeration
	/// yields. For example, asking for an unknown id with invailNull true on a one-row table
	/// returns that single row.
	/// </summary>
	public static loadtext FindloadtextById(int id, bool invailNull = false){
		if (dict == null) ReadXml ();

		if (dict.ContainsKey (id)) return dict [id];
		
		if (invailNull) {
            foreach (var item in dict)
            {
				return item.Value;
			}
		}
		
		return null;
		
	}

	public static Dictionary<int,loadtext> GetDict()
	{
		if (dict == null) ReadXml ();
		return  dict;
	}

	/// <summary>
	/// Reads the xml.
	/// </summary>
	static void ReadXml()
	{
		dict = new Dictionary<int, loadtext>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("LoadTextConfig.xml");
		foreach(XmlElement element in nodeList)
		{
			// Numeric columns go through GetInt and text columns through GetString. As a result
			// pic and prefab stay strings on the row object.
			loadtext info = new loadtext();
			info.id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("id"));
			info.remark = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("remark"));
			info.title = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("title"));
			info.text = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("text"));
			info.type = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("type"));
			info.pic = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("pic"));
			info.prefab = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("prefab"));
			info.min_time = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("min_time"));
			dict.Add(info.id,info);
		}
	}
}
