/*
 * Lazily loads system parameter rows, each an id with an int value, from ParameterConfig.xml into
 * a static dictionary. The first call to FindparameterById or GetDict triggers the read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using DG.Tweening;
using System.Net.Sockets;
/// <summary>
/// 系统参数表。对应文件ParameterConfig.xml
/// </summary>
public class ParameterConfig {
	/// <summary>
	/// 系统参数表数据结构
	/// </summary>
	public class parameter
	{
		/// <summary>
		/// 参数ID
		/// </summary>
		public int id { get; set; } 
		/// <summary>
		/// 备注
		/// </summary>
		public string remark { get; set; } 
		/// <summary>
		/// 参数数值
		/// </summary>
		public int value { get; set; } 
	}

	static Dictionary<int,parameter> dict = null;

	/// <summary>
	/// Callers read .value on the result. A missing id gives null, so the result must be checked
	/// before use, unless invailNull substitutes the first enumerated row, whose value then belongs
	/// to a different id.
	/// </summary>
	public static parameter FindparameterById(int id, bool invailNull = false){
		if (dict == null) ReadXml ();

		if (dict.ContainsKey (id)) return dict [id];
		
		if (invailNull) {
            foreach (var item in dict)
            {
				return item.Value;
			}
		}
		
		return null;
		
	}

	public static Dictionary<int,parameter> GetDict()
	{
		if (dict == null) ReadXml ();
		return  dict;
	}

	/// <summary>
	/// Reads the xml.
	/// </summary>
	static void ReadXml()
	{
		dict = new Dictionary<int, parameter>();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.ReadXmlOld("ParameterConfig.xml");
		foreach(XmlElement element in nodeList)
		{
			parameter info = new parameter();
			info.id = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("id"));
			info.remark = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("remark"));
			// value is read as an int. remark is also loaded but plays no part in lookups.
			info.value = Singleton<GameDataManager>.Instance.GetInt(element.GetAttribute("value"));
			dict.Add(info.id,info);
		}
	}
}
