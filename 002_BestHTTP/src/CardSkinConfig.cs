/*
 * Keeps skin rows from CardSkinConfig.xml in a static dictionary keyed by id, loaded by ReadXml
 * the first time FindcardskinById or GetDict runs. Later calls reuse it. GetDict returns that same
 * object, so changes made through it affect lookups.
 */
using System.Collections.Generic;
using System.Xml;

public class CardSkinConfig
{
	public class cardskin
	{
		
		public int id
		{
			get;
			set;
		}
	
		public string name
		{
			get;
			set;
		}
	
		public string desc
		{
			get;
			set;
		}
	
		public int belong
		{
			get;
			set;
		}
	
		public string related
		{
			get;
			set;
		}
	
		public int get_type
		{
			get;
			set;
		}
	
		public string skin_card_pic
		{
			get;
			set;
		}
	
		public int skin_model
		{
			get;
			set;
		}
	}


	private static Dictionary<int, CardSkinConfig.cardskin> dict = null;

	/// <summary>
	/// A missing id yields null, unless invailNull is true and the table has entries; then the
	/// first enumerated row comes back.
	/// </summary>
	public static CardSkinConfig.cardskin FindcardskinById(int id, bool invailNull = false)
	{
		if (CardSkinConfig.dict == null)
		{
			CardSkinConfig.ReadXml();
		}
		if (CardSkinConfig.dict.ContainsKey(id))
		{
			return CardSkinConfig.dict[id];
		}
		if (invailNull)
		{
			foreach (KeyValuePair<int, CardSkinConfig.cardskin> current in CardSkinConfig.dict)
			{
				return current.Value;
			}
		}
		return null;
	}
	public static Dictionary<int, CardSkinConfig.cardskin> GetDict()
	{
		if (CardSkinConfig.dict == null)
		{
			CardSkinConfig.ReadXml();
		}
		return CardSkinConfig.dict;
	}
	private static void ReadXml()
	{
		// Assigned before parsing, so a failed read is not retried, because the null check in the
		// public methods no longer fires.
		CardSkinConfig.dict = new Dictionary<int, CardSkinConfig.cardskin>();



    	XmlNodeList xnl = Singleton<GameDataManager>.Instance.ReadXmlOld("CardSkinConfig.xml");

		foreach (XmlElement xe in xnl)
		{
			CardSkinConfig.cardskin cardskin = new CardSkinConfig.cardskin();
			cardskin.id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
			cardskin.name = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("name"));
			cardskin.desc = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("desc"));
			cardskin.belong = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("belong"));
			cardskin.related = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("related"));
			cardskin.get_type = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("get_type"));
			cardskin.skin_card_pic = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("skin_card_pic"));
			cardskin.skin_model = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("skin_model"));
			// A duplicate id makes Add throw, which ends the load.
			CardSkinConfig.dict.Add(cardskin.id, cardskin);
		}
	}
}
