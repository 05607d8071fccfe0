/*
 * Keeps the player's GameData and reads XML config tables. Awake builds default data, stamps it
 * with the device identifier and calls Load, which adopts a saved file only when its key matches
 * and writes the defaults out when no file exists. Save serializes gameData through the shared
 * XmlSaver. Config reads prefer XML text already held by ResourcesManager's loader and fall back
 * to Resources under config/.
 */
using System.Xml;
using System;
using UnityEngine;


/// <summary>
/// 玩家数据管理器
/// </summary>

public class GameDataManager : Singleton<GameDataManager>
{
    public GameData gameData;
    public bool test1;
    public bool debugChannel;
    private string dataFileName = "tankyWarData.dat";
    public void Awake()
    {
        gameData = new GameData();
        // The key must be set before Load, which compares it with the saved file's key; a mismatch
        // keeps the fresh defaults and writes nothing.
        gameData.key = SystemInfo.deviceUniqueIdentifier;
        Load();

    }

    private XmlSaver xs = new XmlSaver();
    /// <summary>
    /// 表格 Xml
    /// </summary>
    public XmlNodeList ReadXmlOld(string path)
    {

        string content = null;
        if (Singleton<ResourcesManager>.Instance.ResourceLoader.XmlLoader.AllXmlDatas.ContainsKey(path))
        {
            content = Singleton<ResourcesManager>.Instance.ResourceLoader.XmlLoader.AllXmlDatas[path];
        }
        if (content == null)
        {
            content = Resources.Load("config/" + path.Replace(".xml", string.Empty)).ToString();
        }

        return GetNode(path, content);
    }

    public XmlNodeList GetNode(string path, string xmlContent)
    {

        XmlDocument xmlDocument = new XmlDocument();
        // With no resolver, external resources referenced by the XML are not fetched while
        // loading.
        xmlDocument.XmlResolver = null;
        xmlDocument.LoadXml(xmlContent);
        if (xmlDocument.HasChildNodes)
        {
            // The root element must be named after the path without .xml, for example hero for
            // hero.xml; its children are returned.
            XmlNodeList nodeList = xmlDocument.SelectSingleNode(path.Replace(".xml", string.Empty)).ChildNodes;
            return nodeList;
        }
        return null;
    }

    public int GetInt(string str)
    {
        // Empty text yields -1 instead of reaching int.Parse.
        if (str.Equals(string.Empty))
        {
            return -1;
        }
        return int.Parse(str);
    }

    public float GetFloat(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return 0f;
        }
        return float.Parse(str);
    }

    public string GetString(string str)
    {
        return str;
    }


    public void Save()
    {
        string dataPath = GetDataPath() + "/" + dataFileName;
        string value = xs.SerializeObject(gameData, typeof(GameData));
        xs.CreateXML(dataPath, value);
    }

    public void Load()
    {
        string dataPath = GetDataPath() + "/" + dataFileName;

        if (xs.hasFile(dataPath))
        {
            string xmlContent = xs.LoadXML(dataPath);
            GameData gd = xs.DeserializeObject(xmlContent, typeof(GameData)) as GameData;
            if (gd.key == gameData.key)
            { 
                this.gameData = gd;
            }

        }
        else
        {
            if (gameData != null)
            {
                Save();
            }

        }
    }

    private string GetDataPath()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Drops the last five characters, then everything from the last '/', and adds
            // /Documents: /x/App.app/Data becomes /x/App.app, then /x, then /x/Documents.
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            return path + "/Documents";
        }
        else
            return Application.dataPath;


    }



}
