/*
 * Shows a player's battle records in an infinite scroll view, filtered by a row of type toggles
 * and loaded ten records at a time. Init decides whose records to fetch: the local login, or the
 * friend data handed over by PersonnalDataUI. GetBattleRecordData then asks ProxyBattleRecord for
 * a page and hands it CreateRecordItem as the callback that rebinds the list. The chosen toggle's
 * 1-based position (select) and the page index (endCount) are shared by the toggle handler, the
 * scroll handler and the request, and both reset when the filter changes. A download-success
 * message is routed to the matching visible row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleLogPanel : UIPagePanel
{
    public DynamicInfinityScrollView BattleLogDy;
    public Transform TogParent;
    public Text FitlterTxt;

    private List<BattleRecord> battleRecords = new List<BattleRecord>();

    /// <summary>
    /// 1-based position of the chosen filter toggle, sent to the proxy as the record type; 1
    /// matches the first toggle that Init turns on.
    /// </summary>
    private int select = 1;
    /// <summary>
    /// Zero-based page index; the request offset is 10 * endCount, so endCount 2 asks from record
    /// 20.
    /// </summary>
    private int endCount = 0;
    /// <summary>
    /// Login uid when viewing own data, empty for another player.
    /// </summary>
    private string uid = string.Empty;
    private string playerID = string.Empty;
    private PersonDataType _perType;
    private MSG.msg_LookPlayerData _friendData;
    private Toggle[] _typetoggles;

    public override void AddListener()
    {
        base.AddListener();
        //指定战报下下来事件
        Messenger.AddListener<string>(MSG_UI.MSG_UI_DOWNLOAD_BATTLE_RECORD_SUCCESS.ToString(), OnDownloadRecordSuccess);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<string>(MSG_UI.MSG_UI_DOWNLOAD_BATTLE_RECORD_SUCCESS.ToString(), OnDownloadRecordSuccess);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // Passing true also collects toggles that sit under an inactive parent.
        _typetoggles = TogParent.GetComponentsInChildren<Toggle>(true);
        if (_typetoggles != null)
        {
            for (int i = 0, count = _typetoggles.Length; i < count; i++)
            {
                Toggle type = _typetoggles[i];
                type.isOn = false;
                // The lambda captures the per-iteration local type, so each listener reports its
                // own toggle.
                _typetoggles[i].onValueChanged.AddListener((isOn) =>
                {
                    Invoke_Type(type, isOn);
                });

                TogParent.gameObject.SetActive(false);
            }
        }
    }

    public override void Init()
    {
        base.Init();
        battleRecords.Clear();
        BattleLogDy.ResetUI();

        endCount = 0;
        // When _baseUI is not a PersonnalDataUI, _friendData and _perType keep whatever values
        // they held before.
        PersonnalDataUI personnalDataUI = _baseUI as PersonnalDataUI;

        if (personnalDataUI != null)
        {
            _friendData = personnalDataUI.GetFriendData;
            _perType = personnalDataUI.GetDataType;
        }

        if (_perType == PersonDataType.ViewOwnInformation)
        {
            playerID = Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id;
            uid = Singleton<ProxyLogin>.Instance.LoginMsg.uid;
        }
        else
        {
            // Another player's records are fetched by player id alone, with an empty uid.
            playerID = _friendData.player_id.ToString();
            uid = string.Empty;
        }

        // The request uses the current select, which Init does not reset, so it may still hold the
        // filter chosen on an earlier opening.
        GetBattleRecordData();

        // Turning the first toggle on fires Invoke_Type only if its value actually changes.
        // Invoke_Type then re-requests when select was not 1, or otherwise just rebinds the cached
        // records.
        _typetoggles[0].isOn = true;
    }

    public void Invoke_Type(Toggle toggle, bool isOn)
    {
        // Only the toggle being switched on acts; the off event of the previously chosen toggle is
        // ignored.
        if (isOn)
        {
            // Position in the toggle array maps to the type: the third toggle gives select 3.
            int index = Array.IndexOf(_typetoggles, toggle);
            if (select != index + 1)
            {
                select = index + 1;
                endCount = 0;

                // The view is cleared before the new filter's first page is requested, so rows of
                // the old filter do not stay on screen.
                BattleLogDy.ResetUI();
                GetBattleRecordData();
            }
            else
            {
                CreateRecordItem();
            }
            TogParent.gameObject.SetActive(false);
            // The filter label copies the text of the toggle's child named Text.
            FitlterTxt.text = toggle.transform.Find("Text").GetComponent<Text>().text;
        }
    }

    public void Invoke_Scroll(Vector2 vec)
    {
        int count = Singleton<ProxyBattleRecord>.Instance.GetRecordCount();

        // Another page is requested only on a downward drag while the cached count equals all
        // pages requested so far, meaning the last page came back full and the next one is not
        // yet pending. A count of 0 does not pass this check.
        if(count == 10 * (endCount + 1) && vec.y < 0)//大于10条记录
        {
            // Example: after the first page endCount is 0; a count of 10 and a downward drag raise
            // it to 1 and request offset 10. Until that page is cached the count stays 10, which
            // no longer equals 20, so repeated drags send nothing.
            endCount++;
            GetBattleRecordData();
        } 
    }

    //发起请求 endcount =0 第一页，1第二页
    private void GetBattleRecordData()
    {
        // CreateRecordItem is handed to the proxy as the callback for this request.
        Singleton<ProxyBattleRecord>.Instance.GetPlayerBattleList(10 * endCount, select, CreateRecordItem, playerID, uid);
    }

    public void Invoke_Fitler()
    {
        TogParent.gameObject.SetActive(true);
    }

    //生成记录
    private void CreateRecordItem()
    {
        // The local list is replaced, not appended to, by what the proxy returns for the current
        // filter, and the scroll view is rebound to it.
        battleRecords = Singleton<ProxyBattleRecord>.Instance.GetBattleRecords(select);
        BattleLogDy.SetDataProvider(battleRecords);
    }

    //某个战报下载成功了
    private void OnDownloadRecordSuccess(string key)
    {
        RecordItem recordItem = GetItemByRecordKey(key);
        if (recordItem != null)
        {
            recordItem.OnDownloadFileOk();
        }
    }

    public RecordItem GetItemByRecordKey(string key)
    {
        // Scans the scroll view's spawned rows and returns the first active one whose record key
        // matches, or null; inactive pooled rows are skipped even if they still hold that key.
        for (int i = 0; i < BattleLogDy.mList_items.Count; i++)
        {
            RecordItem item = BattleLogDy.mList_items[i].GetComponent<RecordItem>();
            if (item != null && item.Data.record_key == key && item.gameObject.activeSelf)
            {
                return item;
            }
        }
        return null;
    }
}
