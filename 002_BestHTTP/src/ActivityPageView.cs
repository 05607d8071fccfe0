/*
 * Runs an auto-advancing carousel of the activities from getMsgCarousellist, with one indicator
 * dot per activity. Init runs once, guarded by the refresh flag, from Start or an outside call. It
 * subscribes to pointer and task messages, fills the scroll flow, creates the dots and starts a
 * repeating page turn every 3 seconds. Hovering an activity cancels the timer and highlights its
 * dot, leaving restarts the timer, and OnDestroy unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ActivityPageView : MonoBehaviour
{
    public UIScrollFlow ScrollFlow;
    private List<MSG.msg_ActivityData> _datalist;

    int pageCount;
    bool refresh = false;

    public Transform PointsTrans;
    private List<ActivityPageViewPointcs> _PointsItem;
    public void Init()
    {
        if (refresh)
            return;
        Messenger.AddListener<int>(MSG_ACTIVITY.ONPOINTERENTER.ToString(), Stop);
        Messenger.AddListener(MSG_ACTIVITY.ONPOINTEREXIT.ToString(), Begin);
        Messenger.AddListener(MSG_TASK.MSG_ACTIVITY_TASK_UPDATE.ToString(), RefreshUI);

        _datalist = Singleton<ProxyActivity>.Instance.getMsgCarousellist();
        UpdateUI();

        pageCount = ScrollFlow.PageView.pageCount;
        // The first turn comes after 3 seconds and then every 3 seconds; Stop and Begin cancel and
        // restart it by the method name "Do".
        InvokeRepeating("Do", 3, 3);
        refresh = true;
    }
    void Start()
    {
        if(!refresh)
        {
            Init();
        }
    }
    
    void Do()
    {
        PageTo();
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int>(MSG_ACTIVITY.ONPOINTERENTER.ToString(), Stop);
        Messenger.RemoveListener(MSG_ACTIVITY.ONPOINTEREXIT.ToString(), Begin);
        Messenger.RemoveListener(MSG_TASK.MSG_ACTIVITY_TASK_UPDATE.ToString(), RefreshUI);
    }

    private void Stop(int activityId)
    {
        PointRefreshByActivityID(activityId);
        CancelInvoke("Do");
    }

    private void Begin()
    {
        InvokeRepeating("Do", 3, 3);
    }
    void UpdateUI()
    {
        ScrollFlow.SetData(_datalist);

        // Dots are created only when none exist, so a later list of a different length keeps the
        // original dot count.
        if (_PointsItem == null || _PointsItem.Count <= 0)
        {
            _PointsItem = new List<ActivityPageViewPointcs>();
            for (int i = 0; i < _datalist.Count; i++)
            {
                ActivityPageViewPointcs temp = ToolUtils.CreateItem<ActivityPageViewPointcs>(PointsTrans.gameObject, "PointsItem");
                _PointsItem.Add(temp);
            }

            PointRefresh(0);
        }
 
    }

    void RefreshUI()
    {
        _datalist = Singleton<ProxyActivity>.Instance.getMsgCarousellist();
        // After a task update, the page count follows the new list length instead of the page
        // view's own count.
        pageCount =_datalist.Count;
        ScrollFlow.SetData(_datalist);
    }
    //翻页
    void PageTo()
    {
        int curPageIndex = ScrollFlow.PageView.CurPageIndex + 1;
        // Wraps to the first page: from index 2 of 3 pages the next index 3 is not below 3, so
        // paging goes to 0.
        curPageIndex = (curPageIndex < pageCount) ? curPageIndex : 0;
        PointRefresh(curPageIndex);
        ScrollFlow.PageView.pageTo(curPageIndex);
    }
    //指示器刷新
    void PointRefresh(int Index)
    {
        for(int i = 0; i < _PointsItem.Count; i++)
        {
            if(i == Index)
            {
                _PointsItem[i].RefreshUI();
            }
            else
            {
                _PointsItem[i].NormalUI();
            }
        }
    }
    void PointRefreshByActivityID(int activityId)
    {
        if (_PointsItem == null || _datalist == null)
            return;
        // Matching uses _datalist indices, and only activities that have a dot are matched.
        for (int i = 0; i < _datalist.Count && i < _PointsItem.Count; i++)
        {
            if (activityId == _datalist[i].activity_id)
            {
                _PointsItem[i].RefreshUI();
            }
            else
            {
                _PointsItem[i].NormalUI();
            }
        }
    }
}
