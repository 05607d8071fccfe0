/*
 * Shows one activity's content: date range, description, background, and a scrolling list. The
 * list holds task rows, or online-time sign rows when the activity type is ONLINE. ActivityPanel
 * clones this panel and calls Init, which stores the activity, subscribes to update messages and
 * opens the panel. UpdateUI sets the static parts, calls RefreshUI and resets the matching scroll
 * view, while later update messages rerun only RefreshUI. The file also holds OnlineItemData, the
 * row data for online lists, and ActivityUI, the window that hosts ActivityPanel and the activity
 * enums.
 */
using MSG;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActivityTaskPanel : UISinglePanel
{
    public Text titleTime;

    public Text Content;

    public Text Count;

    public DynamicInfinityScrollView MainTaskSV;

    public DynamicInfinityScrollView MainOnlineSV;


    public Image Background;

    public Text title;

    /// <summary>
    /// Set by Init and read by every update method, so Init has to run before OpenPanel.
    /// </summary>
    msg_ActivityData _activitydata;
    List<msg_ActTaskConfig> _datalist = new List<msg_ActTaskConfig>();
    #region OVERRIDE
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_TASK.MSG_UI_ACTIVITY_TASK_UPDATE.ToString(), RefreshUI);
        Messenger.AddListener(MSG_UI.MSG_UI_ONLINE.ToString(), RefreshReward);
    }
    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_TASK.MSG_UI_ACTIVITY_TASK_UPDATE.ToString(), RefreshUI);
        Messenger.RemoveListener(MSG_UI.MSG_UI_ONLINE.ToString(), RefreshReward);
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }
    void OnDestroy()
    {
        // Unsubscribes when the clone is destroyed, so the messenger stops calling into it.
        ReleaseListener();
    }



    #endregion


    #region update
    public void Init(msg_ActivityData activitydata)
    {
        base.Init();
        this._activitydata = activitydata;
        // Subscribes before opening, so any update from then on reaches RefreshUI.
        AddListener();
        OpenPanel();
    }
    void UpdateUI()
    {
        if (this.titleTime != null)
        {
            var timestart = ToolUtils.GetDataTime(this._activitydata.start_time).ToString("yyyy.MM.dd");
            string timeend;
            // An end_time of 0 or less leaves the end date blank, and only the start date fills
            // the format.
            if (this._activitydata.end_time <= 0)
            {
                timeend = string.Empty;
            }
            else
            {
                timeend = ToolUtils.GetDataTime(this._activitydata.end_time).ToString("yyyy.MM.dd");
            }
            this.titleTime.text = string.Format(TextUtil.ActvityTimeFormat, timestart, timeend);
        }
        if (this.Content != null)
        {
            this.Content.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.ActivityConfig, (int)this._activitydata.activity_id, true));

        }
        if (Background)
        {
            // Uses the activity's pic name with "_1" appended, e.g. "abc" becomes "abc_1".
            var pic = this._activitydata.pic + "_1";
            Background.sprite = ToolUtils.SpriteByLanguage(pic, 2);
        }
        RefreshUI();
        // Resets only the scroll view that matches the activity type, which RefreshUI has just
        // filled.
        if (this._activitydata.itype != (uint)ActivityUI.ActivityType.ONLINE)
        {
            MainTaskSV.ResetUI();
        }
        else
        {
            MainOnlineSV.ResetUI();
        }
    }
    void RefreshReward()
    {
        RefreshUI();
    }
    void RefreshUI()
    {
        // Does nothing while this object is inactive, so messages that arrive then leave the list
        // unchanged until the next refresh.
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (this._activitydata.itype != (uint)ActivityUI.ActivityType.ONLINE)
        {
            _datalist = Singleton<ProxyActivity>.Instance.getTasklist((int)this._activitydata.activity_id);
            MainTaskSV.SetDataProvider(_datalist);
        }
        else
        {
            List<OnlineItemData> datas = Singleton<ProxyActivity>.Instance.getSignListByActivity(_activitydata);
            // An empty online list leaves the previous rows in place.
            if (datas.Count > 0)
            {
                MainOnlineSV.SetDataProvider(datas);
            }
        }

        if (this.Count != null)
        {
            // Shows ProxyActivity's maximum reward for this activity as a plain number.
            uint maxreward = Singleton<ProxyActivity>.Instance.getTasklistMaxPrice((int)this._activitydata.activity_id);
            this.Count.text = string.Format("{0}", maxreward);
        }
        if (title != null && _datalist.Count > 0)
        {
            // Reads _datalist[0], which is filled only on the non-ONLINE path; an empty list leaves
            // the title as it is.
            var iontype = _datalist[0].iConType;
            if (iontype == (uint)IconType.RECHARGE)
            {
                title.text = TextUtil.ReChange;
            }
            else
            {
                title.text = TextUtil.Consume;
            }
        }



    }
    #endregion


    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);

        UpdateUI();
    }
}


/// <summary>
/// 在线类型的用到
/// </summary>
public class OnlineItemData
{
    public DailySignConfig.dailysign onlinedata;
    public msg_ActivityData activitydata;
    public List<int> time; //当前在线时间数组  item 在线活动  活动对象

    public OnlineItemData()
    {


    }
}

/// <summary>
/// Hosts one ActivityPanel and forwards its listener, load and init steps to it.
/// </summary>
public class ActivityUI : BaseUI
{
    /// <summary>
    /// Compared with msg_ActivityData.itype; ActivityTaskPanel branches on ONLINE.
    /// </summary>
    public enum ActivityType
    {
        SIGN = 1,	// 签到
        TASK = 2,   // 任务完成
        HUD = 3,	// 首页轮播
        ONLINE = 7,	// 在线时间签到
        JINCAI = 100,	// 竞猜
        LOTTERY = 101,	// 异画乱舞
    }

    /// <summary>
    /// The numbers match the window_temp literals that ActivityPanel.InitPanelByType parses: REPEAT
    /// 3, PIC 4, CHANGE 5, List 6, EXCHANGE 7, TASKlist 10, WeeklyExempting 11.
    /// </summary>
    public enum WindowTemp
    {
        SIGN = 1,
        TASK = 2,
        REPEAT = 3,
        PIC = 4,
        CHANGE = 5,
        List = 6,
        EXCHANGE = 7,
        TASKlist = 10,
        WeeklyExempting = 11
    }

    public ActivityPanel ActivityPanel;

    UISinglePanel _curPanel;
    public override void AddListener()
    {
        base.AddListener();
        ActivityPanel.AddListener();

        // Task rows broadcast this message with a skip_page string when Go is pressed.
        Messenger.AddListener<string>(MSG_TASK.MSG_TASK_GOTO.ToString(), GoTo);
    }
    public override void ReleaseListner()
    {
        base.ReleaseListner();
        ActivityPanel.ReleaseListener();


        Messenger.RemoveListener<string>(MSG_TASK.MSG_TASK_GOTO.ToString(), GoTo);
    }
    public override void OnLoad()
    {
        base.OnLoad();
        ActivityPanel.OnLoad();
    }
    public override void Init()
    {
        base.Init();
        // Init comes before OpenPanel because Init clears the old lists and children that UpdateUI
        // then rebuilds.
        ActivityPanel.Init();

        ActivityPanel.OpenPanel();
    }

    public override void Invoke_Close()
    {
        // Removes the panel's activity-update listener before the window closes.
        ActivityPanel.ReleaseListener();

        base.Invoke_Close();
    }
}
