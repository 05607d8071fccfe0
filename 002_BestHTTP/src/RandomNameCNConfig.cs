/*
 * Loads the random name parts from RandomNameCNConfig.xml into a static dictionary keyed by id,
 * reading the file once on the first call to FindrandomnamecnById or GetDict. Each row holds three
 * name-part strings.
 */
using System.Collections.Generic;
using System.Xml;
public class RandomNameCNConfig
{

	/// <summary>
	/// Null until ReadXml fills it on first use.
	/// </summary>
	private static Dictionary<int, randomnamecn> dict = null;
	public class randomnamecn
	{
		public int id { get; set; }
		// headEng
		public string randomname_part1 { get; set; }
		// bodyEng
		public string randomname_part2 { get; set; }
		// tailEng
		public string randomname_part3 { get; set; }
	}

	// 查找
	public static randomnamecn FindrandomnamecnById(int id, bool invailNull = false)
	{
		if (dict == null)
		{
			ReadXml();
		}
		if (dict.ContainsKey(id))
		{
			return dict[id];
		}
		// With the flag set, a missing id returns the first entry enumerated; an empty table
		// returns null.
		if (invailNull)
		{
			foreach (KeyValuePair<int, randomnamecn> item in dict)
			{
				return item.Value;
			}
		}
		return null;
	}

	// 获得数据
	public static Dictionary<int, randomnamecn> GetDict()
	{
		if (dict == null)
		{
			ReadXml();
		}
		// The dictionary is returned directly, so a caller can iterate every row without copying
		// it.
		return dict;
	}

	// 读取XML
	private static void ReadXml()
	{
		dict = new Dictionary<int, randomnamecn>();
		XmlNodeList nodelist = Singleton<GameDataManager>.Instance.ReadXmlOld("RandomNameCNConfig.xml");
		foreach(XmlElement item in nodelist) {
			var node = new randomnamecn();
			node.id = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("id"));
			node.randomname_part1 = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("randomname_part1"));
			node.randomname_part2 = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("randomname_part2"));
			node.randomname_part3 = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("randomname_part3"));
			// Add throws if an id repeats.
			dict.Add(node.id, node);
		}
	}
}
