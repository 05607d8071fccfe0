/*
 * Lazily loads the player's initial settings from PlayerInitConfig.xml into a static dictionary
 * keyed by row id. Each row is a key_type, key_id and key_value triple. FindplayerinitById and
 * GetDict trigger the single read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using DG.Tweening;
using System.Net.Sockets;
/// <summary>
/// 玩家初始配置表。对应文件PlayerInitConfig.xml
/// </summary>
public class PlayerInitConfig {
	/// <summary>
	/// 玩家初始配置表数据结构
	/// </summary>
	public class playerinit
	{
		/// <summary>
		/// 玩家初始ID
		/// </summary>
		public int id { get; set; } 
		/// <summary>
		/// 关键字类型
		/// </summary>
		public int key_type { get; set; } 
		/// <summary>
		/// 备注
		/// </summary>
		public string remark { get; set; } 
		/// <summary>
		/// 关键字ID
		/// </summary>
		public int key_id { get; set; } 
		/// <summary>
		/// 关键字值
		/// </summary>
		public int key_value { get; set; } 
	}

	static Dictionary<int,playerinit> dict = null;

	/// <summary>
	/// A miss returns null, or, when invailNull is true, the first enumerated row if any exist.
	/// </summary>
	public static playerinit FindplayerinitById(int id, bool invailNull = false){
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
	/// Code that applies the initial settings would iterate this live dictionary, since lookups
	/// here go by row id only.
	/// </summary>
	public static Dictionary<int,playerinit> GetDict()
	{
		if (dict == null) ReadXml ();
		return  dict;
	}

	/// <summary>
	/// Reads the xml.
	/// </summary>
	static void ReadXml()
	{
		dict = new Dictionary<int, playerinit>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("PlayerInitConfig.xml");
		foreach(XmlElement element in nodeList)
		{
			playerinit info = new playerinit();
			info.id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("id"));
			// key_type, key_id and key_value are three int columns. The row id, not key_id, is the
			// dictionary key, so several rows may share a key_id without clashing.
			info.key_type = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("key_type"));
			info.remark = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("remark"));
			info.key_id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("key_id"));
			info.key_value = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("key_value"));
			dict.Add(info.id,info);
		}
	}
}
