/*
 * Loads effect resource settings from ResFxConfig.xml into a static dictionary keyed by id, on the
 * first call to FindresfxById or GetDict. Each row holds a name, an integer lifetime, a
 * random-rotation value, a rotation value and a description.
 */
using System.Collections.Generic;
using System.Xml;
public class ResFxConfig
{

	/// <summary>
	/// Null until first use; ReadXml fills it once.
	/// </summary>
	private static Dictionary<int, resfx> dict = null;
	public class resfx
	{
		public int id { get; set; }
		// 名称
		public string name { get; set; }
		// 生命周期
		public int lift_time { get; set; }
		// 是否随机朝向
		public int random_rot { get; set; }
		// 旋转管理
		public int rot_value { get; set; }
		// 描述
		public string descript { get; set; }
	}

	// 查找
	public static resfx FindresfxById(int id)
	{
		// Has no fallback flag: a missing id always returns null.
		if (dict == null)
		{
			ReadXml();
		}
		if (dict.ContainsKey(id))
		{
			return dict[id];
		}
		return null;
	}

	// 获得数据
	public static Dictionary<int, resfx> GetDict()
	{
		if (dict == null)
		{
			ReadXml();
		}
		// Returns the shared dictionary, not a copy.
		return dict;
	}

	// 读取XML
	private static void ReadXml()
	{
		dict = new Dictionary<int, resfx>();
		XmlNodeList nodelist = Singleton<GameDataManager>.Instance.ReadXmlOld("ResFxConfig.xml");
		foreach(XmlElement item in nodelist) {
			var node = new resfx();
			node.id = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("id"));
			node.name = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("name"));
			node.lift_time = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("lift_time"));
			node.random_rot = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("random_rot"));
			node.rot_value = Singleton<GameDataManager>.Instance.GetInt(item.GetAttribute("rot_value"));
			node.descript = Singleton<GameDataManager>.Instance.GetString(item.GetAttribute("descript"));
			// Add throws on a repeated id.
			dict.Add(node.id, node);
		}
	}
}
