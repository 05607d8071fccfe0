/*
 * Builds a static table of localized text keyed by string, loaded lazily on first use.
 * FindlanguageById and GetDict call ReadXml while the table is null, and Get turns a miss into an
 * empty string. ReadXml is public, and each call replaces the table with a fresh one read from the
 * node list GameDataManager returns for LanguageResManager's LanguageName and LanguageTxt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using DG.Tweening;
using System.Net.Sockets;
/// <summary>
/// 多语言表。对应文件LanguageConfig.xml
/// </summary>
public class LanguageConfig {
	/// <summary>
	/// 多语言表数据结构
	/// </summary>
	public class language
	{
		/// <summary>
		/// 关键字
		/// </summary>
		public string Key { get; set; } 
		/// <summary>
		/// 文字
		/// </summary>
		public string Text { get; set; } 
	}

	static language _temp = null;
	static Dictionary<string, language> dict = null;

	public static language FindlanguageById(string key, bool invailNull = false){
		if (dict == null) ReadXml ();

		// A null key makes ContainsKey throw ArgumentNullException.
		if (dict.ContainsKey (key)) return dict [key];
		
		// With invailNull set, a miss returns the first entry the enumeration yields; on an empty
		// table the loop never runs and the method returns null.
		if (invailNull) {
            foreach (var item in dict)
            {
				return item.Value;
			}
		}
		
		return null;
		
	}
	public static string Get(string key)
	{
        // _temp is static, so it keeps the result of the most recent Get call between calls.
        _temp = FindlanguageById(key);
        if (_temp != null)
        {
           return _temp.Text;
           
        }			
		return string.Empty;		
	}


	public static Dictionary<string,language> GetDict()
	{
		if (dict == null) ReadXml ();
		return  dict;
	}

	/// <summary>
	/// Reads the xml.
	/// </summary>
	public static void ReadXml()
	{
		dict = new Dictionary<string, language>();
		Singleton<LanguageResManager>.Instance.None();
        XmlNodeList nodeList = Singleton<GameDataManager>.Instance.GetNode(Singleton<LanguageResManager>.Instance.LanguageName,Singleton<LanguageResManager>.Instance.LanguageTxt);
		foreach(XmlElement element in nodeList)
		{
			language info = new language();
			info.Key = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("key"));
			info.Text = Singleton<GameDataManager>.Instance.GetString(element.GetAttribute("text"));
			// A repeated key makes Add throw, which stops the load at that element.
			dict.Add(info.Key,info);
		}
	}
}
