/*
 * Loads BattleGridConfig.xml on first use into a static dictionary of battlegrid rows keyed by id,
 * and answers FindbattlegridById and GetDict from it. Both public methods call ReadXml only while
 * the dictionary is null; ReadXml reads each element's attributes through GameDataManager's GetInt
 * and GetString.
 */
using System.Text;
using System.Collections.Generic;
using System.Xml;
public class BattleGridConfig
{
	/// <summary>
	/// One row; properties mirror the attributes of the same names.
	/// </summary>
	public class battlegrid
	{
		public int id {get;set;}
		/// <summary>
		/// Only id is a key; scene_id, column and row are not indexed, so finding rows by them
		/// means scanning the values from GetDict.
		/// </summary>
		public int scene_id {get;set;}
		public string remark {get;set;}
		public int column {get;set;}
		public int row {get;set;}
		public int grid_type {get;set;}
		public string pram_list {get;set;}
		public int can_move {get;set;}
		public int can_atk {get;set;}
		public int ai_position_worth {get;set;}
		public int ai_atk_worth_1 {get;set;}
		public int ai_atk_worth_2 {get;set;}
		public int ai_atk_worth_3 {get;set;}
	}

	private static Dictionary<int, battlegrid> dict = null;

	public BattleGridConfig()
	{
	}

	/// <summary>
	/// An unknown id gives null, or with invailNull true the first entry the dictionary enumerates;
	/// an empty file gives null in both cases.
	/// </summary>
	public static  battlegrid FindbattlegridById(int id, bool invailNull=false)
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
			foreach (KeyValuePair<int, battlegrid> item in dict)
			{
				return item.Value;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the live dictionary, so a caller's edits change what later lookups see.
	/// </summary>
	public static Dictionary<int, battlegrid> GetDict()
	{
		if (dict == null)
		{
			ReadXml();
		}

		return dict;
	}

	private static  void ReadXml()
	{
		// Created before parsing, so a failure part way leaves a partial cache that the null
		// checks will not replace.
		dict = new Dictionary<int, battlegrid>();

		XmlNodeList list = Singleton<GameDataManager>.Instance.ReadXmlOld("BattleGridConfig.xml");
		foreach(XmlElement xmlElement in list)
		{
			battlegrid item = new battlegrid();
			item.id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("id"));
			item.scene_id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("scene_id"));
			item.remark = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("remark"));
			item.column = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("column"));
			item.row = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("row"));
			item.grid_type = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("grid_type"));
			item.pram_list = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("pram_list"));
			item.can_move = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("can_move"));
			item.can_atk = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("can_atk"));
			item.ai_position_worth = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("ai_position_worth"));
			item.ai_atk_worth_1 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("ai_atk_worth_1"));
			item.ai_atk_worth_2 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("ai_atk_worth_2"));
			item.ai_atk_worth_3 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("ai_atk_worth_3"));
			// Add throws ArgumentException if two rows share an id.
			dict.Add(item.id, item);
		}
	}
}
