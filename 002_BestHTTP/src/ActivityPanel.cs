/*
 * Builds the activity window: one selectable tab item per activity from ProxyActivity, plus one
 * content panel per activity, with one content panel visible at a time. Init resets the lists and
 * destroys the old children of both parents. OpenPanel then runs UpdateUI, which pools tab items
 * under padparent. For each activity not yet in _hudDic, it also clones a template, chosen by
 * window_temp, under parent. Selecting a tab calls OpenPanelByCall, which shows the matching
 * panel, hides the rest and syncs the toggles. An activity-update message fetches the list again
 * and reruns UpdateUI.
 */
using MSG;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class ActivityPanel : UISinglePanel
{
    public Transform parent;
    public Transform padparent;
    //活动Item
    public GameObject ActivityItem;

    //按钮主界面
    public GameObject HudPicObj;

    //签到界面
    public GameObject SignObj;
    public GameObject TextObj;
    //活动仪中间显示面板
    public GameObject BannerObj;
    public GameObject BannerObj2;
    public GameObject BannerObj3;
    public GameObject ListObj;

    public GameObject WeeklyExemptingObj;


    /// <summary>
    /// Activities shown, in the order ProxyActivity returns them; entry i is bound to tab item i.
    /// </summary>
    List<msg_ActivityData> _datalist = new List<msg_ActivityData>();
    /// <summary>
    /// Pooled tab items; after UpdateUI only the first _datalist.Count of them are active.
    /// </summary>
    List<ActivityItem> _activitylist = new List<ActivityItem>();

    /// <summary>
    /// Content panel clone per activity_id; a key exists only when InitPanelByType found a template
    /// for that activity's window_temp.
    /// </summary>
    Dictionary<uint, GameObject> _hudDic = new Dictionary<uint, GameObject>();


    #region override
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_TASK.MSG_ACTIVITY_TASK_UPDATE.ToString(), RefreshUI);

    }
    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_TASK.MSG_ACTIVITY_TASK_UPDATE.ToString(), RefreshUI);

    }
    public override void OnLoad()
    {
        base.OnLoad();
        gameObject.SetActive(false);
        // These objects are templates cloned by InitPanelByType and CreateOne, so the originals
        // stay hidden in place.
        HudPicObj.SetActive(false);

        SignObj.SetActive(false);
        TextObj.SetActive(false);
        BannerObj.SetActive(false);
        BannerObj2.SetActive(false);
        BannerObj3.SetActive(false);
        ListObj.SetActive(false);
        WeeklyExemptingObj.SetActive(false);

        ActivityItem.SetActive(false);
    }
    public override void Init()
    {
        base.Init();
        Transform root = transform.Find("Root");
        // Pops the root in from 10% scale to full size over 0.25 s with an overshooting ease.
        root.localScale = new Vector3(0.1f, 0.1f, 1f);
        root.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutBack);

        _datalist = Singleton<ProxyActivity>.Instance.getMsgNormallist();
        _activitylist = new List<ActivityItem>();

        // Starts empty, matching the children destroyed just below, so no key refers to a
        // destroyed panel.
        _hudDic = new Dictionary<uint, GameObject>();

        ToolUtils.DestroyChildren(parent);
        ToolUtils.DestroyChildren(padparent);

    }
    public override void OpenPanel(bool forceInit = true)
    {

        base.OpenPanel(forceInit);


        UpdateUI();
    }
    void UpdateUI()
    {
        // Every pooled item is hidden first; the last loop reactivates only those bound to data,
        // so a shorter list leaves the extras hidden.
        for (int i = 0; i < _activitylist.Count; i++)
        {
            _activitylist[i].gameObject.SetActive(false);
        }
        if (_datalist.Count > _activitylist.Count)
        {
            // Grows the pool by the shortfall, e.g. 3 pooled items and 5 activities create 2 more.
            for (int i = 0, count = _datalist.Count - _activitylist.Count; i < count; i++)
            {
                GameObject go = CreateOne();
                ActivityItem itemdata = go.GetComponent<ActivityItem>();
                _activitylist.Add(itemdata);
            }
        }
        for (int i = 0; i < _datalist.Count; i++)
        {
            _activitylist[i].SetData(_datalist[i]);
            _activitylist[i].callback = OpenPanelByCall;
            _activitylist[i].gameObject.SetActive(true);
            // Panels are built once per activity_id, so a refresh rebinds the tabs but keeps the
            // existing panels.
            if (!_hudDic.ContainsKey(_datalist[i].activity_id))
            {
                InitPanelByType(_datalist[i]);
            }

        }
        // After each rebuild the first activity is selected, which replaces any earlier selection.
        if (_datalist != null && _datalist.Count > 0 && _datalist[0] != null)
        {
            OpenPanelByCall(_datalist[0]);
        }

        if (_activitylist.Count > 0)
        {
            _activitylist[0].Toggle.isOn = true;
        }
    }
    GameObject CreateOne()
    {
        var obj = Instantiate<GameObject>(this.ActivityItem);
        ToolUtils.SetParentAndReset(obj.transform, padparent);
        obj.transform.localPosition = Vector3.zero;
        obj.gameObject.SetActive(true);
        return obj;
    }
    void InitPanelByType(msg_ActivityData config)
    {
        GameObject gobj = null;
        // Each branch parses window_temp again, and a non-numeric value makes int.Parse throw. The
        // literals match ActivityUI.WindowTemp. A value other than 3, 4, 5, 6, 7, 10 or 11 creates
        // nothing, so that activity gets no panel and is tried again on the next UpdateUI.
        if (int.Parse(config.window_temp) == 3)//签到
        {
            gobj = Instantiate<GameObject>(SignObj);
            gobj.GetComponent<SignRepeatPanel>().Init(config);
        }
        else if (int.Parse(config.window_temp) == 4)
        {
            gobj = Instantiate<GameObject>(HudPicObj);
        }
        else if (int.Parse(config.window_temp) == 5)//游戏内道具兑换
        {
            gobj = Instantiate<GameObject>(BannerObj2);
            gobj.GetComponent<ActivityTaskPanel>().Init(config);
        }
        else if (int.Parse(config.window_temp) == 10)
        {
            gobj = Instantiate<GameObject>(BannerObj);
            gobj.GetComponent<ActivityTaskPanel>().Init(config);
        }
        else if (int.Parse(config.window_temp) == 7)//精彩活动 充值
        {
            gobj = Instantiate<GameObject>(BannerObj3);
            gobj.GetComponent<ActivityExchangePanel>().Init(config);
        }
        else if (int.Parse(config.window_temp) == 6)
        {
            gobj = Instantiate<GameObject>(ListObj);
            gobj.GetComponent<ActivityListPanel>().Init();
        }
        else if (int.Parse(config.window_temp) == 11)
        {
            gobj = Instantiate<GameObject>(WeeklyExemptingObj);
            gobj.GetComponent<ActivityWeeklyExemptingPanel>().Init(config);
        }
        // New panels start hidden; OpenPanelByCall decides which one shows.
        if (gobj != null)
        {
            ToolUtils.SetParentAndReset(gobj.transform, parent);
            gobj.gameObject.SetActive(false);
            _hudDic.Add(config.activity_id, gobj);
        }


    }
    public void OpenPanelByCall(msg_ActivityData item)
    {
        // Only the panel keyed by item.activity_id is shown; if no key matches, all panels are
        // hidden.
        foreach (uint id in _hudDic.Keys)
        {
            if (item.activity_id == id)
            {
                _hudDic[id].SetActive(true);
            }
            else
            {
                _hudDic[id].SetActive(false);
            }

        }
        for (int i = 0; i < _activitylist.Count; i++)
        {
            // Compares each item's config with item using ==, so only the tab bound to that
            // activity stays on.
            if (_activitylist[i].getConfig == item)
            {
                _activitylist[i].Toggle.isOn = true;
            }
            else
            {
                _activitylist[i].Toggle.isOn = false;
            }
        }
    }

    public override void ClosePanel(bool forceInit = true)
    {

        base.ClosePanel(forceInit);


        // Only the references are dropped here; the next Init destroys the children and starts
        // fresh collections.
        _activitylist.Clear();
        _hudDic.Clear();
    }
    #endregion


    #region updateUI

    void RefreshUI()
    {
        _datalist = Singleton<ProxyActivity>.Instance.getMsgNormallist();
        UpdateUI();
    }
    #endregion


    /// <summary>
    /// Selects the given activity as if its tab had been clicked.
    /// </summary>
    public void Link(msg_ActivityData activity)
    {
        OpenPanelByCall(activity);
    }
}
