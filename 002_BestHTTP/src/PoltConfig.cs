/*
 * Loads the plot table from an XML file chosen by the player's language setting and keeps it in a
 * static dictionary keyed by id. Loading is lazy: the first call to FindpoltById or GetDict finds
 * dict null and runs ReadXml, and every later call reuses that same dictionary. ReadXml turns each
 * XML element into a polt, converting its attributes through GameDataManager's GetInt, GetFloat
 * and GetString. The language is read only at that first load, so a later change of language
 * leaves the already loaded table in place.
 */
using System.Collections.Generic;
using System.Xml;
public class PoltConfig
{

	/// <summary>
	/// Null until the first load; after ReadXml it holds every row, and nothing in this class
	/// clears or reloads it.
	/// </summary>
	private static Dictionary<int, polt> dict = null;
	/// <summary>
	/// One row of the table; each property is filled from the XML attribute of the same name.
	/// </summary>
	public class polt
	{
		public int id { get; set; }
		// 备注3
		public string remark3 { get; set; }
		// 备注
		public string remark { get; set; }
		// 指令
		public string command { get; set; }
		// 参数1
		public string arg1 { get; set; }
		// 参数2
		public string arg2 { get; set; }
		// 参数3
		public string arg3 { get; set; }
		// 参数4
		public string arg4 { get; set; }
		// 参数5
		public string arg5 { get; set; }
		// x
		public float arg_x { get; set; }
		// y
		public float arg_y { get; set; }
		// z
		public float arg_z { get; set; }
		// x
		public float scale_x { get; set; }
		// y
		public float scale_y { get; set; }
		// z
		public float scale_z { get; set; }
		// 指令延迟时间
		public float execute_time { get; set; }
		// 指令占用时间
		public float occupy_time { get; set; }
		// 声音文件
		public string voice { get; set; }
		// 字幕
		public string text { get; set; }
		// 备注
		public string remark2 { get; set; }
	}

	// 查找
	public static polt FindpoltById(int id, bool invailNull = false)
	{
		// Loads the table on first use, so a lookup never sees an unloaded dictionary.
		if (dict == null)
		{
			ReadXml();
		}
		if (dict.ContainsKey(id))
		{
			return dict[id];
		}
		// With the flag set, a missing id falls back to whichever entry the dictionary enumerates
		// first; if the table is empty the loop does not run and null is returned.
		if (invailNull)
		{
			foreach (KeyValuePair<int, polt> item in dict)
			{
				return item.Value;
			}
		}
		return null;
	}

	// 获得数据
	public static Dictionary<int, polt> GetDict()
	{
		// Returns the shared dictionary itself, so a caller that adds or removes entries changes
		// what FindpoltById returns afterwards.
		if (dict == null)
		{
			ReadXml();
		}
		return dict;
	}

	// 读取XML
	private static void ReadXml()
	{
		dict = new Dictionary<int, polt>();
		// The file name comes from GetPoltByLanguageStr, given the base name "PoltConfig" and the
		// language stored in the user's quality settings at this moment.
		XmlNodeList nodelist = Singleton<GameDataManager>.Instance.ReadXmlOld(Singleton<LanguageResManager>.Instance.GetPoltByLanguageStr("PoltConfig", Singleton<ProxyUser>.Instance.QualitySettingData.Language));
		// The foreach casts each node to XmlElement, so the list must hold only elements.
		foreach(XmlElement item in nodelist) {
			var node = new polt();
			node.id = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("id"));
			node.remark3 = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("remark3"));
			node.remark = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("remark"));
			node.command = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("command"));
			node.arg1 = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("arg1"));
			node.arg2 = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("arg2"));
			node.arg3 = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("arg3"));
			node.arg4 = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("arg4"));
			node.arg5 = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("arg5"));
			node.arg_x = Singleton<GameDataManager>.Instance.GetFloat(item.GetAttribute("arg_x"));
			node.arg_y = Singleton<GameDataManager>.Instance.GetFloat(item.GetAttribute("arg_y"));
			node.arg_z = Singleton<GameDataManager>.Instance.GetFloat(item.GetAttribute("arg_z"));
			node.scale_x = Singleton<GameDataManager>.Instance.GetFloat(item.GetAttribute("scale_x"));
			node.scale_y = Singleton<GameDataManager>.Instance.GetFloat(item.GetAttribute("scale_y"));
			node.scale_z = Singleton<GameDataManager>.Instance.GetFloat(item.GetAttribute("scale_z"));
			node.execute_time = Singleton<GameDataManager>.Instance.GetFloat(item.GetAttribute("execute_time"));
			node.occupy_time = Singleton<GameDataManager>.Instance.GetFloat(item.GetAttribute("occupy_time"));
			node.voice = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("voice"));
			node.text = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("text"));
			node.remark2 = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("remark2"));
			// Dictionary.Add throws on a repeated id, so every id in the file must be unique.
			dict.Add(node.id, node);
		}
	}
}
