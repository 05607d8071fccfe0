/*
 * Builds an id-keyed cache of battledata rows from BattleDataConfig.xml the first time any lookup
 * needs it, then serves FindbattledataById and GetDict from that one static dictionary. Both
 * public methods share the rule that a null dictionary means "not loaded" and call ReadXml in that
 * case. ReadXml walks the element list returned by GameDataManager's ReadXmlOld, copies every
 * attribute into a new battledata through GameDataManager's GetInt or GetString, and adds it under
 * its id. No method reloads or clears the cache once it exists.
 */
using System.Text;
using System.Collections.Generic;
using System.Xml;
public class BattleDataConfig
{
	/// <summary>
	/// One row of the file. Each property is filled from the XML attribute with exactly the same
	/// name; text columns go through GetString and the rest through GetInt.
	/// </summary>
	public class battledata
	{
		public int id {get;set;}
		public string remark {get;set;}
		public int figure_id {get;set;}
		public string player_name {get;set;}
		public int avatar_id {get;set;}
		public int avatar_border_id {get;set;}
		public int pedestal_id {get;set;}
		public int artifact_id {get;set;}
		public int back_id {get;set;}
		/// <summary>
		/// Both values are read independently from their own attributes; nothing in this class ties
		/// one to the other.
		/// </summary>
		public int player_hp {get;set;}
		public int player_hp_start {get;set;}
		public int hand_card {get;set;}
		public int cemetery_card {get;set;}
		public int regular_draw {get;set;}
		/// <summary>
		/// First of twenty numbered card_id and card_lv members, each number with one of each. They
		/// are separate properties rather than an array, so code that visits all twenty has to list
		/// them or go through each name.
		/// </summary>
		public int card_id_1 {get;set;}
		public int card_lv_1 {get;set;}
		public int card_id_2 {get;set;}
		public int card_lv_2 {get;set;}
		public int card_id_3 {get;set;}
		public int card_lv_3 {get;set;}
		public int card_id_4 {get;set;}
		public int card_lv_4 {get;set;}
		public int card_id_5 {get;set;}
		public int card_lv_5 {get;set;}
		public int card_id_6 {get;set;}
		public int card_lv_6 {get;set;}
		public int card_id_7 {get;set;}
		public int card_lv_7 {get;set;}
		public int card_id_8 {get;set;}
		public int card_lv_8 {get;set;}
		public int card_id_9 {get;set;}
		public int card_lv_9 {get;set;}
		public int card_id_10 {get;set;}
		public int card_lv_10 {get;set;}
		public int card_id_11 {get;set;}
		public int card_lv_11 {get;set;}
		public int card_id_12 {get;set;}
		public int card_lv_12 {get;set;}
		public int card_id_13 {get;set;}
		public int card_lv_13 {get;set;}
		public int card_id_14 {get;set;}
		public int card_lv_14 {get;set;}
		public int card_id_15 {get;set;}
		public int card_lv_15 {get;set;}
		public int card_id_16 {get;set;}
		public int card_lv_16 {get;set;}
		public int card_id_17 {get;set;}
		public int card_lv_17 {get;set;}
		public int card_id_18 {get;set;}
		public int card_lv_18 {get;set;}
		public int card_id_19 {get;set;}
		public int card_lv_19 {get;set;}
		public int card_id_20 {get;set;}
		public int card_lv_20 {get;set;}
	}

	/// <summary>
	/// Shared cache for both public methods; null until ReadXml runs.
	/// </summary>
	private static Dictionary<int, battledata> dict = null;

	/// <summary>
	/// Holds no state; every member is static, so no instance is needed.
	/// </summary>
	public BattleDataConfig()
	{
	}

	/// <summary>
	/// Looks the id up in the cache, loading it first if needed. With invailNull false, an unknown
	/// id returns null. With it true, an unknown id returns the first entry in enumeration order;
	/// for example, with only id 10 loaded, asking for 99 returns the row for 10. An empty file
	/// yields null in both modes.
	/// </summary>
	public static  battledata FindbattledataById(int id, bool invailNull=false)
	{
		if (dict == null)
		{
			ReadXml();
		}

		// ContainsKey and then the indexer do two lookups, but the indexer cannot throw here
		// because the key was just found.
		if (dict.ContainsKey(id))
		{
			return dict[id];
		}
		else if (invailNull)
		{
			// The loop returns on its first pass, so it serves only to fetch one entry; with no
			// entries it never runs and control reaches the null return.
			foreach (KeyValuePair<int, battledata> item in dict)
			{
				return item.Value;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the live dictionary, not a copy, so changes a caller makes to it are seen by
	/// FindbattledataById too.
	/// </summary>
	public static Dictionary<int, battledata> GetDict()
	{
		if (dict == null)
		{
			ReadXml();
		}

		return dict;
	}

	private static  void ReadXml()
	{
		// Set before any parsing, so a throw during the loop leaves a non-null, partly filled
		// dictionary and the public methods will not try loading again.
		dict = new Dictionary<int, battledata>();

		XmlNodeList list = Singleton<GameDataManager>.Instance.ReadXmlOld("BattleDataConfig.xml");
		// Each node is cast to XmlElement by the foreach; a node of another kind would throw
		// InvalidCastException.
		foreach(XmlElement xmlElement in list)
		{
			battledata item = new battledata();
			// XmlElement.GetAttribute returns an empty string, not null, for an absent attribute,
			// so GetInt and GetString always receive a string for every column.
			item.id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("id"));
			item.remark = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("remark"));
			item.figure_id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("figure_id"));
			item.player_name = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("player_name"));
			item.avatar_id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("avatar_id"));
			item.avatar_border_id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("avatar_border_id"));
			item.pedestal_id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("pedestal_id"));
			item.artifact_id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("artifact_id"));
			item.back_id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("back_id"));
			item.player_hp = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("player_hp"));
			item.player_hp_start = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("player_hp_start"));
			item.hand_card = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("hand_card"));
			item.cemetery_card = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("cemetery_card"));
			item.regular_draw = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("regular_draw"));
			// Attribute names must match the XML exactly, since XML attribute names are
			// case-sensitive; a misspelt name here reads as absent rather than failing.
			item.card_id_1 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_1"));
			item.card_lv_1 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_1"));
			item.card_id_2 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_2"));
			item.card_lv_2 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_2"));
			item.card_id_3 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_3"));
			item.card_lv_3 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_3"));
			item.card_id_4 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_4"));
			item.card_lv_4 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_4"));
			item.card_id_5 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_5"));
			item.card_lv_5 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_5"));
			item.card_id_6 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_6"));
			item.card_lv_6 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_6"));
			item.card_id_7 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_7"));
			item.card_lv_7 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_7"));
			item.card_id_8 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_8"));
			item.card_lv_8 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_8"));
			item.card_id_9 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_9"));
			item.card_lv_9 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_9"));
			item.card_id_10 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_10"));
			item.card_lv_10 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_10"));
			item.card_id_11 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_11"));
			item.card_lv_11 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_11"));
			item.card_id_12 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_12"));
			item.card_lv_12 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_12"));
			item.card_id_13 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_13"));
			item.card_lv_13 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_13"));
			item.card_id_14 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_14"));
			item.card_lv_14 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_14"));
			item.card_id_15 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_15"));
			item.card_lv_15 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_15"));
			item.card_id_16 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_16"));
			item.card_lv_16 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_16"));
			item.card_id_17 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_17"));
			item.card_lv_17 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_17"));
			item.card_id_18 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_18"));
			item.card_lv_18 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_18"));
			item.card_id_19 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_19"));
			item.card_lv_19 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_19"));
			item.card_id_20 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_id_20"));
			item.card_lv_20 = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("card_lv_20"));
			// Dictionary.Add throws ArgumentException if two rows share an id, which stops the
			// load part way.
			dict.Add(item.id, item);
		}
	}
}
