/*
 * Lists the activities returned by ProxyActivity.getJinCailist in a scroll view, rebuilding and
 * resetting the list on each OpenPanel and whenever the activity task update message arrives. Init
 * registers that listener before opening, and OnDestroy removes it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class ActivityListPanel : UISinglePanel
{
    public DynamicInfinityScrollView MainTaskSV;
    private List<MSG.msg_ActivityData> _datalist;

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
    }

    private void OnDestroy()
    {
        ReleaseListener();
    }

    public override void Init()
    {
        base.Init();
        AddListener();

        OpenPanel();


    }

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
        RefreshUI();
    }

    private void RefreshUI()
    {
        _datalist = Singleton<ProxyActivity>.Instance.getJinCailist();
        MainTaskSV.SetDataProvider(_datalist);
        // The view is reset after each new data provider so it returns to its start.
        MainTaskSV.ResetUI();
    }
}
