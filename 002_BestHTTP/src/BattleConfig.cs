/*
 * Reads BattleConfig.xml once, on first demand, into a static id-keyed dictionary of battle
 * records and serves every lookup from that cache. FindbattleById and GetDict each trigger ReadXml
 * while the dictionary is still null, then use the shared instance. ReadXml builds one battle per
 * XML element, converting attributes through GameDataManager's GetInt for numeric properties and
 * GetString for text ones.
 */
using System.Text;
using System.Collections.Generic;
using System.Xml;
public class BattleConfig
{
	/// <summary>
	/// One row of the file. The numbered need_star and star_award properties are separate members
	/// filled one by one, not a collection, so code that walks them must name each.
	/// </summary>
	public class battle
	{
		public int id {get;set;}
		public string remark {get;set;}
		public string name {get;set;}
		public string desc {get;set;}
		public int show_order {get;set;}
		public int unlock {get;set;}
		public string parameter {get;set;}
		public string award_item {get;set;}
		public string award_money {get;set;}
		public int need_star_1 {get;set;}
		public string star_award_1 {get;set;}
		public int need_star_2 {get;set;}
		public string star_award_2 {get;set;}
		public int need_star_3 {get;set;}
		public string star_award_3 {get;set;}
		public int expansion_id {get;set;}
		public string include_stage {get;set;}
		public string pic {get;set;}
		public string lock_pic {get;set;}
		public int type {get;set;}
	}

	/// <summary>
	/// Shared by both public methods; null means not yet loaded.
	/// </summary>
	private static Dictionary<int, battle> dict = null;

	/// <summary>
	/// Holds no state; every member is static, so lookups need no instance.
	/// </summary>
	public BattleConfig()
	{
	}

	/// <summary>
	/// Returns the row with this id. When the id is absent, invailNull set to true falls back to
	/// whichever entry enumeration yields first, so the caller gets some row instead of null unless
	/// the file was empty.
	/// </summary>
	public static  battle FindbattleById(int id, bool invailNull=false)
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
			// Returns on the first pass; an empty dictionary skips the loop and reaches the null
			// return.
			foreach (KeyValuePair<int, battle> item in dict)
			{
				return item.Value;
			}
		}

		return null;
	}

	/// <summary>
	/// Hands out the cached dictionary itself, so entries a caller adds or removes are what
	/// FindbattleById sees afterwards.
	/// </summary>
	public static Dictionary<int, battle> GetDict()
	{
		if (dict == null)
		{
			ReadXml();
		}

		return dict;
	}

	private static  void ReadXml()
	{
		// Assigned before parsing, so the null checks above stop calling ReadXml even if parsing
		// throws part way.
		dict = new Dictionary<int, battle>();

		XmlNodeList list = Singleton<GameDataManager>.Instance.ReadXmlOld("BattleConfig.xml");
		// The foreach casts each node to XmlElement, so a node of any other kind in the list
		// throws InvalidCastException.
		foreach(XmlElement xmlElement in list)
		{
			battle item = new battle();
			item.id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("id"));
			item.remark = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("remark"));
			item.name = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("name"));
			item.desc = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("desc"));
			item.show_order = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("show_order"));
			item.unlock = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("unlock"));
			item.parameter = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("parameter"));
			item.award_item = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("award_item"));
			item.award_money = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("award_money"));
			item.need_star_1 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("need_star_1"));
			item.star_award_1 = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("star_award_1"));
			item.need_star_2 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("need_star_2"));
			item.star_award_2 = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("star_award_2"));
			item.need_star_3 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("need_star_3"));
			item.star_award_3 = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("star_award_3"));
			item.expansion_id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("expansion_id"));
			item.include_stage = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("include_stage"));
			item.pic = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("pic"));
			item.lock_pic = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("lock_pic"));
			item.type = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("type"));
			// Dictionary.Add throws ArgumentException on a repeated id, so every row's id must be
			// unique within the file.
			dict.Add(item.id, item);
		}
	}
}
