/*
 * Lazily loads pedestal rows from PedestalConfig.xml into a static dictionary keyed by id.
 * FindpedestalById and GetDict call ReadXml while the dictionary is null, and afterwards they
 * share the loaded table.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using DG.Tweening;
using System.Net.Sockets;
/// <summary>
/// 虚拟形象底座表。对应文件PedestalConfig.xml
/// </summary>
public class PedestalConfig {
	/// <summary>
	/// 虚拟形象底座表数据结构
	/// </summary>
	public class pedestal
	{
		/// <summary>
		/// 底座ID
		/// </summary>
		public int id { get; set; } 
		/// <summary>
		/// 备注
		/// </summary>
		public string remark { get; set; } 
		/// <summary>
		/// 名称
		/// </summary>
		public string name { get; set; } 
		/// <summary>
		/// 描述
		/// </summary>
		public string desc { get; set; } 
		/// <summary>
		/// 图鉴ID
		/// </summary>
		public string draw { get; set; } 
		/// <summary>
		/// 模型ID
		/// </summary>
		public string model { get; set; } 
		/// <summary>
		/// 获取类型
		/// </summary>
		public int get_type { get; set; } 
		/// <summary>
		/// 成就ID
		/// </summary>
		public int achieve { get; set; } 
	}

	/// <summary>
	/// Null means not loaded yet. It is assigned only in ReadXml.
	/// </summary>
	static Dictionary<int,pedestal> dict = null;

	/// <summary>
	/// A hit returns the stored row. A miss returns null, or, with invailNull on a non-empty table,
	/// the first row the enumeration yields.
	/// </summary>
	public static pedestal FindpedestalById(int id, bool invailNull = false){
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
	/// Returns the live dictionary rather than a copy.
	/// </summary>
	public static Dictionary<int,pedestal> GetDict()
	{
		if (dict == null) ReadXml ();
		return  dict;
	}

	/// <summary>
	/// Reads the xml.
	/// </summary>
	static void ReadXml()
	{
		dict = new Dictionary<int, pedestal>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("PedestalConfig.xml");
		foreach(XmlElement element in nodeList)
		{
			pedestal info = new pedestal();
			info.id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("id"));
			info.remark = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("remark"));
			info.name = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("name"));
			info.desc = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("desc"));
			// draw and model are both read as strings here, whereas MagicContainerConfig reads its
			// model columns as ints.
			info.draw = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("draw"));
			info.model = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("model"));
			info.get_type = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("get_type"));
			info.achieve = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("achieve"));
			// Add throws on a repeated id, leaving the table with the rows loaded before it.
			dict.Add(info.id,info);
		}
	}
}
