/*
 * Lazily loads card pack rows from PackageConfig.xml into a static dictionary keyed by id.
 * FindpackageById and GetDict both call ReadXml while the dictionary is null, and after that every
 * caller shares the table. Each row holds three tiers of random and count values plus a guarantee
 * group. The loader stores all of these as read, leaving any drawing logic to other code.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using DG.Tweening;
using System.Net.Sockets;
/// <summary>
/// 卡包表。对应文件PackageConfig.xml
/// </summary>
public class PackageConfig {
	/// <summary>
	/// 卡包表数据结构
	/// </summary>
	public class package
	{
		/// <summary>
		/// 卡包ID
		/// </summary>
		public int id { get; set; } 
		/// <summary>
		/// 备注
		/// </summary>
		public string remark { get; set; } 
		/// <summary>
		/// 标题
		/// </summary>
		public string name { get; set; } 
		/// <summary>
		/// 简介
		/// </summary>
		public string desc { get; set; } 
		/// <summary>
		/// 图片
		/// </summary>
		public string pic { get; set; } 
		/// <summary>
		/// 卡背ID
		/// </summary>
		public int card_back_id { get; set; } 
		/// <summary>
		/// 初级概率
		/// </summary>
		public int low_random { get; set; } 
		/// <summary>
		/// 初级数量
		/// </summary>
		public int low_num { get; set; } 
		/// <summary>
		/// 中级概率
		/// </summary>
		public int middle_random { get; set; } 
		/// <summary>
		/// 中级数量
		/// </summary>
		public int middle_num { get; set; } 
		/// <summary>
		/// 高级概率
		/// </summary>
		public int high_random { get; set; } 
		/// <summary>
		/// 高级数量
		/// </summary>
		public int high_num { get; set; } 
		/// <summary>
		/// 保底等级
		/// </summary>
		public int guarantee_grade { get; set; } 
		/// <summary>
		/// 保底数量
		/// </summary>
		public string guarantee_num { get; set; } 
		/// <summary>
		/// 保底概率
		/// </summary>
		public int guarantee_random { get; set; } 
		/// <summary>
		/// 皮肤数值
		/// </summary>
		public int skin_parameter { get; set; } 
		/// <summary>
		/// 背景放大
		/// </summary>
		public string pic_expansion { get; set; } 
		/// <summary>
		/// 是否展示卡牌
		/// </summary>
		public string show_card { get; set; } 
		/// <summary>
		/// 是否开启概率查看
		/// </summary>
		public string show_probability { get; set; } 
	}

	/// <summary>
	/// Null until the first lookup. Afterwards it holds one package per element with a distinct id.
	/// </summary>
	static Dictionary<int,package> dict = null;

	/// <summary>
	/// Returns the matching package, or null on a miss. When invailNull is true and the table is
	/// not empty, the first enumerated package is returned instead of null.
	/// </summary>
	public static package FindpackageById(int id, bool invailNull = false){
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
	/// Returns the live dictionary itself, so changes a caller makes to it carry over to
	/// FindpackageById.
	/// </summary>
	public static Dictionary<int,package> GetDict()
	{
		if (dict == null) ReadXml ();
		return  dict;
	}

	/// <summary>
	/// Reads the xml.
	/// </summary>
	static void ReadXml()
	{
		dict = new Dictionary<int, package>();
        // Each node of the list returned by ReadXmlOld is cast to XmlElement and becomes one
        // package.
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("PackageConfig.xml");
		foreach(XmlElement element in nodeList)
		{
			package info = new package();
			// The id read here becomes the dictionary key.
			info.id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("id"));
			info.remark = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("remark"));
			info.name = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("name"));
			info.desc = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("desc"));
			info.pic = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("pic"));
			info.card_back_id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_back_id"));
			// The low, middle and high tiers are each read as a random column and a num column.
			// The six values are stored as they come, with no sum or range check here.
			info.low_random = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("low_random"));
			info.low_num = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("low_num"));
			info.middle_random = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("middle_random"));
			info.middle_num = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("middle_num"));
			info.high_random = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("high_random"));
			info.high_num = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("high_num"));
			// guarantee_grade and guarantee_random are ints, but guarantee_num between them is
			// read as a string.
			info.guarantee_grade = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("guarantee_grade"));
			// guarantee_num goes through GetString, unlike the int counts around it, so callers
			// receive text and must convert it themselves.
			info.guarantee_num = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("guarantee_num"));
			info.guarantee_random = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("guarantee_random"));
			// skin_parameter is stored as an int and is not interpreted here.
			info.skin_parameter = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("skin_parameter"));
			// pic_expansion, show_card and show_probability are all kept as strings. No boolean or
			// number conversion happens in this loader, so whatever these values mean is decided
			// by the code that reads them.
			info.pic_expansion = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("pic_expansion"));
			info.show_card = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("show_card"));
			info.show_probability = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("show_probability"));
			// A repeated id makes Add throw, ending the load at that element.
			dict.Add(info.id,info);
		}
	}
}
