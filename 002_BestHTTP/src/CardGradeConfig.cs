/*
 * Reads CardGradeConfig.xml once into a static id-keyed dictionary and answers lookups from it.
 * FindcardgradeById and GetDict both run ReadXml while the dictionary is still null. Whichever of
 * them runs first does the load, and both then share the same table.
 */
using System.Collections.Generic;
using System.Xml;

public class CardGradeConfig
{
	/// <summary>
	/// One grade row. ReadXml fills every property from the attribute with the identical name: ten
	/// through GetInt, and the five eat_item texts through GetString with no further parsing.
	/// </summary>
	public class cardgrade
	{
		
		public int id
		{
			get;
			set;
		}
	
		public int show_money
		{
			get;
			set;
		}
	
		public int deck_num
		{
			get;
			set;
		}
	
		public int deal_money_limit
		{
			get;
			set;
		}
	
		public int publicity_time
		{
			get;
			set;
		}
	
		public string eat_item1
		{
			get;
			set;
		}
	
		public string eat_item2
		{
			get;
			set;
		}
	
		public string eat_item3
		{
			get;
			set;
		}
	
		public string eat_item4
		{
			get;
			set;
		}
	
		public string eat_item5
		{
			get;
			set;
		}
	
		public int power_base
		{
			get;
			set;
		}
	
		public int power_grade
		{
			get;
			set;
		}
	
		public int card_sales_cost
		{
			get;
			set;
		}
	
		public int initial_money
		{
			get;
			set;
		}
	
		public int deal_money_up_limit
		{
			get;
			set;
		}
	}


	private static Dictionary<int, CardGradeConfig.cardgrade> dict = null;

	/// <summary>
	/// When id is missing and invailNull is true, this returns the first entry the dictionary
	/// enumerates. A caller can therefore get a row whose id differs from the one asked for, so
	/// check the returned id if that matters.
	/// </summary>
	public static CardGradeConfig.cardgrade FindcardgradeById(int id, bool invailNull = false)
	{
		if (CardGradeConfig.dict == null)
		{
			CardGradeConfig.ReadXml();
		}
		if (CardGradeConfig.dict.ContainsKey(id))
		{
			return CardGradeConfig.dict[id];
		}
		if (invailNull)
		{
			foreach (KeyValuePair<int, CardGradeConfig.cardgrade> current in CardGradeConfig.dict)
			{
				return current.Value;
			}
		}
		return null;
	}
	public static Dictionary<int, CardGradeConfig.cardgrade> GetDict()
	{
		if (CardGradeConfig.dict == null)
		{
			CardGradeConfig.ReadXml();
		}
		return CardGradeConfig.dict;
	}
	private static void ReadXml()
	{
		// Replaces the field before reading. An exception during the read leaves this partly
		// filled dictionary in place for every later call.
		CardGradeConfig.dict = new Dictionary<int, CardGradeConfig.cardgrade>();



    	XmlNodeList xnl = Singleton<GameDataManager>.Instance.ReadXmlOld("CardGradeConfig.xml");

		foreach (XmlElement xe in xnl)
		{
			CardGradeConfig.cardgrade cardgrade = new CardGradeConfig.cardgrade();
			cardgrade.id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
			cardgrade.show_money = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("show_money"));
			cardgrade.deck_num = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("deck_num"));
			cardgrade.deal_money_limit = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("deal_money_limit"));
			cardgrade.publicity_time = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("publicity_time"));
			cardgrade.eat_item1 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("eat_item1"));
			cardgrade.eat_item2 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("eat_item2"));
			cardgrade.eat_item3 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("eat_item3"));
			cardgrade.eat_item4 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("eat_item4"));
			cardgrade.eat_item5 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("eat_item5"));
			cardgrade.power_base = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("power_base"));
			cardgrade.power_grade = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("power_grade"));
			cardgrade.card_sales_cost = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_sales_cost"));
			cardgrade.initial_money = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("initial_money"));
			cardgrade.deal_money_up_limit = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("deal_money_up_limit"));
			// Add throws on a second element with an existing id, so ids in the file must be
			// distinct.
			CardGradeConfig.dict.Add(cardgrade.id, cardgrade);
		}
	}
}
