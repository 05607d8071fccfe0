/*
 * Loads daily sign rows from DailySignConfig.xml into a static dictionary keyed by id on the first
 * FinddailysignById or GetDict call, and reuses it afterwards.
 */
using System.Collections.Generic;
using System.Xml;

public class DailySignConfig
{
	/// <summary>
	/// award_item and award_money are both read through GetString, so award_money holds text rather
	/// than a number.
	/// </summary>
	public class dailysign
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
	
		public string name
		{
			get;
			set;
		}
	
		public string award_item
		{
			get;
			set;
		}
	
		public string award_money
		{
			get;
			set;
		}
	}


	private static Dictionary<int, DailySignConfig.dailysign> dict = null;

	/// <summary>
	/// Returns null for an unknown id, unless invailNull is true; then it returns the first
	/// enumerated entry, if any exists.
	/// </summary>
	public static DailySignConfig.dailysign FinddailysignById(int id, bool invailNull = false)
	{
		if (DailySignConfig.dict == null)
		{
			DailySignConfig.ReadXml();
		}
		if (DailySignConfig.dict.ContainsKey(id))
		{
			return DailySignConfig.dict[id];
		}
		if (invailNull)
		{
			foreach (KeyValuePair<int, DailySignConfig.dailysign> current in DailySignConfig.dict)
			{
				return current.Value;
			}
		}
		return null;
	}
	public static Dictionary<int, DailySignConfig.dailysign> GetDict()
	{
		if (DailySignConfig.dict == null)
		{
			DailySignConfig.ReadXml();
		}
		return DailySignConfig.dict;
	}
	private static void ReadXml()
	{
		DailySignConfig.dict = new Dictionary<int, DailySignConfig.dailysign>();



    	XmlNodeList xnl = Singleton<GameDataManager>.Instance.ReadXmlOld("DailySignConfig.xml");

		foreach (XmlElement xe in xnl)
		{
			DailySignConfig.dailysign dailysign = new DailySignConfig.dailysign();
			dailysign.id = Singleton<GameDataManager>.Instance.GetInt(xe.GetAttribute("id"));
			dailysign.remark = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("remark"));
			dailysign.name = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("name"));
			dailysign.award_item = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_item"));
			dailysign.award_money = Singleton<GameDataManager>.Instance.GetString(xe.GetAttribute("award_money"));
			// Add throws on a repeated id, which leaves the partly filled dictionary assigned and
			// never reloaded.
			DailySignConfig.dict.Add(dailysign.id, dailysign);
		}
	}
}
