/*
 * Loads the promotion stages from PromotionConfig.xml into a static dictionary keyed by id, on the
 * first call to FindpromotionById or GetDict. Each row holds a stage name, a player count and
 * award values kept as raw strings.
 */
using System.Collections.Generic;
using System.Xml;
public class PromotionConfig
{

	/// <summary>
	/// Null until first use, then filled once by ReadXml.
	/// </summary>
	private static Dictionary<int, promotion> dict = null;
	public class promotion
	{
		public int id { get; set; }
		// 备注
		public string remark { get; set; }
		// 阶段名
		public string name { get; set; }
		// 人数
		public int player_num { get; set; }
		// 奖励道具
		public string award_item { get; set; }
		// 奖励金币
		public string award_money { get; set; }
	}

	// 查找
	public static promotion FindpromotionById(int id, bool invailNull = false)
	{
		// Lazy load on first lookup.
		if (dict == null)
		{
			ReadXml();
		}
		if (dict.ContainsKey(id))
		{
			return dict[id];
		}
		// If the flag is set, a missing id returns the first enumerated entry, or null when the
		// table is empty.
		if (invailNull)
		{
			foreach (KeyValuePair<int, promotion> item in dict)
			{
				return item.Value;
			}
		}
		return null;
	}

	// 获得数据
	public static Dictionary<int, promotion> GetDict()
	{
		if (dict == null)
		{
			ReadXml();
		}
		return dict;
	}

	// 读取XML
	private static void ReadXml()
	{
		dict = new Dictionary<int, promotion>();
		XmlNodeList nodelist = Singleton<GameDataManager>.Instance.ReadXmlOld("PromotionConfig.xml");
		foreach(XmlElement item in nodelist) {
			var node = new promotion();
			node.id = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("id"));
			node.remark = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("remark"));
			node.name = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("name"));
			node.player_num = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("player_num"));
			node.award_item = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("award_item"));
			node.award_money = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("award_money"));
			// A duplicate id makes Add throw.
			dict.Add(node.id, node);
		}
	}
}
