/*
 * Shows the player's battle records in a scroll view, ten per request, with a filter for record
 * type chosen by toggles. Init clears the view and asks the proxy for the first page. The proxy
 * then calls CreateRecordItem, which takes the proxy's record list for the current type. Scrolling
 * down fetches the next page only when the last page was full. When a record file finishes
 * downloading, the event's key finds the visible RecordItem that should load it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankRecordUI : BaseUI
{
    #region Inspect

    public DynamicInfinityScrollView BatRecDy;
    public Transform TogParent;
    public Text FitlterTxt;

    #endregion

    #region Private Varibles

    List<BattleRecord> battleRecords = new List<BattleRecord>();
    /// <summary>
    /// Page counter. Requests use the offset 10*endCount, so 0 means the first ten records.
    /// </summary>
    int endCount = 0;

    private Toggle[] _typetoggles;

    /// <summary>
    /// The current filter is the toggle's index plus one, so the first toggle means type 1.
    /// </summary>
    private int select = 1;

    #endregion

    #region Methods

    public override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener<string>(MSG_UI.MSG_UI_DOWNLOAD_BATTLE_RECORD_SUCCESS.ToString(), OnDownloadRecordSuccess);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();

        Messenger.RemoveListener<string>(MSG_UI.MSG_UI_DOWNLOAD_BATTLE_RECORD_SUCCESS.ToString(), OnDownloadRecordSuccess);
    }

    public override void Init()
    {
        base.Init();

        battleRecords.Clear();
        BatRecDy.ResetUI();
        endCount = 0;
        // Requests records from offset 0 for the current type. CreateRecordItem is the callback.
        // The player id is passed in both id arguments.
        ProxyBattleRecord.Instance.GetPlayerBattleList(10 * endCount, select, CreateRecordItem, ProxyLogin.Instance.GetDbPlayerData().player_id, ProxyLogin.Instance.GetDbPlayerData().player_id);

        // Turning on the first toggle runs Invoke_Type. When select is already 1, that only
        // rebuilds from the proxy's list, hides the filter panel and sets the filter label.
        _typetoggles[0].isOn = true;
    }

    void CreateRecordItem()
    {
        // Replaces the local list with the proxy's list for the type and hands it to the scroll
        // view.
        this.battleRecords = ProxyBattleRecord.Instance.GetBattleRecords(select);
        BatRecDy.SetDataProvider(this.battleRecords);
    }

    public override void OnLoad()
    {
        base.OnLoad();

        // Inactive toggles are included because the filter panel is hidden.
        _typetoggles = TogParent.GetComponentsInChildren<Toggle>(true);

        if (_typetoggles != null)
        {
            for (int i = 0, len = _typetoggles.Length; i < len; i++)
            {
                Toggle toggle = _typetoggles[i];
                toggle.isOn = false;

                // Captures the per-iteration local so each listener passes its own toggle.
                _typetoggles[i].onValueChanged.AddListener((bool isOn) => { Invoke_Type(toggle, isOn); });

                // Hidden on each pass, so the panel starts closed until Invoke_Fitler opens it.
                TogParent.gameObject.SetActive(false);
            }
        }
    }

    public void Invoke_Scroll(Vector2 vec)
    {
        int num = ProxyBattleRecord.Instance.GetRecordCount();
        // The next page is fetched only on a downward scroll and when the count fills every page
        // requested so far, meaning the last page arrived and was full.
        if (num == 10 * (endCount + 1) && vec.y < 0)
        {
            endCount = endCount + 1;
            ProxyBattleRecord.Instance.GetPlayerBattleList(10 * endCount, select, CreateRecordItem, ProxyLogin.Instance.GetDbPlayerData().player_id, ProxyLogin.Instance.GetDbPlayerData().player_id);
        }
    }

    public void Invoke_Fitler()
    {
        TogParent.gameObject.SetActive(true);
    }

    public void Invoke_Type(Toggle toggle, bool isOn)
    {
        if (isOn)
        {
            // Maps the toggle's position to the record type. For example, the third toggle gives
            // type 3.
            int index = System.Array.IndexOf(_typetoggles, toggle);
            if (select != index + 1)
            {
                select = index + 1;
                endCount = 0;
                // A new type restarts paging from offset 0 and clears the view before the request.
                // Choosing the same type again only rebuilds from what the proxy already holds.
                BatRecDy.ResetUI();
                ProxyBattleRecord.Instance.GetPlayerBattleList(10 * endCount, select, CreateRecordItem, ProxyLogin.Instance.GetDbPlayerData().player_id, ProxyLogin.Instance.GetDbPlayerData().player_id);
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

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    private void OnDownloadRecordSuccess(string key)
    {
        RecordItem item = GetItemByRecordKey(key);
        if (item != null)
        {
            item.OnDownloadFileOk();
        }
    }

    /// <summary>
    /// 根据cs下载回调 找到相应的RecordItem 以便加载数据
    /// </summary>
    public RecordItem GetItemByRecordKey(string key)
    {
        // Only active items with a matching record key count. The first match is returned, and
        // null when none matches.
        for (int i = 0; i < BatRecDy.mList_items.Count; i++)
        {
            RecordItem item = BatRecDy.mList_items[i].GetComponent<RecordItem>();
            if (item != null)
            {
                if (item.Data.record_key == key)
                {
                    if (item.gameObject.activeSelf)
                    {
                        return item;
                    }
                }
            }
        }
        return null;
    }

    #endregion


}
