/*
 * Lazily reads BattleSceneConfig.xml into a static id-keyed dictionary of battlescene rows;
 * FindbattlesceneById and GetDict both load it on first call and then share the cached instance.
 */
using System.Text;
using System.Collections.Generic;
using System.Xml;
public class BattleSceneConfig
{
	/// <summary>
	/// One row; each property takes the attribute of the same name.
	/// </summary>
	public class battlescene
	{
		public int id {get;set;}
		public string remark {get;set;}
		public int battle_scene_id {get;set;}
		public int InFixScene {get;set;}
		public string scene_model {get;set;}
	}

	private static Dictionary<int, battlescene> dict = null;

	public BattleSceneConfig()
	{
	}

	/// <summary>
	/// Unknown ids return null, or with invailNull true the first enumerated entry; an empty file
	/// gives null.
	/// </summary>
	public static  battlescene FindbattlesceneById(int id, bool invailNull=false)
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
			foreach (KeyValuePair<int, battlescene> item in dict)
			{
				return item.Value;
			}
		}

		return null;
	}

	public static Dictionary<int, battlescene> GetDict()
	{
		if (dict == null)
		{
			ReadXml();
		}

		return dict;
	}

	private static  void ReadXml()
	{
		// Made non-null before parsing, so a failed load is not retried.
		dict = new Dictionary<int, battlescene>();

		XmlNodeList list = Singleton<GameDataManager>.Instance.ReadXmlOld("BattleSceneConfig.xml");
		foreach(XmlElement xmlElement in list)
		{
			battlescene item = new battlescene();
			item.id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("id"));
			item.remark = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("remark"));
			item.battle_scene_id = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("battle_scene_id"));
			item.InFixScene = Singleton<GameDataManager>.Instance.GetInt(xmlElement.GetAttribute("InFixScene"));
			item.scene_model = Singleton<GameDataManager>.Instance.GetString(xmlElement.GetAttribute("scene_model"));
			// A repeated id makes Add throw ArgumentException.
			dict.Add(item.id, item);
		}
	}
}
