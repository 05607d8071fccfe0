/*
 * Loads the random outcome table from RandomConfig.xml into a static dictionary keyed by id. Each
 * row holds eight numbered slots, 0 through 7, and every slot has the same four integer fields:
 * weight, type, parameter and num. The existing comments on a slot's four fields name the outcome
 * that slot stands for. The table is read once, on the first call to FindrandomById or GetDict,
 * and the same dictionary serves every later call.
 */
using System.Collections.Generic;
using System.Xml;
public class RandomConfig
{

	/// <summary>
	/// Null until the first lookup or GetDict call; ReadXml then fills it, and it is never
	/// reloaded.
	/// </summary>
	private static Dictionary<int, random> dict = null;
	/// <summary>
	/// One row; the slot number in each property name matches the slot number in the XML attribute
	/// name it is read from.
	/// </summary>
	public class random
	{
		public int id { get; set; }
		// 备注
		public string remark { get; set; }
		// 损失「白」n点
		public int random_0_weight { get; set; }
		// 损失「白」n点
		public int random_0_type { get; set; }
		// 损失「白」n点
		public int random_0_parameter { get; set; }
		// 损失「白」n点
		public int random_0_num { get; set; }
		// 损失「黑」n点
		public int random_1_weight { get; set; }
		// 损失「黑」n点
		public int random_1_type { get; set; }
		// 损失「黑」n点
		public int random_1_parameter { get; set; }
		// 损失「黑」n点
		public int random_1_num { get; set; }
		// 获得1张「随机」下界卡
		public int random_2_weight { get; set; }
		// 获得1张「随机」下界卡
		public int random_2_type { get; set; }
		// 获得1张「随机」下界卡
		public int random_2_parameter { get; set; }
		// 获得1张「随机」下界卡
		public int random_2_num { get; set; }
		// 获得2张「随机」下界卡
		public int random_3_weight { get; set; }
		// 获得2张「随机」下界卡
		public int random_3_type { get; set; }
		// 获得2张「随机」下界卡
		public int random_3_parameter { get; set; }
		// 获得2张「随机」下界卡
		public int random_3_num { get; set; }
		// 吃1张下界卡
		public int random_4_weight { get; set; }
		// 吃1张下界卡
		public int random_4_type { get; set; }
		// 吃1张下界卡
		public int random_4_parameter { get; set; }
		// 吃1张下界卡
		public int random_4_num { get; set; }
		// 吃2张下界卡
		public int random_5_weight { get; set; }
		// 吃2张下界卡
		public int random_5_type { get; set; }
		// 吃2张下界卡
		public int random_5_parameter { get; set; }
		// 吃2张下界卡
		public int random_5_num { get; set; }
		// 交换手牌至对手手牌中
		public int random_6_weight { get; set; }
		// 交换手牌至对手手牌中
		public int random_6_type { get; set; }
		// 交换手牌至对手手牌中
		public int random_6_parameter { get; set; }
		// 交换手牌至对手手牌中
		public int random_6_num { get; set; }
		// 交换手牌
		public int random_7_weight { get; set; }
		// 交换手牌
		public int random_7_type { get; set; }
		// 交换手牌
		public int random_7_parameter { get; set; }
		// 交换手牌
		public int random_7_num { get; set; }
	}

	// 查找
	public static random FindrandomById(int id, bool invailNull = false)
	{
		// Lazy load, so callers need no separate setup call.
		if (dict == null)
		{
			ReadXml();
		}
		if (dict.ContainsKey(id))
		{
			return dict[id];
		}
		// With the flag set, a missing id returns whichever entry the dictionary enumerates first,
		// for example a request for id 50 when only ids 1 and 2 exist returns one of those rows;
		// an empty table returns null.
		if (invailNull)
		{
			foreach (KeyValuePair<int, random> item in dict)
			{
				return item.Value;
			}
		}
		return null;
	}

	// 获得数据
	public static Dictionary<int, random> GetDict()
	{
		// Returns the shared dictionary itself; a caller that walks all rows sees the same objects
		// FindrandomById returns, and changes to it affect later lookups.
		if (dict == null)
		{
			ReadXml();
		}
		return dict;
	}

	// 读取XML
	private static void ReadXml()
	{
		dict = new Dictionary<int, random>();
		// The file name is fixed, so this table does not vary with language.
		XmlNodeList nodelist = Singleton<GameDataManager>.Instance.ReadXmlOld("RandomConfig.xml");
		// Each node is cast to XmlElement by the foreach, so the list must hold only elements.
		foreach(XmlElement item in nodelist) {
			var node = new random();
			node.id = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("id"));
			node.remark = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("remark"));
			// Every slot is read the same way, in the order weight, type, parameter, num; a new
			// slot needs both its four properties and four matching reads here, and the attribute
			// names must match the XML exactly.
			node.random_0_weight = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_0_weight"));
			node.random_0_type = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_0_type"));
			node.random_0_parameter = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_0_parameter"));
			node.random_0_num = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_0_num"));
			// Slot 1 follows the same four-field pattern as slot 0.
			node.random_1_weight = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_1_weight"));
			node.random_1_type = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_1_type"));
			node.random_1_parameter = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_1_parameter"));
			node.random_1_num = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_1_num"));
			node.random_2_weight = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_2_weight"));
			node.random_2_type = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_2_type"));
			node.random_2_parameter = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_2_parameter"));
			node.random_2_num = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_2_num"));
			node.random_3_weight = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_3_weight"));
			node.random_3_type = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_3_type"));
			node.random_3_parameter = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_3_parameter"));
			node.random_3_num = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_3_num"));
			// Slots 4 to 7 repeat the pattern; each value goes through GetInt, so all four fields
			// of every slot are integers.
			node.random_4_weight = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_4_weight"));
			node.random_4_type = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_4_type"));
			node.random_4_parameter = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_4_parameter"));
			node.random_4_num = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_4_num"));
			node.random_5_weight = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_5_weight"));
			node.random_5_type = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_5_type"));
			node.random_5_parameter = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_5_parameter"));
			node.random_5_num = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_5_num"));
			node.random_6_weight = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_6_weight"));
			node.random_6_type = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_6_type"));
			node.random_6_parameter = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_6_parameter"));
			node.random_6_num = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_6_num"));
			node.random_7_weight = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_7_weight"));
			node.random_7_type = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_7_type"));
			node.random_7_parameter = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_7_parameter"));
			node.random_7_num = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_7_num"));
			// Add throws on a repeated id, so every row id in the file must be unique.
			dict.Add(node.id, node);
		}
	}
}
