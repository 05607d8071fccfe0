/*
 * Loads recommended card groups from RecommendCardGroup.xml into a static dictionary keyed by id,
 * reading the file once on the first call to FindrecommendcardgroupById or GetDict. Each row holds
 * a remark, a picture resource name and a deck id kept as a string.
 */
using System.Collections.Generic;
using System.Xml;
public class RecommendCardGroup
{

	/// <summary>
	/// Null until the first lookup or GetDict call fills it.
	/// </summary>
	private static Dictionary<int, recommendcardgroup> dict = null;
	public class recommendcardgroup
	{
		public int id { get; set; }
		// 备注
		public string Remark { get; set; }
		// 资源
		public string Picture { get; set; }
		// 组编号
		public string CardDeckID { get; set; }
	}

	// 查找
	public static recommendcardgroup FindrecommendcardgroupById(int id, bool invailNull = false)
	{
		if (dict == null)
		{
			ReadXml();
		}
		if (dict.ContainsKey(id))
		{
			return dict[id];
		}
		// If the flag is set, a missing id falls back to the first enumerated entry; with no rows
		// the result is null.
		if (invailNull)
		{
			foreach (KeyValuePair<int, recommendcardgroup> item in dict)
			{
				return item.Value;
			}
		}
		return null;
	}

	// 获得数据
	public static Dictionary<int, recommendcardgroup> GetDict()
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
		dict = new Dictionary<int, recommendcardgroup>();
		XmlNodeList nodelist = Singleton<GameDataManager>.Instance.ReadXmlOld("RecommendCardGroup.xml");
		foreach(XmlElement item in nodelist) {
			var node = new recommendcardgroup();
			node.id = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("id"));
			node.Remark = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("Remark"));
			node.Picture = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("Picture"));
			// The deck id is read as a string, not converted to a number.
			node.CardDeckID = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("CardDeckID"));
			// A duplicate id makes Add throw.
			dict.Add(node.id, node);
		}
	}
}
