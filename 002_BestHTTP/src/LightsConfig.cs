/*
 * Loads the rows of LightsConfig.xml into a static dictionary keyed by id and answers lookups from
 * it. The first call to FindlightsById or GetDict runs ReadXml, and later calls reuse the loaded
 * table. ReadXml is private and is the only place dict is assigned, so the class itself never
 * clears or reloads the table.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using DG.Tweening;
using System.Net.Sockets;
/// <summary>
/// 彩灯表。对应文件LightsConfig.xml
/// </summary>
public class LightsConfig {
	/// <summary>
	/// 彩灯表数据结构
	/// </summary>
	public class lights
	{
		/// <summary>
		/// 彩灯ID
		/// </summary>
		public int id { get; set; } 
		/// <summary>
		/// 备注
		/// </summary>
		public string remark { get; set; } 
		/// <summary>
		/// 对应操作
		/// </summary>
		public int iType { get; set; } 
		/// <summary>
		/// 对应参数
		/// </summary>
		public int parameter { get; set; } 
		/// <summary>
		/// 文件名
		/// </summary>
		public string name { get; set; } 
		/// <summary>
		/// 最短显示时间
		/// </summary>
		public int min_show { get; set; } 
	}

	static Dictionary<int,lights> dict = null;

	/// <summary>
	/// Returns null on a miss unless invailNull is set. In that case the first enumerated row is
	/// returned instead, and an empty table still yields null.
	/// </summary>
	public static lights FindlightsById(int id, bool invailNull = false){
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

	/// <summary>
	/// Returns the live dictionary, not a copy, so a change a caller makes to it is seen by every
	/// later lookup.
	/// </summary>
	public static Dictionary<int,lights> GetDict()
	{
		if (dict == null) ReadXml ();
		return  dict;
	}

	/// <summary>
	/// Reads the xml.
	/// </summary>
	static void ReadXml()
	{
		dict = new Dictionary<int, lights>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("LightsConfig.xml");
		foreach(XmlElement element in nodeList)
		{
			lights info = new lights();
			info.id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("id"));
			info.remark = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("remark"));
			info.iType = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("iType"));
			info.parameter = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("parameter"));
			info.name = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("name"));
			info.min_show = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("min_show"));
			// Each row's id becomes the key. A second row with the same id makes Add throw, and
			// the rows added before it stay in the table.
			dict.Add(info.id,info);
		}
	}
}
