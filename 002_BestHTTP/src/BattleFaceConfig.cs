/*
 * Caches the rows of BattleFaceConfig.xml in a static dictionary keyed by id, filled by ReadXml on
 * the first call to FindbattlefaceById or GetDict and reused afterwards.
 */
using System.Text;
using System.Collections.Generic;
using System.Xml;
public class BattleFaceConfig
{
	/// <summary>
	/// One row; properties take the attributes of the same name, all text except id.
	/// </summary>
	public class battleface
	{
		public int id {get;set;}
		public string remark {get;set;}
		public string PicPath1 {get;set;}
		public string PicPath2 {get;set;}
		public string AnimName {get;set;}
		public string Text {get;set;}
	}

	private static Dictionary<int, battleface> dict = null;

	public BattleFaceConfig()
	{
	}

	/// <summary>
	/// Missing ids give null, or with invailNull true the first enumerated entry; an empty file
	/// gives null either way.
	/// </summary>
	public static  battleface FindbattlefaceById(int id, bool invailNull=false)
	{
		if (dict == null)
		{
			ReadXml();
		}

		if (dict.ContainsKey(id))
		{
			return dict[id];
		}
		else if (invailNull)
		{
			foreach (KeyValuePair<int, battleface> item in dict)
			{
				return item.Value;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the live cache, not a copy.
	/// </summary>
	public static Dictionary<int, battleface> GetDict()
	{
		if (dict == null)
		{
			ReadXml();
		}

		return dict;
	}

	private static  void ReadXml()
	{
		dict = new Dictionary<int, battleface>();

		// The cache was already made non-null above, so a throw here leaves it partly filled and
		// it is not reloaded.
		XmlNodeList list = Singleton<GameDataManager>.Instance.ReadXmlOld("BattleFaceConfig.xml");
		foreach(XmlElement xmlElement in list)
		{
			battleface item = new battleface();
			item.id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("id"));
			item.remark = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("remark"));
			item.PicPath1 = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("PicPath1"));
			item.PicPath2 = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("PicPath2"));
			item.AnimName = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("AnimName"));
			item.Text = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("Text"));
			// Add throws ArgumentException on a duplicate id.
			dict.Add(item.id, item);
		}
	}
}
