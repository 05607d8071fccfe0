/*
 * Loads deck rows from CardDeckConfig.xml into a static dictionary keyed by id and answers lookups
 * from it. The first call to FindcarddeckById or GetDict runs ReadXml, which walks the node list
 * from ReadXmlOld, builds one carddeck per element and adds it under its id. After that the
 * dictionary is reused and the file is not read again. Both public methods share that one static
 * dictionary, so they can be called in any order.
 */
using System.Collections.Generic;
using System.Xml;

public class CardDeckConfig
{
	/// <summary>
	/// One deck row. ReadXml fills each property from the element attribute with the same spelling,
	/// so renaming a property here also means changing the matching attribute string in ReadXml.
	/// The ints come through GetInt and the texts through GetString.
	/// </summary>
	public class carddeck
	{
		
		public int id
		{
			get;
			set;
		}
	
		public string remark
		{
			get;
			set;
		}
	
		public string deck_name
		{
			get;
			set;
		}
	
		public string desc
		{
			get;
			set;
		}
	
		public string pic
		{
			get;
			set;
		}
	
		public int card_back_id
		{
			get;
			set;
		}
	
		public int player_lv
		{
			get;
			set;
		}
	
		/// <summary>
		/// Twenty numbered slots start here, each a card_id_n paired with the card_lv_n of the same
		/// n. ReadXml reads all twenty pairs for every element, so adding a twenty-first slot needs
		/// a new property pair here and two new lines there.
		/// </summary>
		public int card_id_1
		{
			get;
			set;
		}
	
		public int card_lv_1
		{
			get;
			set;
		}
	
		public int card_id_2
		{
			get;
			set;
		}
	
		public int card_lv_2
		{
			get;
			set;
		}
	
		public int card_id_3
		{
			get;
			set;
		}
	
		public int card_lv_3
		{
			get;
			set;
		}
	
		public int card_id_4
		{
			get;
			set;
		}
	
		public int card_lv_4
		{
			get;
			set;
		}
	
		public int card_id_5
		{
			get;
			set;
		}
	
		public int card_lv_5
		{
			get;
			set;
		}
	
		public int card_id_6
		{
			get;
			set;
		}
	
		public int card_lv_6
		{
			get;
			set;
		}
	
		public int card_id_7
		{
			get;
			set;
		}
	
		public int card_lv_7
		{
			get;
			set;
		}
	
		public int card_id_8
		{
			get;
			set;
		}
	
		public int card_lv_8
		{
			get;
			set;
		}
	
		public int card_id_9
		{
			get;
			set;
		}
	
		public int card_lv_9
		{
			get;
			set;
		}
	
		public int card_id_10
		{
			get;
			set;
		}
	
		public int card_lv_10
		{
			get;
			set;
		}
	
		public int card_id_11
		{
			get;
			set;
		}
	
		public int card_lv_11
		{
			get;
			set;
		}
	
		public int card_id_12
		{
			get;
			set;
		}
	
		public int card_lv_12
		{
			get;
			set;
		}
	
		public int card_id_13
		{
			get;
			set;
		}
	
		public int card_lv_13
		{
			get;
			set;
		}
	
		public int card_id_14
		{
			get;
			set;
		}
	
		public int card_lv_14
		{
			get;
			set;
		}
	
		public int card_id_15
		{
			get;
			set;
		}
	
		public int card_lv_15
		{
			get;
			set;
		}
	
		public int card_id_16
		{
			get;
			set;
		}
	
		public int card_lv_16
		{
			get;
			set;
		}
	
		public int card_id_17
		{
			get;
			set;
		}
	
		public int card_lv_17
		{
			get;
			set;
		}
	
		public int card_id_18
		{
			get;
			set;
		}
	
		public int card_lv_18
		{
			get;
			set;
		}
	
		public int card_id_19
		{
			get;
			set;
		}
	
		public int card_lv_19
		{
			get;
			set;
		}
	
		public int card_id_20
		{
			get;
			set;
		}
	
		public int card_lv_20
		{
			get;
			set;
		}
	}


	/// <summary>
	/// Null until the first lookup, when ReadXml replaces it with a filled dictionary. Being
	/// non-null is the only sign that loading happened, so once it is set nothing reads the file
	/// again.
	/// </summary>
	private static Dictionary<int, CardDeckConfig.carddeck> dict = null;

	/// <summary>
	/// Returns the row stored under id, loading the table first if needed. When id is absent and
	/// invailNull is true, the loop returns the first entry the dictionary enumerates instead. For
	/// example, asking for 999 in a table holding ids 1 and 2 yields one of those rows. With an
	/// empty table, or with invailNull false, the result is null, so callers must check it.
	/// </summary>
	public static CardDeckConfig.carddeck FindcarddeckById(int id, bool invailNull = false)
	{
		if (CardDeckConfig.dict == null)
		{
			CardDeckConfig.ReadXml();
		}
		if (CardDeckConfig.dict.ContainsKey(id))
		{
			return CardDeckConfig.dict[id];
		}
		if (invailNull)
		{
			// The loop body returns at once, so at most one entry is visited. The foreach only
			// serves to fetch some element without knowing a key.
			foreach (KeyValuePair<int, CardDeckConfig.carddeck> current in CardDeckConfig.dict)
			{
				return current.Value;
			}
		}
		return null;
	}
	/// <summary>
	/// Returns the shared dictionary itself, loading it on first use. Any entry a caller adds or
	/// removes is seen by later FindcarddeckById calls.
	/// </summary>
	public static Dictionary<int, CardDeckConfig.carddeck> GetDict()
	{
		if (CardDeckConfig.dict == null)
		{
			CardDeckConfig.ReadXml();
		}
		return CardDeckConfig.dict;
	}
	private static void ReadXml()
	{
		// The field is assigned before any element is read. If ReadXmlOld or a later step throws,
		// dict stays non-null with whatever rows were already added, and later calls do not retry
		// the load.
		CardDeckConfig.dict = new Dictionary<int, CardDeckConfig.carddeck>();



    	XmlNodeList xnl = Singleton<GameDataManager>.Instance.ReadXmlOld("CardDeckConfig.xml");

		// The foreach casts each node to XmlElement, so a node of any other kind in the list
		// raises InvalidCastException.
		foreach (XmlElement xe in xnl)
		{
			CardDeckConfig.carddeck carddeck = new CardDeckConfig.carddeck();
			carddeck.id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
			carddeck.remark = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
			carddeck.deck_name = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("deck_name"));
			carddeck.desc = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("desc"));
			carddeck.pic = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("pic"));
			carddeck.card_back_id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_back_id"));
			carddeck.player_lv = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("player_lv"));
			carddeck.card_id_1 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_1"));
			carddeck.card_lv_1 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_1"));
			carddeck.card_id_2 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_2"));
			carddeck.card_lv_2 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_2"));
			carddeck.card_id_3 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_3"));
			carddeck.card_lv_3 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_3"));
			carddeck.card_id_4 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_4"));
			carddeck.card_lv_4 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_4"));
			carddeck.card_id_5 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_5"));
			carddeck.card_lv_5 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_5"));
			carddeck.card_id_6 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_6"));
			carddeck.card_lv_6 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_6"));
			carddeck.card_id_7 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_7"));
			carddeck.card_lv_7 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_7"));
			carddeck.card_id_8 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_8"));
			carddeck.card_lv_8 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_8"));
			carddeck.card_id_9 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_9"));
			carddeck.card_lv_9 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_9"));
			carddeck.card_id_10 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_10"));
			carddeck.card_lv_10 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_10"));
			carddeck.card_id_11 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_11"));
			carddeck.card_lv_11 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_11"));
			carddeck.card_id_12 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_12"));
			carddeck.card_lv_12 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_12"));
			carddeck.card_id_13 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_13"));
			carddeck.card_lv_13 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_13"));
			carddeck.card_id_14 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_14"));
			carddeck.card_lv_14 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_14"));
			carddeck.card_id_15 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_15"));
			carddeck.card_lv_15 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_15"));
			carddeck.card_id_16 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_16"));
			carddeck.card_lv_16 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_16"));
			carddeck.card_id_17 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_17"));
			carddeck.card_lv_17 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_17"));
			carddeck.card_id_18 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_18"));
			carddeck.card_lv_18 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_18"));
			carddeck.card_id_19 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_19"));
			carddeck.card_lv_19 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_19"));
			carddeck.card_id_20 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_id_20"));
			carddeck.card_lv_20 = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("card_lv_20"));
			// Dictionary.Add throws ArgumentException when two elements share an id. That ends the
			// load at this row and passes the exception to whoever called FindcarddeckById or
			// GetDict.
			CardDeckConfig.dict.Add(carddeck.id, carddeck);
		}
	}
}
