using System;
using System.Collections.Generic;
using System.Text;
using MSG;

/// <summary>
/// 任务: one task from the server's TaskData with its TaskConfig row. Sorts claimable first, then
/// in progress, then claimed, each by show_order and id.
/// </summary>
public class Task : IComparable<Task>
{
    /// <summary>
    /// TaskData.state as the server sends it.
    /// </summary>
    public enum Task_state
    {
        doing = 0,
        canReward = 1,
    }

    public TaskConfig.task Config { get; private set; }

    public TaskStatus Status { get; private set; }

    public Task(TaskData taskData)
    {
        Init(taskData);
    }

    public void Init(TaskData taskData)
    {
        Config = TaskConfig.FindtaskById((int)taskData.taskId, false);
        Status = ConvertToStatus(taskData.state);
    }

    /// <summary>
    /// State 0 is in progress, 1 claimable, anything higher claimed.
    /// </summary>
    public static TaskStatus ConvertToStatus(uint state)
    {
        if (state == 0)
        {
            return TaskStatus.Doing;
        }
        return state == (uint)Task_state.canReward ? TaskStatus.Reward : TaskStatus.Over;
    }

    public bool IsTaskType(TaskType type)
    {
        return Config.iType == (int)type;
    }

    /// <summary>
    /// A claimed task that leads on to a next task is not listed any more; the next one takes its
    /// place.
    /// </summary>
    public bool Overlook()
    {
        return Status == TaskStatus.Over && !string.IsNullOrEmpty(Config.iNextId) && Config.iNextId != "0";
    }

    /// <summary>
    /// Item rewards followed by money rewards.
    /// </summary>
    public List<ItemModel> GetAwardItems()
    {
        StringBuilder sb = new StringBuilder();
        ToolUtils.AppendAwardString(sb, Config.award_item);
        ToolUtils.AppendAwardString(sb, Config.award_money);
        return ItemHelper.ConvertToItemModelsNoSort(sb.ToString());
    }

    public int CompareTo(Task other)
    {
        int result = Status.CompareTo(other.Status);
        if (result == 0) result = Config.show_order.CompareTo(other.Config.show_order);
        if (result == 0) result = Config.id.CompareTo(other.Config.id);
        return result;
    }
}
