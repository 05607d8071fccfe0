/*
 * Lazily loads rows from CardExpConfig.xml into a static dictionary keyed by id, filled on the
 * first FindcardexpById or GetDict call and reused afterwards. Looking up a missing id gives null,
 * or, with invailNull set, the first enumerated entry.
 */
using System.Collections.Generic;
using System.Xml;

public class CardExpConfig
{
	/// <summary>
	/// The five grade_need_item texts are stored as GetString returns them and are not parsed here.
	/// Only id, grade_need_money and summoner_exp go through GetInt.
	/// </summary>
	public class cardexp
	{
		
		public int id
		{
			get;
			set;
		}
	
		public string grade_need_item1
		{
			get;
			set;
		}
	
		public string grade_need_item2
		{
			get;
			set;
		}
	
		public string grade_need_item3
		{
			get;
			set;
		}
	
		public string grade_need_item4
		{
			get;
			set;
		}
	
		public string grade_need_item5
		{
			get;
			set;
		}
	
		public int grade_need_money
		{
			get;
			set;
		}
	
		public int summoner_exp
		{
			get;
			set;
		}
	}


	private static Dictionary<int, CardExpConfig.cardexp> dict = null;

	public static CardExpConfig.cardexp FindcardexpById(int id, bool invailNull = false)
	{
		if (CardExpConfig.dict == null)
		{
			CardExpConfig.ReadXml();
		}
		if (CardExpConfig.dict.ContainsKey(id))
		{
			return CardExpConfig.dict[id];
		}
		if (invailNull)
		{
			foreach (KeyValuePair<int, CardExpConfig.cardexp> current in CardExpConfig.dict)
			{
				return current.Value;
			}
		}
		return null;
	}
	public static Dictionary<int, CardExpConfig.cardexp> GetDict()
	{
		if (CardExpConfig.dict == null)
		{
			CardExpConfig.ReadXml();
		}
		return CardExpConfig.dict;
	}
	private static void ReadXml()
	{
		// Set before reading, so a throw partway through leaves a partial table that is never
		// reloaded.
		CardExpConfig.dict = new Dictionary<int, CardExpConfig.cardexp>();



    	XmlNodeList xnl = Singleton<GameDataManager>.Instance.ReadXmlOld("CardExpConfig.xml");

		foreach (XmlElement xe in xnl)
		{
			CardExpConfig.cardexp cardexp = new CardExpConfig.cardexp();
			cardexp.id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
			cardexp.grade_need_item1 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("grade_need_item1"));
			cardexp.grade_need_item2 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("grade_need_item2"));
			cardexp.grade_need_item3 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("grade_need_item3"));
			cardexp.grade_need_item4 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("grade_need_item4"));
			cardexp.grade_need_item5 = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("grade_need_item5"));
			cardexp.grade_need_money = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("grade_need_money"));
			cardexp.summoner_exp = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("summoner_exp"));
			// A repeated id makes Add throw, which stops the load at that element.
			CardExpConfig.dict.Add(cardexp.id, cardexp);
		}
	}
}
