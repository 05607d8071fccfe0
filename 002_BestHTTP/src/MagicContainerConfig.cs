/*
 * Lazily loads the rows of MagicContainerConfig.xml into a static dictionary keyed by id.
 * FindmagiccontainerById and GetDict each call ReadXml the first time they find the dictionary
 * null, and the table is shared from then on. show_order is stored as read, and no sorting happens
 * here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using DG.Tweening;
using System.Net.Sockets;
/// <summary>
/// 魔法道具表。对应文件MagicContainerConfig.xml
/// </summary>
public class MagicContainerConfig {
	/// <summary>
	/// 魔法道具表数据结构
	/// </summary>
	public class magiccontainer
	{
		/// <summary>
		/// 魔法道具ID
		/// </summary>
		public int id { get; set; } 
		/// <summary>
		/// 备注
		/// </summary>
		public string remark { get; set; } 
		/// <summary>
		/// 显示排序
		/// </summary>
		public int show_order { get; set; } 
		/// <summary>
		/// 名称
		/// </summary>
		public string name { get; set; } 
		/// <summary>
		/// 描述
		/// </summary>
		public string desc { get; set; } 
		/// <summary>
		/// 本方模型ID
		/// </summary>
		public int model_self { get; set; } 
		/// <summary>
		/// 敌方模型ID
		/// </summary>
		public int model_oppo { get; set; } 
		/// <summary>
		/// 图鉴ID
		/// </summary>
		public string draw { get; set; } 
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
	/// Stays null until the first lookup. After that it holds one entry per element read.
	/// </summary>
	static Dictionary<int,magiccontainer> dict = null;

	/// <summary>
	/// A matching id returns its row. A miss returns null, or, when invailNull is true and the
	/// table has rows, whichever row is enumerated first.
	/// </summary>
	public static magiccontainer FindmagiccontainerById(int id, bool invailNull = false){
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
	/// Callers that need show_order must sort the entries themselves, because the dictionary keeps
	/// no order by that field.
	/// </summary>
	public static Dictionary<int,magiccontainer> GetDict()
	{
		if (dict == null) ReadXml ();
		return  dict;
	}
	/// <summary>
	/// Reads the xml.
	/// </summary>
	static void ReadXml()
	{
		dict = new Dictionary<int, magiccontainer>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("MagicContainerConfig.xml");
		foreach(XmlElement element in nodeList)
		{
			magiccontainer info = new magiccontainer();
			info.id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("id"));
			info.remark = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("remark"));
			info.show_order = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("show_order"));
			info.name = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("name"));
			info.desc = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("desc"));
			// model_self and model_oppo are two separate int columns read from the same element.
			// Neither one is used as a key.
			info.model_self = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("model_self"));
			info.model_oppo = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("model_oppo"));
			// draw is read as a string, unlike the int id columns around it.
			info.draw = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("draw"));
			info.get_type = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("get_type"));
			info.achieve = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("achieve"));
			// A duplicate id makes Add throw, which ends the load at that element.
			dict.Add(info.id,info);
		}
	}
}
