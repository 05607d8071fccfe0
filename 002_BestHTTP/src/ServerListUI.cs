/*
 * Builds the server selection screen from ProxyLogin's server list, the last server used, and the
 * player's existing characters. Init reads that data. OnLoadServerList then sorts the servers into
 * owned, recommended and all buckets and creates one tab toggle for each non-empty bucket.
 * UpdateUI selects the first tab and shows the last server. Each tab feeds its bucket to the
 * scroll view through ToggleChanged, which looks the bucket up by its display name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 服务器列表面板
/// </summary>
public class ServerListUI : BaseUI
{
    public GameObject TabToggleObj;
    public ToggleGroup TabToggleGroup;
    public GameObject serverListPanel;
    public GameObject serverLeftPanel;
    public GameObject serversPanel;
    public Transform lastLoginSeverParent;
    public Text lastLoginSever;
    public DynamicInfinityScrollView severDy;

    private Server lastServerList;
    private List<Server> allserverList = new List<Server>();

    private List<Toggle> _toggles = new List<Toggle>();
    private Dictionary<string, List<Server>> serverDict = new Dictionary<string, List<Server>>();
    private List<DBPlayerData> DBPlayerDatas = new List<DBPlayerData>();
    public override void Init()
    {
        base.Init();

        ToolUtils.DestroyChildren(serverLeftPanel.transform);
        TabToggleObj.gameObject.SetActive(false);
        allserverList = Singleton<ProxyLogin>.Instance.ServerListMsg.server_list;
        lastServerList = Singleton<ProxyLogin>.Instance.GetLastServerData();
        if (Singleton<ProxyLogin>.Instance.LoginMsg != null)
        {
            DBPlayerDatas = Singleton<ProxyLogin>.Instance.LoginMsg.player_data;
        }

        // With no servers the method stops before any tab exists, so UpdateUI, which indexes
        // _toggles[0], is not reached.
        if (allserverList.Count <= 0)
        {
            return;
        }
        OnLoadServerList();
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    private void OnLoadServerList()
    {

        serverDict.Clear();
        _toggles.Clear();
        List<string> DBIP = new List<string>();

        serverDict.Add(TextUtil.Ownedserver, new List<Server>());
        serverDict.Add(TextUtil.Recommendationsever, new List<Server>());
        // The all bucket is the very list held by ProxyLogin, not a copy, and it is never empty
        // once Init reaches this point.
        serverDict.Add(TextUtil.Allserver, allserverList);

        foreach (DBPlayerData item in DBPlayerDatas)
        {
            DBIP.Add(item.server_id);
        }
        // Example: a character on server_id "s2", with servers s1 (recommend "0") and s2
        // (recommend "1"), gives owned [s2], recommended [s2] and all [s1, s2], so three tabs are
        // built.
        foreach (Server serverItem in allserverList)
        {
            if (DBIP.Contains(serverItem.server_id))
            {
                serverDict[TextUtil.Ownedserver].Add(serverItem);
            }
            if (serverItem.recommend != "0")
            {
                serverDict[TextUtil.Recommendationsever].Add(serverItem);
            }
        }
        foreach (KeyValuePair<string, List<Server>> serverItem in serverDict)
        {

            if (serverItem.Value != null && serverItem.Value.Count != 0)
            {
                GameObject item = ToolUtils.AddChild(TabToggleGroup.gameObject, TabToggleObj);
                item.SetActive(true);
                Toggle toggle = item.GetComponent<Toggle>();
                _toggles.Add(toggle);
                toggle.isOn = false;
                item.transform.Find("Text").GetComponent<Text>().text = serverItem.Key;
                item.transform.Find("Normal/Text (1)").GetComponent<Text>().text = serverItem.Key;
                // Each foreach iteration has its own serverItem, so every lambda keeps the key of
                // the tab it was built for.
                toggle.onValueChanged.AddListener((bool isOn) =>
                {
                    ToggleChanged(serverItem.Key, isOn);
                });
            }
        }
    }
    public override void UpdateUI()
    {
        base.UpdateUI();

        // Turning the first tab on fires its listener. The loop below also calls ToggleChanged
        // directly for the first non-empty bucket.
        _toggles[0].isOn = true;

        foreach (KeyValuePair<string, List<Server>> serverItem in serverDict)
        {
            if (serverItem.Value != null && serverItem.Value.Count != 0)
            {
                ToggleChanged(serverItem.Key, true);
                break;
            }
        }
        if (lastServerList == null)
        {
            lastLoginSeverParent.gameObject.SetActive(false);
        }
        else
        {
            lastLoginSeverParent.gameObject.SetActive(true);
            lastLoginSever.text = lastServerList.name;
        }
    }
    public void ToggleChanged(string severname, bool isOn)
    {
        if (isOn)
        {
            severDy.SetDataProvider(serverDict[severname]);
        }
    }
}
