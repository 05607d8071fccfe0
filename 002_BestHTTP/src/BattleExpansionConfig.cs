/*
 * Lazily loads BattleExpansionConfig.xml into a static dictionary of battleexpansion rows keyed by
 * id. FindbattleexpansionById and GetDict both call ReadXml while the dictionary is null and
 * afterwards read the cached instance; ReadXml copies each element's attributes through
 * GameDataManager's GetInt and GetString.
 */
using System.Text;
using System.Collections.Generic;
using System.Xml;
public class BattleExpansionConfig
{
	/// <summary>
	/// One row of the file; each property mirrors the attribute of the same name.
	/// </summary>
	public class battleexpansion
	{
		public int id {get;set;}
		public string remark {get;set;}
		public string name {get;set;}
		public string desc {get;set;}
		public string include_battle {get;set;}
		public int open {get;set;}
		public int unlock_lv {get;set;}
		public int tradable {get;set;}
		public string pic {get;set;}
	}

	private static Dictionary<int, battleexpansion> dict = null;

	public BattleExpansionConfig()
	{
	}

	/// <summary>
	/// Unknown ids give null, unless invailNull is true, in which case the first enumerated entry
	/// is returned instead; an empty file still gives null.
	/// </summary>
	public static  battleexpansion FindbattleexpansionById(int id, bool invailNull=false)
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
			foreach (KeyValuePair<int, battleexpansion> item in dict)
			{
				return item.Value;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the cached dictionary itself, so caller edits are visible to later lookups.
	/// </summary>
	public static Dictionary<int, battleexpansion> GetDict()
	{
		if (dict == null)
		{
			ReadXml();
		}

		return dict;
	}

	private static  void ReadXml()
	{
		// Assigned before parsing, so a failure during the loop leaves a partial cache that is not
		// reloaded.
		dict = new Dictionary<int, battleexpansion>();

		XmlNodeList list = Singleton<GameDataManager>.Instance.ReadXmlOld("BattleExpansionConfig.xml");
		foreach(XmlElement xmlElement in list)
		{
			battleexpansion item = new battleexpansion();
			item.id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("id"));
			item.remark = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("remark"));
			item.name = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("name"));
			item.desc = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("desc"));
			item.include_battle = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("include_battle"));
			item.open = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("open"));
			item.unlock_lv = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("unlock_lv"));
			item.tradable = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("tradable"));
			item.pic = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("pic"));
			// A repeated id makes Add throw ArgumentException.
			dict.Add(item.id, item);
		}
	}
}
