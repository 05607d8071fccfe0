/*
 * Loads prompt texts from PromptConfig.xml into a static dictionary keyed by id, reading it once
 * on the first call to FindpromptById or GetDict. Each row holds a remark and a description
 * string.
 */
using System.Collections.Generic;
using System.Xml;
public class PromptConfig
{

	/// <summary>
	/// Null until ReadXml fills it on first use.
	/// </summary>
	private static Dictionary<int, prompt> dict = null;
	public class prompt
	{
		public int id { get; set; }
		// 备注
		public string remark { get; set; }
		// 描述
		public string desc { get; set; }
	}

	// 查找
	public static prompt FindpromptById(int id, bool invailNull = false)
	{
		if (dict == null)
		{
			ReadXml();
		}
		if (dict.ContainsKey(id))
		{
			return dict[id];
		}
		// If the flag is set, a missing id falls back to the first entry enumerated; an empty
		// table still yields null.
		if (invailNull)
		{
			foreach (KeyValuePair<int, prompt> item in dict)
			{
				return item.Value;
			}
		}
		return null;
	}

	// 获得数据
	public static Dictionary<int, prompt> GetDict()
	{
		if (dict == null)
		{
			ReadXml();
		}
		// The returned dictionary is shared, not copied.
		return dict;
	}

	// 读取XML
	private static void ReadXml()
	{
		dict = new Dictionary<int, prompt>();
		XmlNodeList nodelist = Singleton<GameDataManager>.Instance.ReadXmlOld("PromptConfig.xml");
		foreach(XmlElement item in nodelist) {
			var node = new prompt();
			node.id = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("id"));
			node.remark = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("remark"));
			node.desc = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("desc"));
			// Add throws on a duplicate id.
			dict.Add(node.id, node);
		}
	}
}
