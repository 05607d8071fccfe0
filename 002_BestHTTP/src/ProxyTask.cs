/*
 * Keeps the client's tasks in a dictionary keyed by task id and answers queries over them by task
 * type. Init must run first, since it creates the dictionary and registers the two handlers. A
 * MSG_TASK_LIST_RES push updates known tasks in place and adds new ones only when their config
 * exists, then broadcasts MSG_TASK_UPDATE once so views can query again. The tip checks reuse
 * GetTaskData to look for any task in the Reward status, and claims sent by GetRewardReq are
 * answered by passing the result to AwardManager.
 */
using UnityEngine;
using System.Collections.Generic;
using MSG;

public class ProxyTask : Singleton<ProxyTask>, IProxy
{
    /// <summary>
    /// Compared with Config.iChildType to split Reward-type tasks into daily and weekly sets.
    /// </summary>
    public const int REWARD_DAY = 1;    //日常活动
    public const int REWARD_WEEK = 2;    //周常活动
    private Dictionary<uint, Task> _taskDic;
    public ProxyTask() { }
    #region 初始化 
    public override void Init()
    {
        base.Init();
        _taskDic = new Dictionary<uint, Task>();
        AddListener();
    }
    public override void Remove()
    {
        base.Remove();
        ReleaseListener();
    }
    public void AddListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_TASK_LIST_RES, MSG_TASK_LIST_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_TASK_REWAED_RES, MSG_TASK_REWAED_RES);
    }
    public void ReleaseListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_TASK_LIST_RES, MSG_TASK_LIST_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_TASK_REWAED_RES, MSG_TASK_REWAED_RES);
    }
    #endregion
    #region 各种事件
    /// <summary>
    /// 查询返回任务数据
    /// </summary>
    /// <returns>已排序的任务</returns>
    public List<Task> GetTaskData(TaskType type,bool sort= true)
    {
        // The one- and two-type overloads repeat their last type, so every query runs through the
        // three-type version; a repeated type matches the same tasks and adds nothing.
        return GetTaskData(type, type, sort);
    }
    public List<Task> GetTaskData(TaskType type1, TaskType type2, bool sort = true)
    {
        return GetTaskData(type1, type2, type2, sort);
    }
    public List<Task> GetTaskData(TaskType type1, TaskType type2, TaskType type3, bool sort = true)
    {
        List<Task> taskList = new List<Task>();
        foreach (Task _task in _taskDic.Values)
        {
            if (_task.IsTaskType(type1) || _task.IsTaskType(type2) || _task.IsTaskType(type3))
            {
                // Tasks whose Overlook returns true are left out here, while _GetActivityTask
                // applies no such check.
                if(!_task.Overlook())
                taskList.Add(_task);
            }
        }
        if (sort)
        {
            // Uses Task's default ordering; the tip checks pass false because they only need to
            // find one match.
            taskList.Sort();
        }
        return taskList;
    }
    /// <summary>
    /// 查询日常活动返回任务数据
    /// </summary>
    /// <returns></returns>
    public List<Task> GetDailyActivityTask()
    {
        return _GetActivityTask(TaskType.Reward, REWARD_DAY);
    }
    /// <summary>
    /// 查询周常活动返回任务数据
    /// </summary>
    /// <returns></returns>
    public List<Task> GetWeekActivityTask()
    {
        return _GetActivityTask(TaskType.Reward, REWARD_WEEK);
    }
    
    private List<Task> _GetActivityTask(TaskType type,int childType)
    {
        List<Task> taskList = new List<Task>();
        foreach (Task _task in _taskDic.Values)
        {
            if (_task.IsTaskType(type) && _task.Config.iChildType == childType)
            {
                taskList.Add(_task);
            }
        }
        // Returned in dictionary enumeration order, unsorted.
        return taskList;
    }
    /// <summary>
    /// 存在待领取的任务
    /// </summary>
    /// <returns></returns>
    public bool IsTip()
    {
        // The normal check runs only when no main task is claimable.
        return IsMainTip() || IsNormalTip();
    }
    public bool IsMainTip()
    {
        bool isExist = false;
        foreach (Task _task in GetTaskData(TaskType.Main,false))
        {
            if (_task.Status == TaskStatus.Reward)
            {
                isExist = true;
                break;
            }
        }
        return isExist;
    }
    public bool IsNormalTip()
    {
        bool isExist = false;
        // Reward-type tasks are included, so a claimable daily or weekly activity also raises this
        // tip, unless Overlook excludes it.
        foreach (Task _task in GetTaskData(TaskType.FixedNormal, TaskType.RandomNormal, TaskType.Reward, false))
        {
            if (_task.Status == TaskStatus.Reward)
            {
                isExist = true;
                break;
            }
        }
        return isExist;
    }
    #endregion
    #region 事件请求
    /// <summary>
    /// 请求领取奖励
    /// </summary>
    public void GetRewardReq(int taskId)
    {
        msg_IntValue req = new msg_IntValue();
        // The task id is sent as the integer value of the request.
        req._value = taskId;
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_TASK_REWAED_REQ, req, GameSocketType.GameServer);
    }
    #endregion
    #region 
    /// <summary>
    /// 任务状态初始化
    /// </summary>
    /// <param name="_msgData"></param>
    private void MSG_TASK_LIST_RES(byte[] _msgData)
    {
        TaskListResMsg res = GameSocketManager.ProtoBuf_Deserialize<TaskListResMsg>(_msgData);
        if (res != null)
        {

            foreach (TaskData task in res.taskList)
            {
                // Known tasks are re-initialized on the same Task object, so references held
                // elsewhere see the new state.
                if (_taskDic.ContainsKey(task.taskId))  //已存在则更新状态
                {
                    _taskDic[task.taskId].Init(task);
                }
                else
                {
                    //初始化这个任务
                    Task initTask = new Task(task);
                    // A task without Config is logged and skipped, so it never appears in any
                    // query.
                    if (initTask != null && initTask.Config != null)
                        _taskDic.Add(task.taskId, new Task(task));
                    else
                        RENMERIODebuger.LogError("任务配置表缺失,id：" + task.taskId);
                }
            }
            // Sent once after the whole list is applied, not per task.
            Messenger.Broadcast(MSG_TASK.MSG_TASK_UPDATE.ToString());
        }
        else
        {
            RENMERIODebuger.LogError("服务器发了一条空消息,command:MSG_TASK_LIST_RES");
        }
    }
    /// <summary>
    /// 这个任务领取返回
    /// </summary>
    /// <param name="_msgData"></param>
    private void MSG_TASK_REWAED_RES(byte[] _msgData)
    {
        UseItemResMsg res = GameSocketManager.ProtoBuf_Deserialize<UseItemResMsg>(_msgData);
        // The reward result is handed to AwardManager to apply.
        Singleton<AwardManager>.Instance.Reward(res);
    }
    #endregion
    public void ClearAllDatas()
    {
        // Empties the task table but leaves the handlers registered.
        _taskDic.Clear();
    }
}
