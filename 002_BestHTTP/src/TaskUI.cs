using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务界面 (MainUI.Invoke_Task): the tasks ProxyTask holds, main and daily ones under TaskParent
/// and the activity-value rewards (daily, then weekly) under RewardParent, one TaskWeekItem each.
/// Rebuilt whenever the task list changes.
/// </summary>
public class TaskUI : BaseUI
{
    public Transform TaskParent;
    public Transform RewardParent;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_TASK.MSG_TASK_UPDATE.ToString(), UpdateUI);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_TASK.MSG_TASK_UPDATE.ToString(), UpdateUI);
    }

    public override void Init()
    {
        base.Init();
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        _Fill(TaskParent, Singleton<ProxyTask>.Instance.GetTaskData(TaskType.Main, TaskType.FixedNormal, TaskType.RandomNormal));
        List<Task> rewards = Singleton<ProxyTask>.Instance.GetDailyActivityTask();
        rewards.AddRange(Singleton<ProxyTask>.Instance.GetWeekActivityTask());
        _Fill(RewardParent, rewards);
    }

    private void _Fill(Transform parent, List<Task> tasks)
    {
        parent.DestroyChildren();
        for (int i = 0; i < tasks.Count; i++)
        {
            TaskWeekItem item = parent.gameObject.CreateItem<TaskWeekItem>();
            if (item != null)
            {
                item.SetData(tasks[i]);
            }
        }
    }
}
