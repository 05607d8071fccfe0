/*
 * Loads the plot table from the fixed file PoltConfig_tw.xml into a static dictionary keyed by id,
 * with the same fields as PoltConfig. The first call to Findpolt_twById or GetDict runs ReadXml,
 * and later calls reuse the result. ReadXml builds one polt_tw per XML element, converting each
 * attribute through GameDataManager's GetInt, GetFloat and GetString.
 */
using System.Collections.Generic;
using System.Xml;
public class PoltConfig_tw
{

	/// <summary>
	/// Null until first use; afterwards it holds every row, and nothing here reloads it.
	/// </summary>
	private static Dictionary<int, polt_tw> dict = null;
	/// <summary>
	/// One row of the table, mirroring the attributes of one XML element.
	/// </summary>
	public class polt_tw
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
	public static polt_tw Findpolt_twById(int id, bool invailNull = false)
	{
		// Loads the table on first use.
		if (dict == null)
		{
			ReadXml();
		}
		if (dict.ContainsKey(id))
		{
			return dict[id];
		}
		// When the flag is set and the id is missing, the first entry found by enumeration is
		// returned instead; with an empty table the result is still null.
		if (invailNull)
		{
			foreach (KeyValuePair<int, polt_tw> item in dict)
			{
				return item.Value;
			}
		}
		return null;
	}

	// 获得数据
	public static Dictionary<int, polt_tw> GetDict()
	{
		// Returns the live shared dictionary, so changes made through it are seen by
		// Findpolt_twById.
		if (dict == null)
		{
			ReadXml();
		}
		return dict;
	}

	// 读取XML
	private static void ReadXml()
	{
		dict = new Dictionary<int, polt_tw>();
		// A fixed file name, independent of the language setting.
		XmlNodeList nodelist = Singleton<GameDataManager>.Instance.ReadXmlOld("PoltConfig_tw.xml");
		// The foreach cast to XmlElement requires that every node in the list be an element.
		foreach(XmlElement item in nodelist) {
			var node = new polt_tw();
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
			// Add throws if an id repeats, so ids in the file must be distinct.
			dict.Add(node.id, node);
		}
	}
}
