/*
 * Loads every config XML text from the hot-update config bundle into a name-to-text map, which
 * GetXml searches. InitLoad must run before GetXml can return anything. It resets the map and
 * leaves it empty unless HotManager reports a hot copy, local resources are not forced, and the
 * bundle file exists and loads.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public partial class XmlLoader : Loader
{
    private Dictionary<string, string> _allXmlDatas;

    public Dictionary<string, string> AllXmlDatas
    {
        get
        {
            return _allXmlDatas;
        }
    }

    public override void Init()
    {
        base.Init();
    }

    public override void InitLoad()
    {
        base.InitLoad();
        // Recreated on each InitLoad, so entries from an earlier load are dropped.
        _allXmlDatas = new Dictionary<string, string>();
        _allXmlDatas.Clear();
        string text = "Bundles/" + LanteBex_Bootstrap.PlatformType.ToString() + "/resources/config/config.unity3d";
        if (!Singleton<HotManager>.Instance.NeedLoadCatch("resources/config/config.unity3d"))
        {
            return;
        }
        if (UnitySingleton<LanteBex_Bootstrap>.Instance.UseLocalResource)
        {
            return;
        }

        string text2 = Application.persistentDataPath + "/" + text;
        if (!File.Exists(text2))
        {
            return;
        }
        // A bundle already registered for this path is reused rather than loaded a second time,
        // and a newly loaded one is registered.
        AssetBundle assetBundle = this.GetAssetBundle(text2);
        if (assetBundle == null)
        {
            assetBundle = AssetBundle.LoadFromFile(text2);
        }
        if (assetBundle == null)
        {
            return;
        }
        this.AddAssetBundle(assetBundle, text2);
        Object[] array = assetBundle.LoadAllAssets();
        for (int i = 0; i < array.Length; i++)
        {
            string text3 = array[i].ToString();
            // The key comes from the asset's second CRLF-separated line with the angle brackets
            // removed. Example: a text whose second line is <ItemConfig> is stored under
            // ItemConfig.xml. A text with no CRLF is skipped, and a later text with the same key
            // overwrites the earlier one.
            string[] array2 = text3.Split(new string[]
            {
                "\r\n"
            }, System.StringSplitOptions.None);
            if (array2 != null && array2.Length > 1)
            {
                string text4 = array2[1].Replace("<", string.Empty).Replace(">", string.Empty) + ".xml";
                if (!_allXmlDatas.ContainsKey(text4))
                {
                    _allXmlDatas.Add(text4, string.Empty);
                }
                _allXmlDatas[text4] = text3;
            }
        }
    }

    public string GetXml(string name)
    {
        if (_allXmlDatas == null)
        {
            return string.Empty;
        }
        string value;
        // Lookup order is the exact name, then the name plus .xml, then the first key that
        // contains name in dictionary enumeration order. If nothing matches, the result is an
        // empty string.
        if (_allXmlDatas.TryGetValue(name, out value) || _allXmlDatas.TryGetValue(name + ".xml", out value))
        {
            return value;
        }
        foreach (KeyValuePair<string, string> keyValuePair in _allXmlDatas)
        {
            if (keyValuePair.Key.Contains(name))
            {
                return keyValuePair.Value;
            }
        }
        return string.Empty;
    }
}
