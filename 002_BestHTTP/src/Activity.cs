/*
 * Wraps a server task record, turning its numeric state into a TaskStatus and exposing progress
 * and task id read-only.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 活动数据
/// </summary>
public class Activity
{
	public Activity(MSG.TaskData taskData)
	{
		Init(taskData);
	}

	private TaskStatus _status;
	public TaskStatus Status
	{
		get { return _status; }
	}
	private uint _progress;
	public uint Progress
	{
		get { return _progress; }
	}
	private uint _taskId;
    public uint TaskID
    {
        get { return _taskId;}
    }

    /// <summary>
    /// 客户端初始化任务数据
    /// </summary>
    public void Init(MSG.TaskData taskData)
	{
		// A state of 0 or below means Doing, exactly 1 means Reward, and anything higher means
		// Over.
		if (taskData.state <= 0)
		{
			_status = TaskStatus.Doing;
		}
		else if (taskData.state == 1)
		{
			_status = TaskStatus.Reward;
		}
		else
		{
			_status = TaskStatus.Over;
		}
		_progress = taskData.progress;
        _taskId = taskData.taskId;
    }
}
