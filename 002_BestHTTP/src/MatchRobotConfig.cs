/*
 * Loads robot rows from MatchRobotConfig.xml into a static dictionary keyed by id, filling it
 * lazily on the first FindmatchrobotById or GetDict call. Each row carries profile and cosmetic
 * ids, a level, a display power value and a fixed deck of twenty card id/level pairs. Lookups go
 * by id alone. Selecting robots by robot_type or grade_id means scanning the table that GetDict
 * returns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using DG.Tweening;
using System.Net.Sockets;
/// <summary>
/// 匹配机器人表。对应文件MatchRobotConfig.xml
/// </summary>
public class MatchRobotConfig {
	/// <summary>
	/// 匹配机器人表数据结构
	/// </summary>
	public class matchrobot
	{
		/// <summary>
		/// 机器人ID
		/// </summary>
		public int id { get; set; } 
		/// <summary>
		/// 匹配类型
		/// </summary>
		public int robot_type { get; set; } 
		/// <summary>
		/// 匹配段位
		/// </summary>
		public int grade_id { get; set; } 
		/// <summary>
		/// 备注
		/// </summary>
		public string remark { get; set; } 
		/// <summary>
		/// 虚拟形象ID
		/// </summary>
		public int figure_id { get; set; } 
		/// <summary>
		/// 玩家名称
		/// </summary>
		public string player_name { get; set; } 
		/// <summary>
		/// 头像ID
		/// </summary>
		public int avatar_id { get; set; } 
		/// <summary>
		/// 头像框ID
		/// </summary>
		public int avatar_border_id { get; set; } 
		/// <summary>
		/// 虚拟形象底座ID
		/// </summary>
		public int pedestal_id { get; set; } 
		/// <summary>
		/// 魔法道具ID
		/// </summary>
		public int artifact_id { get; set; } 
		/// <summary>
		/// 牌桌背景ID
		/// </summary>
		public int back_id { get; set; } 
		/// <summary>
		/// 玩家等级
		/// </summary>
		public int player_lv { get; set; } 
		/// <summary>
		/// 展示战力
		/// </summary>
		public int fighting { get; set; } 
		/// <summary>
		/// 卡牌1ID
		/// </summary>
		public int card_id_1 { get; set; } 
		/// <summary>
		/// 卡牌1等级
		/// </summary>
		public int card_lv_1 { get; set; } 
		/// <summary>
		/// 卡牌2ID
		/// </summary>
		public int card_id_2 { get; set; } 
		/// <summary>
		/// 卡牌2等级
		/// </summary>
		public int card_lv_2 { get; set; } 
		/// <summary>
		/// 卡牌3ID
		/// </summary>
		public int card_id_3 { get; set; } 
		/// <summary>
		/// 卡牌3等级
		/// </summary>
		public int card_lv_3 { get; set; } 
		/// <summary>
		/// 卡牌4ID
		/// </summary>
		public int card_id_4 { get; set; } 
		/// <summary>
		/// 卡牌4等级
		/// </summary>
		public int card_lv_4 { get; set; } 
		/// <summary>
		/// 卡牌5ID
		/// </summary>
		public int card_id_5 { get; set; } 
		/// <summary>
		/// 卡牌5等级
		/// </summary>
		public int card_lv_5 { get; set; } 
		/// <summary>
		/// 卡牌6ID
		/// </summary>
		public int card_id_6 { get; set; } 
		/// <summary>
		/// 卡牌6等级
		/// </summary>
		public int card_lv_6 { get; set; } 
		/// <summary>
		/// 卡牌7ID
		/// </summary>
		public int card_id_7 { get; set; } 
		/// <summary>
		/// 卡牌7等级
		/// </summary>
		public int card_lv_7 { get; set; } 
		/// <summary>
		/// 卡牌8ID
		/// </summary>
		public int card_id_8 { get; set; } 
		/// <summary>
		/// 卡牌8等级
		/// </summary>
		public int card_lv_8 { get; set; } 
		/// <summary>
		/// 卡牌9ID
		/// </summary>
		public int card_id_9 { get; set; } 
		/// <summary>
		/// 卡牌9等级
		/// </summary>
		public int card_lv_9 { get; set; } 
		/// <summary>
		/// 卡牌10ID
		/// </summary>
		public int card_id_10 { get; set; } 
		/// <summary>
		/// 卡牌10等级
		/// </summary>
		public int card_lv_10 { get; set; } 
		/// <summary>
		/// 卡牌11ID
		/// </summary>
		public int card_id_11 { get; set; } 
		/// <summary>
		/// 卡牌11等级
		/// </summary>
		public int card_lv_11 { get; set; } 
		/// <summary>
		/// 卡牌12ID
		/// </summary>
		public int card_id_12 { get; set; } 
		/// <summary>
		/// 卡牌12等级
		/// </summary>
		public int card_lv_12 { get; set; } 
		/// <summary>
		/// 卡牌13ID
		/// </summary>
		public int card_id_13 { get; set; } 
		/// <summary>
		/// 卡牌13等级
		/// </summary>
		public int card_lv_13 { get; set; } 
		/// <summary>
		/// 卡牌14ID
		/// </summary>
		public int card_id_14 { get; set; } 
		/// <summary>
		/// 卡牌14等级
		/// </summary>
		public int card_lv_14 { get; set; } 
		/// <summary>
		/// 卡牌15ID
		/// </summary>
		public int card_id_15 { get; set; } 
		/// <summary>
		/// 卡牌15等级
		/// </summary>
		public int card_lv_15 { get; set; } 
		/// <summary>
		/// 卡牌16ID
		/// </summary>
		public int card_id_16 { get; set; } 
		/// <summary>
		/// 卡牌16等级
		/// </summary>
		public int card_lv_16 { get; set; } 
		/// <summary>
		/// 卡牌17ID
		/// </summary>
		public int card_id_17 { get; set; } 
		/// <summary>
		/// 卡牌17等级
		/// </summary>
		public int card_lv_17 { get; set; } 
		/// <summary>
		/// 卡牌18ID
		/// </summary>
		public int card_id_18 { get; set; } 
		/// <summary>
		/// 卡牌18等级
		/// </summary>
		public int card_lv_18 { get; set; } 
		/// <summary>
		/// 卡牌19ID
		/// </summary>
		public int card_id_19 { get; set; } 
		/// <summary>
		/// 卡牌19等级
		/// </summary>
		public int card_lv_19 { get; set; } 
		/// <summary>
		/// 卡牌20ID
		/// </summary>
		public int card_id_20 { get; set; } 
		/// <summary>
		/// 卡牌20等级
		/// </summary>
		public int card_lv_20 { get; set; } 
	}

	/// <summary>
	/// Null until first use. It is assigned only inside ReadXml, so after the first load the same
	/// instance is used for the rest of the run.
	/// </summary>
	static Dictionary<int,matchrobot> dict = null;

	/// <summary>
	/// The table is filled on demand, so the first call pays the full cost of parsing
	/// MatchRobotConfig.xml.
	/// </summary>
	public static matchrobot FindmatchrobotById(int id, bool invailNull = false){
		if (dict == null) ReadXml ();

		// Lookup uses only the id. robot_type and grade_id play no part here.
		if (dict.ContainsKey (id)) return dict [id];
		
		// With invailNull true, a miss yields the first entry enumerated rather than null. This
		// gives a caller some robot even for an unknown id, but only if the table has at least one
		// row.
		if (invailNull) {
            foreach (var item in dict)
            {
				return item.Value;
			}
		}
		
		// Reached on a miss without invailNull, or with invailNull on an empty table.
		return null;
		
	}

	/// <summary>
	/// Returns the live dictionary, not a copy. Code that filters robots by type or grade iterates
	/// over this, and any edits it makes affect later lookups.
	/// </summary>
	public static Dictionary<int,matchrobot> GetDict()
	{
		if (dict == null) ReadXml ();
		return  dict;
	}

	/// <summary>
	/// Reads the xml.
	/// </summary>
	static void ReadXml()
	{
		// A fresh dictionary replaces the null field before any element is read.
		dict = new Dictionary<int, matchrobot>();
        // The file name is passed directly to ReadXmlOld, and each node in the returned list is
        // treated as one robot row.
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("MatchRobotConfig.xml");
		// Declaring the loop variable as XmlElement makes foreach cast each node, so a node of
		// another kind in the list throws InvalidCastException.
		foreach(XmlElement element in nodeList)
		{
			// A new object per row. Every property keeps its default value until its attribute is
			// read below.
			matchrobot info = new matchrobot();
			// id is read first, and it is the value later used as the dictionary key.
			info.id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("id"));
			// robot_type and grade_id are stored as ints on the row, for callers that pick robots
			// by them.
			info.robot_type = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("robot_type"));
			info.grade_id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("grade_id"));
			// remark and player_name are the only text columns in the row, and both go through
			// GetString.
			info.remark = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("remark"));
			info.figure_id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("figure_id"));
			info.player_name = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("player_name"));
			// avatar_id, avatar_border_id, pedestal_id, artifact_id and back_id are plain int ids
			// stored on the row.
			info.avatar_id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("avatar_id"));
			info.avatar_border_id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("avatar_border_id"));
			info.pedestal_id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("pedestal_id"));
			info.artifact_id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("artifact_id"));
			info.back_id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("back_id"));
			// player_lv and fighting are read as ints and stored unchanged.
			info.player_lv = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("player_lv"));
			info.fighting = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("fighting"));
			// The deck is stored as twenty id/level column pairs, card_id_N followed by card_lv_N
			// for N from 1 to 20, each read by its own statement. No collection holds them, so
			// code that walks the deck has to name every property, and adding a slot means adding
			// a property and a pair of reads here.
			info.card_id_1 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_1"));
			// card_lv_1 is tied to card_id_1 only by the shared suffix. The two reads are
			// independent of each other.
			info.card_lv_1 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_1"));
			info.card_id_2 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_2"));
			info.card_lv_2 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_2"));
			info.card_id_3 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_3"));
			info.card_lv_3 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_3"));
			info.card_id_4 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_4"));
			info.card_lv_4 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_4"));
			info.card_id_5 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_5"));
			info.card_lv_5 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_5"));
			info.card_id_6 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_6"));
			info.card_lv_6 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_6"));
			info.card_id_7 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_7"));
			info.card_lv_7 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_7"));
			info.card_id_8 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_8"));
			info.card_lv_8 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_8"));
			info.card_id_9 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_9"));
			info.card_lv_9 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_9"));
			info.card_id_10 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_10"));
			info.card_lv_10 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_10"));
			info.card_id_11 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_11"));
			info.card_lv_11 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_11"));
			info.card_id_12 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_12"));
			info.card_lv_12 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_12"));
			info.card_id_13 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_13"));
			info.card_lv_13 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_13"));
			info.card_id_14 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_14"));
			info.card_lv_14 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_14"));
			info.card_id_15 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_15"));
			info.card_lv_15 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_15"));
			info.card_id_16 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_16"));
			info.card_lv_16 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_16"));
			info.card_id_17 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_17"));
			info.card_lv_17 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_17"));
			info.card_id_18 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_18"));
			info.card_lv_18 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_18"));
			info.card_id_19 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_19"));
			info.card_lv_19 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_19"));
			// The twentieth pair is the last slot read. Attributes on the element beyond
			// card_lv_20 are ignored.
			info.card_id_20 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_id_20"));
			info.card_lv_20 = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("card_lv_20"));
			// Add with an id already in the table throws ArgumentException, and the rows before it
			// stay loaded.
			dict.Add(info.id,info);
		}
	}
}
