/*
 * Loads the rows of BattleAiConfig.xml into a static dictionary keyed by each row's id and answers
 * lookups from it. Loading is lazy: FindbattleaiById and GetDict both call ReadXml the first time
 * either is used, and every later call reads the same cached instance. ReadXml turns each XML
 * element into a battleai by passing its attributes through GameDataManager's GetInt and
 * GetString.
 */
using System.Text;
using System.Collections.Generic;
using System.Xml;
public class BattleAiConfig
{
	/// <summary>
	/// Plain data holder for one XML row; each property takes the attribute of the same name.
	/// </summary>
	public class battleai
	{
		public int id {get;set;}
		public string remark {get;set;}
		public int ai_id {get;set;}
		public int camp {get;set;}
		public int row {get;set;}
		public int ai_type {get;set;}
		public int use_id {get;set;}
		public int pos_x {get;set;}
		public int pos_y {get;set;}
		public int target_pos_x {get;set;}
		public int target_pos_y {get;set;}
	}

	/// <summary>
	/// Stays null until the first lookup.
	/// </summary>
	private static Dictionary<int, battleai> dict = null;

	public BattleAiConfig()
	{
	}

	/// <summary>
	/// A missing id gives null when invailNull is false. When it is true, a missing id gives the
	/// first entry the dictionary enumerates, or null if the file had no rows; with ids 3 and 7
	/// loaded, asking for 5 returns one of those two rows.
	/// </summary>
	public static  battleai FindbattleaiById(int id, bool invailNull=false)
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
			foreach (KeyValuePair<int, battleai> item in dict)
			{
				return item.Value;
			}
		}

		return null;
	}

	public static Dictionary<int, battleai> GetDict()
	{
		if (dict == null)
		{
			ReadXml();
		}

		return dict;
	}

	private static  void ReadXml()
	{
		// Assigned before the loop, so if reading fails part way the dictionary stays non-null and
		// partly filled, and ReadXml is not called again.
		dict = new Dictionary<int, battleai>();

		XmlNodeList list = Singleton<GameDataManager>.Instance.ReadXmlOld("BattleAiConfig.xml");
		foreach(XmlElement xmlElement in list)
		{
			battleai item = new battleai();
			item.id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("id"));
			item.remark = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("remark"));
			item.ai_id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("ai_id"));
			item.camp = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("camp"));
			item.row = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("row"));
			item.ai_type = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("ai_type"));
			item.use_id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("use_id"));
			item.pos_x = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("pos_x"));
			item.pos_y = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("pos_y"));
			item.target_pos_x = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("target_pos_x"));
			item.target_pos_y = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("target_pos_y"));
			dict.Add(item.id, item);
		}
	}
}
