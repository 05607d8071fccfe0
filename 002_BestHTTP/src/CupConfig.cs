/*
 * Builds an id-keyed table of cup rows from CupConfig.xml the first time FindcupById or GetDict is
 * called, then serves both from the same static dictionary. ReadXml turns each XML element into a
 * cup, taking every property from the attribute of the same name, and adds it under its id.
 */
using System.Collections.Generic;
using System.Xml;

public class CupConfig
{
	/// <summary>
	/// One cup row of 21 properties. Thirteen are read through GetInt and eight are kept as the
	/// strings GetString returns, so iConParam, CupConditions and the three reward fields are held
	/// as unparsed text.
	/// </summary>
	public class cup
	{
		
		public int id
		{
			get;
			set;
		}
	
		public string CupName
		{
			get;
			set;
		}
	
		public string remark
		{
			get;
			set;
		}
	
		public string CupConditions
		{
			get;
			set;
		}
	
		public int iSort
		{
			get;
			set;
		}
	
		public int iType
		{
			get;
			set;
		}
	
		public int ShowValue
		{
			get;
			set;
		}
	
		public int iQuality
		{
			get;
			set;
		}
	
		public int iConType
		{
			get;
			set;
		}
	
		public string iConParam
		{
			get;
			set;
		}
	
		public int iConValue
		{
			get;
			set;
		}
	
		public string i_Reward
		{
			get;
			set;
		}
	
		public string m_Reward
		{
			get;
			set;
		}
	
		public string Reward
		{
			get;
			set;
		}
	
		public int iAwardCupPoint
		{
			get;
			set;
		}
	
		public string Cupicon
		{
			get;
			set;
		}
	
		public int Group
		{
			get;
			set;
		}
	
		public int GroupSort
		{
			get;
			set;
		}
	
		public int Hidden
		{
			get;
			set;
		}
	
		public int Dialogs
		{
			get;
			set;
		}
	
		public int Auto_updating
		{
			get;
			set;
		}
	}


	/// <summary>
	/// Null means the table is not yet loaded; this is the only flag the public methods check.
	/// </summary>
	private static Dictionary<int, CupConfig.cup> dict = null;

	/// <summary>
	/// Falls back to the first enumerated cup only when id is absent and invailNull is true. For
	/// example, FindcupById(5, true) on a table that lacks 5 but holds 1 and 7 returns one of
	/// those, while FindcupById(5) returns null.
	/// </summary>
	public static CupConfig.cup FindcupById(int id, bool invailNull = false)
	{
		if (CupConfig.dict == null)
		{
			CupConfig.ReadXml();
		}
		if (CupConfig.dict.ContainsKey(id))
		{
			return CupConfig.dict[id];
		}
		if (invailNull)
		{
			foreach (KeyValuePair<int, CupConfig.cup> current in CupConfig.dict)
			{
				return current.Value;
			}
		}
		return null;
	}
	public static Dictionary<int, CupConfig.cup> GetDict()
	{
		if (CupConfig.dict == null)
		{
			CupConfig.ReadXml();
		}
		return CupConfig.dict;
	}
	private static void ReadXml()
	{
		// Set before the read, so an exception midway keeps the rows added so far and prevents any
		// reload.
		CupConfig.dict = new Dictionary<int, CupConfig.cup>();



    	XmlNodeList xnl = Singleton<GameDataManager>.Instance.ReadXmlOld("CupConfig.xml");

		// The foreach casts each node to XmlElement, so a non-element node throws
		// InvalidCastException.
		foreach (XmlElement xe in xnl)
		{
			CupConfig.cup cup = new CupConfig.cup();
			cup.id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
			cup.CupName = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("CupName"));
			cup.remark = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
			cup.CupConditions = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("CupConditions"));
			cup.iSort = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("iSort"));
			cup.iType = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("iType"));
			cup.ShowValue = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("ShowValue"));
			cup.iQuality = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("iQuality"));
			cup.iConType = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("iConType"));
			cup.iConParam = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("iConParam"));
			cup.iConValue = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("iConValue"));
			cup.i_Reward = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("i_Reward"));
			cup.m_Reward = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("m_Reward"));
			cup.Reward = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("Reward"));
			cup.iAwardCupPoint = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("iAwardCupPoint"));
			cup.Cupicon = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("Cupicon"));
			cup.Group = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("Group"));
			cup.GroupSort = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("GroupSort"));
			cup.Hidden = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("Hidden"));
			cup.Dialogs = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("Dialogs"));
			cup.Auto_updating = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("Auto_updating"));
			CupConfig.dict.Add(cup.id, cup);
		}
	}
}
