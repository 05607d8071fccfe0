/*
 * Keeps the client's copy of server activity data (the activity list, sign-in records, task
 * configs, task progress and the time box) and turns it into UI lists, red-point markers and a
 * chain of popups shown at login. Each network handler deserializes a protobuf payload, replaces
 * or merges one of the shared collections, and then reruns the red-point passes so the unread
 * markers match the new data. The popup chain is started by `_OpenActivity` and moves through
 * `_activitylist` with `Index`, using `PopUI` and `Progress` as its steps. `Init` must run before
 * any message arrives, because `_taskDic` is only created there.
 */
using System;
using System.Collections.Generic;
using MSG;
using LitJson;
using UnityEngine;


/// <summary>
/// Singleton proxy; its state lives from `Init` until `Remove`, and every message handler writes
/// into the same fields the getters read.
/// </summary>
public class ProxyActivity : Singleton<ProxyActivity>, IProxy
{
    private enum ActState
    {
        isReady,
        inProgress,
        isClose,
    }

	/// <summary>
	/// Replaced wholesale by `MSG_SYNC_ACTIVITY_RES`, and patched in place elsewhere (`is_open`).
	/// Several getters sort it in place, so its order depends on which getter ran last.
	/// </summary>
	public List<msg_ActivityData> _activitylist = new List<msg_ActivityData>();
    /// <summary>
    /// Task progress keyed by `taskId`. It is null until `Init` runs, and each task-list message
    /// merges into it rather than replacing it.
    /// </summary>
    private Dictionary<uint, TaskData> _taskDic;
    /// <summary>
    /// Task configs for every activity. Each config message replaces the whole list.
    /// </summary>
    private List<msg_ActTaskConfig> _configlist = new List<msg_ActTaskConfig>();
	/// <summary>
	/// Sign-in records, one per `activity_id`. They are replaced by the sign-state message and
	/// upserted by the sign-update message.
	/// </summary>
	private List<msg_SignData> _signlist = new List<msg_SignData>();
    private msg_ActTimeBox _timebox = new msg_ActTimeBox();

    /// <summary>
    /// Cursor into the `window_order`-sorted `_activitylist` for the popup chain. `Progress`
    /// increments it before deciding what to show.
    /// </summary>
    private int Index;
    /// <summary>
    /// Once `CloseAllActivity` sets this flag, `Progress` returns at once and the popup chain
    /// stops. No shown code clears it.
    /// </summary>
    private bool closeActivity;
    /// <summary>
    /// Makes `_OpenActivity` start the popup chain at most once per instance.
    /// </summary>
    private bool _hasPopActivity;
    /// <summary>
    /// `PlayerPrefs` key under which `ActivityInfo` is stored as JSON.
    /// </summary>
    private string _activityKey = "ActivityInfo";
    /// <summary>
    /// Holds the clicked-activity ids loaded by `Load`. It is only consulted when the `PlayerPrefs`
    /// key exists.
    /// </summary>
    public ActivityInfo _activityInfo;
    public ProxyActivity()
    {
       
    }

    public List<msg_SignData> getSignlist { get { return _signlist;} }
    public List<msg_ActivityData> getMsgActivitylist { get { return _activitylist; } }
    public msg_ActTimeBox GetTimeBoxData { get { return _timebox; } }
    /// <summary>
    /// Creates the task dictionary before registering the handlers. Handlers that reach
    /// `GetTaskDatabyId` would fail on a null dictionary if the order were reversed.
    /// </summary>
    public override void Init()
    {
        base.Init();

		_taskDic = new Dictionary<uint, TaskData>();
        AddListener();
    }

    /// <summary>
    /// Sorts the shared list in place by ascending `window_order`, then keeps the entries that are
    /// both popup-flagged (`is_open_show == 1`) and open.
    /// </summary>
    public List<msg_ActivityData> getMsgPoplist()
    {
        List<msg_ActivityData> lists = new List<msg_ActivityData>();
        _activitylist.Sort(delegate (msg_ActivityData req1, msg_ActivityData req2)
        {
            // The comparison returns the `uint` difference cast to `int`. For example, orders 3
            // and 5 give -2, so order 3 comes first.
            return (int)(req1.window_order - req2.window_order);
        });

		for (int i=0; i < _activitylist.Count; i++)
		{
			if (_activitylist[i].is_open_show == 1 && _activitylist[i].is_open == 1)
            {
                lists.Add(_activitylist[i]);
            }
		}
        return lists;
    }

    /// <summary>
    /// Sorts the shared list in place by `sort`, then keeps the open entries with `is_add == 1`.
    /// `HandleRedPointByJinCai` calls this too, so running that pass also reorders `_activitylist`.
    /// </summary>
    public List<msg_ActivityData> getJinCailist()
    {
        List<msg_ActivityData> lists = new List<msg_ActivityData>();
        _activitylist.Sort(delegate (msg_ActivityData req1, msg_ActivityData req2)
        {
            return (int)(req1.sort - req2.sort);
        });

        for (int i = 0; i < _activitylist.Count; i++)
        {
            if (_activitylist[i].is_add == 1 && _activitylist[i].is_open == 1)
            {
                lists.Add(_activitylist[i]);
            }
        }
        return lists;
    }


    /// <summary>
    /// Sorts the shared list by `sort` and keeps the open entries that are neither popup-flagged
    /// nor `is_add`. Purchase-gift activities are skipped before the other checks, so none of this
    /// list's entries appear in the popup or `is_add` lists.
    /// </summary>
    public List<msg_ActivityData> getMsgNormallist()
    {
        List<msg_ActivityData> lists = new List<msg_ActivityData>();
        _activitylist.Sort(delegate (msg_ActivityData req1, msg_ActivityData req2)
        {
            return (int)(req1.sort - req2.sort);
        });
        for (int i = 0; i < _activitylist.Count; i++)
        {
            if (_activitylist[i].itype == (uint)Global.Act_Type.Activity_Type_PurchaseGift)
            {
                continue;
            }
            if (_activitylist[i].is_open_show == 0 && _activitylist[i].is_open == 1 && _activitylist[i].is_add != 1) 
			{	
				lists.Add(_activitylist[i]);
			}
        }
        return lists;
    }
	/// <summary>
	/// 通过活动ID，获取活动数据。
	/// </summary>
	/// <returns>The activity data.</returns>
	/// <param name="activityid">Activityid.</param>
	public msg_ActivityData getActivityDataById(uint activityid)
    {
        if (_activitylist.Count > 0)
        {
            foreach (msg_ActivityData data in _activitylist)
            {
                if (data.activity_id == activityid)
                {
                    return data;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Linear search over task configs by `id`, returning the first match or null.
    /// </summary>
    public msg_ActTaskConfig getAcktask(uint Id)
    {
        if (_configlist.Count > 0)
        {
            foreach (msg_ActTaskConfig data in _configlist)
            {
                if (data.id == Id)
                {
                    return data;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Keeps open carousel entries without sorting. Their order is whatever the last sorting getter
    /// or `PopUI` left in `_activitylist`.
    /// </summary>
    public List<msg_ActivityData> getMsgCarousellist()
    {
        List<msg_ActivityData> lists = new List<msg_ActivityData>();
        for (int i = 0; i < _activitylist.Count; i++)
        {
            if (_activitylist[i].is_carousel == 1 && _activitylist[i].is_open == 1)
            {
                lists.Add(_activitylist[i]);
            }
        }
        return lists;
    }

    /// <summary>
    /// Collects the configs whose `activity_id` equals the argument; the cast to `long` means a
    /// negative id matches nothing. It then orders them by task status and id through
    /// `CompareToActTaskConfig`.
    /// </summary>
    public List<msg_ActTaskConfig> getTasklist(int activityId)
    {
        List<msg_ActTaskConfig> list = new List<msg_ActTaskConfig>();
        foreach(msg_ActTaskConfig config in _configlist)
        {
            if((long)config.activity_id == activityId)
            {
                list.Add(config);
            }
        }
        if (list.Count > 0)
        {
            list.Sort(CompareToActTaskConfig);
        }
        return list;
    }

    /// <summary>
    /// Builds one item per `param_list` entry that has a daily-sign config. `ext_param_list` holds
    /// a start/end pair for each `param_list` position `i`, at indices 2i and 2i+1.
    /// </summary>
    public List<OnlineItemData> getSignListByActivity(msg_ActivityData activity)
    {
        List<OnlineItemData> lists = new List<OnlineItemData>();
        for (int i = 0; i < activity.param_list.Count; i++)
        {
            DailySignConfig.dailysign dailysignConfigs = DailySignConfig.FinddailysignById((int)(activity.param_list[i]));
            if (dailysignConfigs != null)
            {
				OnlineItemData onlineItemData = new OnlineItemData();
                onlineItemData.onlinedata = dailysignConfigs;
                onlineItemData.activitydata = activity;
                onlineItemData.time = new List<int>();
                // For example, i = 1 gives num = 3, so the pair is ext[2], ext[3], read only when
                // the list has more than 3 items. Otherwise `time` stays empty.
                int num = i * 2 + 1;
                if (num < activity.ext_param_list.Count)
                {
                    onlineItemData.time.Add(activity.ext_param_list[num - 1]);
                    onlineItemData.time.Add(activity.ext_param_list[num]);
                }
                lists.Add(onlineItemData);
            }
        }
        return lists;
    }

    /// <summary>
    /// Finds the last config for the activity in `_configlist` order and returns that task's server
    /// progress. It returns 0 when there is no config or no task data.
    /// </summary>
    public uint getTasklistMaxPrice(int activityId)
    {
        List<msg_ActTaskConfig> list = new List<msg_ActTaskConfig>();
        foreach (msg_ActTaskConfig config in _configlist)
        {
            if ((long)config.activity_id == activityId)
            {
                list.Add(config);
            }
        }
        if (list.Count == 0)
            return 0;
        // For any non-empty list this is Count - 1. With 3 configs it picks index 2.
        int index = list.Count > 1 ? list.Count - 1 : 0;
        TaskData taskData = ProxyActivity.Instance.GetTaskDatabyId(list[index].id);
        if (taskData != null)
            return taskData.progress;
        else return 0;
    }

    /// <summary>
    /// Orders configs by the status from `Task.ConvertToStatus`, then by config id. If either
    /// config lacks task data, both statuses count as 0, so the pair falls back to id order.
    /// </summary>
    private int CompareToActTaskConfig(msg_ActTaskConfig config1, msg_ActTaskConfig config2)
    {
        TaskData taskData1 = GetTaskDatabyId(config1.id);
        TaskData taskData2 = GetTaskDatabyId(config2.id);
        uint Data1 = 0;
        uint Data2 = 0;
        if (taskData1 != null && taskData2 != null)
        {
            Data1 = (uint)Task.ConvertToStatus(taskData1.state);
            Data2 = (uint)Task.ConvertToStatus(taskData2.state);
        }
        int _state = Data1.CompareTo(Data2);
        if (_state == 0)
        {
            _state = config1.id.CompareTo(config2.id);
        }
        return _state;   
    }

    /// <summary>
    /// Unregisters the same handlers `Init` registered.
    /// </summary>
    public override void Remove()
    {
        base.Remove();
        ReleaseListener();       
    }

    /// <summary>
    /// 添加消息应答。
    /// </summary>
    public void AddListener()
    {
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_DAILY_SIGN_STATE, new Callback_NetMessage_Handle(MSG_DAILY_SIGN_STATE));
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_SYNC_ACTIVITY_RES, new Callback_NetMessage_Handle(MSG_SYNC_ACTIVITY_RES));
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_DAILY_SIGN_RES, new Callback_NetMessage_Handle(MSG_DAILY_SIGN_RES));
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_ACT_EXCHANGE_RES, new Callback_NetMessage_Handle (MSG_DAILY_EXCHANGE_RES));
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_ACT_TASK_CONFIG_DATA, new Callback_NetMessage_Handle(MSG_ACT_TASK_CONFIG_DATA));
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_ACT_TASK_LIST_RES, new Callback_NetMessage_Handle(MSG_ACT_TASK_LIST_RES));
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_DAILT_SIGN_UPDATE, new Callback_NetMessage_Handle(MSG_DAILT_SIGN_UPDATE));
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_ACT_TASK_REWAED_RES, new Callback_NetMessage_Handle(MSG_TASK_REWAED_RES));
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_UPDATE_ACTIVITY, new Callback_NetMessage_Handle(MSG_UPDATE_ACTIVITY));
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_TIME_BOX_RES, new Callback_NetMessage_Handle(MSG_UPDATE_TIME_BOX));
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_TIME_BOX_REWARD, new Callback_NetMessage_Handle(MSG_TIME_BOX_RES));
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_ONLINE_RES, new Callback_NetMessage_Handle(MSG_ONLINE_RES));

        // Online-reward state arrives as `msg_SignData`, so it is upserted into `_signlist` like
        // sign-in data.
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_ONLINE_UPDATE, new Callback_NetMessage_Handle(MSG_DAILT_SIGN_UPDATE));
    }

    /// <summary>
    /// 移除消息应答。
    /// </summary>
    public void ReleaseListener()
    {
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_DAILY_SIGN_STATE, new Callback_NetMessage_Handle(MSG_DAILY_SIGN_STATE));
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_SYNC_ACTIVITY_RES, new Callback_NetMessage_Handle(MSG_SYNC_ACTIVITY_RES));
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_DAILY_SIGN_RES, new Callback_NetMessage_Handle(MSG_DAILY_SIGN_RES));
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_ACT_EXCHANGE_RES, new Callback_NetMessage_Handle(MSG_DAILY_EXCHANGE_RES));
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_ACT_TASK_CONFIG_DATA, new Callback_NetMessage_Handle(MSG_ACT_TASK_CONFIG_DATA));
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_ACT_TASK_LIST_RES, new Callback_NetMessage_Handle(MSG_ACT_TASK_LIST_RES));
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_DAILT_SIGN_UPDATE, new Callback_NetMessage_Handle(MSG_DAILT_SIGN_UPDATE));
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_ACT_TASK_REWAED_RES, new Callback_NetMessage_Handle(MSG_TASK_REWAED_RES));
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_UPDATE_ACTIVITY, new Callback_NetMessage_Handle(MSG_UPDATE_ACTIVITY));
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_TIME_BOX_RES, new Callback_NetMessage_Handle(MSG_UPDATE_TIME_BOX));
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_TIME_BOX_REWARD, new Callback_NetMessage_Handle(MSG_TIME_BOX_RES));
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_ONLINE_RES, new Callback_NetMessage_Handle(MSG_ONLINE_RES));
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_ONLINE_UPDATE, new Callback_NetMessage_Handle(MSG_DAILT_SIGN_UPDATE));
    }

    //消息处理：签到状态
    private void MSG_DAILY_SIGN_STATE(byte[] _data)
    {
		msg_SignList msgStateList = GameSocketManager.ProtoBuf_Deserialize<msg_SignList>(_data);
        if (msgStateList != null)
        {
            _signlist = msgStateList.signList; 
        }
    }

    /// <summary>
    /// Upserts one record by `activity_id`: it replaces the first match, otherwise appends. The red
    /// points for activity, sign, JinCai and online are then recomputed even when the payload
    /// deserializes to null.
    /// </summary>
    private void MSG_DAILT_SIGN_UPDATE(byte[] _data)
    {
		msg_SignData msgStateList = GameSocketManager.ProtoBuf_Deserialize<msg_SignData>(_data);
        if (msgStateList != null)
        {
            bool hasUp = false;
            for (int i = 0; i < _signlist.Count; i++)
            {
                if (_signlist[i].activity_id == msgStateList.activity_id)
                {
                    _signlist[i] = msgStateList;
                    hasUp = true;
                    break;
                }
            }
            if (!hasUp)
            {
                _signlist.Add(msgStateList);
            }
        }
        // Loads `_activityInfo` before the red-point passes, because `isCanFirstChange` reads it.
        _initActivityInfo();
        HandleRedPointByActivity();
        HandleRedPointBySign();
        HandleRedPointByJinCai();
        HandleRedPointByOnline();
    }

	//消息处理：活动列表
	private void MSG_SYNC_ACTIVITY_RES(byte[] _data)
	{
		sync_Activity_config msgList = GameSocketManager.ProtoBuf_Deserialize<sync_Activity_config>( _data );
		_activitylist = msgList.activity_list; 
        _initActivityInfo();		
        _OpenActivity();
        HandleRedPointByActivity();
        HandleRedPointBySign();
        HandleRedPointByOnline();
        HandleRedPointByTask();
        HandleRedPointByJinCai();
        
        FilterTask();
        Messenger.Broadcast(MSG_UI.MSG_UI_REFRESH_ACTIVITY.ToString());
    }

    /// <summary>
    /// Copies only `is_open` from the update onto existing activities with the same id. Ids that
    /// are not in the list are ignored and nothing is added.
    /// </summary>
    private void MSG_UPDATE_ACTIVITY(byte[] _data)
	{
        msg_UpdateActDataList MsgUpdateActDataList = GameSocketManager.ProtoBuf_Deserialize<msg_UpdateActDataList>(_data);
        for (int i = 0; i < _activitylist.Count;i++)
        {
            for (int j = 0; j < MsgUpdateActDataList._list.Count; j++)
            {
                if (_activitylist[i].activity_id == MsgUpdateActDataList._list[j].activity_id)
                {
                    _activitylist[i].is_open = MsgUpdateActDataList._list[j].is_open;
                }
            }
        }
        foreach (msg_ActivityData item in _activitylist)
        {
             // Logs every activity's id and open state at error level after each update.
             Debug.LogError("活动ID : " + item.activity_id + "活动状态：" + item.is_open);
        }       
        // Reruns every red-point pass on the patched open flags, then rebuilds the weekly-card
        // groups.
        FilterRedpoint();
        Singleton<ProxyCard>.Instance.AddWeeklyCardGroups();
	} 

	#region 签到 
    /// <summary>
    /// Applies the sign-in reward, then signals the sign UI to refresh.
    /// </summary>
    private void MSG_DAILY_SIGN_RES(byte[] _msgData)
    {
        UseItemResMsg rs = GameSocketManager.ProtoBuf_Deserialize<UseItemResMsg>(_msgData);
        AwardManager.Instance.Reward(rs );
        Messenger.Broadcast(MSG_UI.MSG_UI_REFRESH_SIGN.ToString());
    }
    #endregion
	#region 首充
    /// <summary>
    /// Registered for `MSG_TIME_BOX_REWARD`; it only applies the reward and sends no UI broadcast.
    /// </summary>
    private void MSG_TIME_BOX_RES(byte[] _msgData)
    {
        UseItemResMsg rs = GameSocketManager.ProtoBuf_Deserialize<UseItemResMsg>(_msgData);
        AwardManager.Instance.Reward(rs);
    }
    /// <summary>
    /// Applies the online reward and notifies the online UI.
    /// </summary>
    private void MSG_ONLINE_RES(byte[] _msgData)
    {
        UseItemResMsg rs = GameSocketManager.ProtoBuf_Deserialize<UseItemResMsg>(_msgData);
        AwardManager.Instance.Reward(rs);
        Messenger.Broadcast(MSG_UI.MSG_UI_ONLINE.ToString());
    }

    private void MSG_TIME_BOX_REWARD(byte[] _msgData)
    {
        UseItemResMsg rs = GameSocketManager.ProtoBuf_Deserialize<UseItemResMsg>(_msgData);
        AwardManager.Instance.Reward(rs);
    }

    /// <summary>
    /// Replaces the stored time box only when deserialization succeeds, and broadcasts a refresh
    /// only in that case.
    /// </summary>
    private void MSG_UPDATE_TIME_BOX(byte[] _msgData)
    {
        msg_ActTimeBox msgStateList = GameSocketManager.ProtoBuf_Deserialize<msg_ActTimeBox>(_msgData);
        if ( msgStateList != null )
        {
            _timebox = msgStateList;
            Messenger.Broadcast( MSG_UI.MSG_UI_REFRESH_TIME_BOX.ToString() );
        }
    }
    #endregion
    
	#region 物品兑换
    /// <summary>
    /// Applies the exchange reward and notifies the exchange UI.
    /// </summary>
    private void MSG_DAILY_EXCHANGE_RES( byte[] _msgData )
    {
        UseItemResMsg rs = GameSocketManager.ProtoBuf_Deserialize<UseItemResMsg>( _msgData );
        AwardManager.Instance.Reward( rs );

        Messenger.Broadcast( MSG_UI.MSG_UI_EXCHANGE_REWARD.ToString() );
    }
    #endregion

    #region 日常任务
    /// <summary>
    /// Replaces all task configs, then reruns the task filter so the red points match the new
    /// configs.
    /// </summary>
    private void MSG_ACT_TASK_CONFIG_DATA(byte[] _data)
    {
        msg_ActTaskConfigList msg = GameSocketManager.ProtoBuf_Deserialize<msg_ActTaskConfigList>(_data);
        _configlist = msg.config_list;
        FilterTask();
    }

    /// <summary>
    /// Merges by `taskId`: incoming tasks overwrite or add entries, and tasks absent from the
    /// message keep their earlier state. An empty message is only logged.
    /// </summary>
    private void MSG_ACT_TASK_LIST_RES(byte[] _msgData)
    {
        TaskListResMsg rs = GameSocketManager.ProtoBuf_Deserialize<TaskListResMsg>(_msgData);
        if(rs != null)
        {
            foreach(TaskData data in rs.taskList)
            {
                if (_taskDic.ContainsKey(data.taskId))
                {
                    _taskDic[data.taskId] = data;
                }
                else
                {
                    _taskDic.Add(data.taskId, data);
                }
            }
            FilterTask();
        }
        else
           RENMERIODebuger.LogError("服务器发了一条空消息,command:MSG_TASK_LIST_RES");
    }

    /// <summary>
    /// Recomputes all red points, then marks task activities of the `Activity_aded` template as
    /// finished once every task in `param_list` is in state 2. It ends by rebuilding weekly-card
    /// groups and broadcasting a task update.
    /// </summary>
    private void FilterTask()
    {
        HandleRedPointByActivity();
        HandleRedPointByJinCai();
        HandleRedPointByTask();
        HandleRedPointBySign();
        HandleRedPointByOnline();
        for (int i = 0; i < _activitylist.Count;i++)
        {
            if (_activitylist[i].itype == (uint)Global.Act_Type.Activity_Type_Task)
            {
                List<uint> id = _activitylist[i].param_list;
                // `window_temp` must be numeric text, since `int.Parse` throws otherwise. An empty
                // `param_list` counts as all complete, so such an activity is marked finished
                // here.
                if(int.Parse(_activitylist[i].window_temp) == (int)Global.Act_window_temp.Activity_aded)
                {
                    if (RefreshTaskState(id))
                    {
                        _activitylist[i].is_open = (int)Global.Act_Is_open.Act_finish;
                        Singleton<ReadStateManager>.Instance.UnreadStateInfo.RemoveNewInfo((int)_activitylist[i].activity_id);
                        
                        Messenger.Broadcast(MSG_TASK.MSG_ACTIVITY_TASK_UPDATE.ToString());
                    }
                }      
            }
        }
        Singleton<ProxyCard>.Instance.AddWeeklyCardGroups();
        Messenger.Broadcast(MSG_TASK.MSG_UI_ACTIVITY_TASK_UPDATE.ToString());
    }

    private void FilterRedpoint()
    {
        HandleRedPointByTask();
        HandleRedPointBySign();
        HandleRedPointByOnline();
        HandleRedPointByJinCai();
        HandleRedPointByActivity();
        Messenger.Broadcast(MSG_TASK.MSG_ACTIVITY_TASK_UPDATE.ToString());
    }

    /// <summary>
    /// 根据任务ID，查询服务器返回的任务状态是否符合state（state为0表示服务器没发送任务的信息）
    /// </summary>
    /// <returns><c>true</c>, if task state was refreshed, <c>false</c> otherwise.</returns>
    /// <param name="paramId">Param identifier.</param>
    /// <param name="state">State.</param>
    public bool RefreshTaskState(uint paramId, int state)
    {
        if (_taskDic == null)
        {
            return false;
        }
        foreach (TaskData data in _taskDic.Values)
        {
            if (data.taskId == paramId)
            {
                return data.state == state;
            }
        }
        return false;
        
    }

    /// <summary>
    /// Returns 0 both for a missing task and for a null dictionary, so 0 cannot tell absence from a
    /// real state 0.
    /// </summary>
    public uint getTaskState(uint paramId)
    {
        if (_taskDic == null)
        {
            return 0;
        }
        foreach (TaskData item in _taskDic.Values)
        {
            if (item.taskId == paramId)
            {
                return item.state;
            }
        }
        return 0;    
    }

    /// <summary>
    /// 查询服务器传回的任务状态是否全部为已完成
    /// </summary>
    /// <returns><c>true</c>, if state was refreshed, <c>false</c> otherwise.</returns>
    /// <param name="list">paramId</param>
    public bool RefreshTaskState(List<uint> list)
    {
        bool isAll = true;
        for (int i = 0; i < list.Count; i++)
        {
            if (!RefreshTaskState(list[i], 2))
            {
                isAll = false;
                break;
            }
        }
        return isAll;
        
    }

    /// <summary>
    /// 根据任务state查询是否有某一state的任务
    /// </summary>
    /// <returns><c>true</c>, if one was refreshed, <c>false</c> otherwise.</returns>
    /// <param name="list">List.</param>
    public bool RefreshTaskByOne(List<uint> list)
    {
        bool isOne = false;
        for (int i = 0; i < list.Count; i++)
        {
            if (RefreshTaskState(list[i], (int)Task.Task_state.canReward))
            {
                isOne = true;
                break;
            }
        }
        return isOne;
    }

	/// <summary>
	/// 通过ID获取对应的任务信息
	/// </summary>
	/// <returns>The task databy identifier.</returns>
	/// <param name="ID">I.</param>
	public TaskData GetTaskDatabyId(uint ID)
	{
		if (_taskDic.ContainsKey(ID))
		{
			return _taskDic[ID];
		}
		return null;
	}

	/// <summary>
	/// 通过ID获取对应的签到信息
	/// </summary>
	/// <returns>The sign databy identifier.</returns>
	/// <param name="ID">I.</param> 
    public msg_SignData GetSignDatabyId(uint ID)
    {
        if (_signlist == null)
        {
            return null;
        }
        for (int i = 0; i < _signlist.Count;i++)
        {
            if (ID == _signlist[i].activity_id )
            {
                return _signlist[i];
            }
        }
        return null;
    }
    #endregion


	/// <summary>
	/// Starts the login popup chain once, only outside the guide, after character sync and when the
	/// module is unlocked. It returns true only when the chain was started.
	/// </summary>
	public bool _OpenActivity()
	{
		if (Singleton<GuideManager>.Instance.IsGuiding)
		{
			return false;
		}
		if (Singleton<ProxyUser>.Instance.SyncCharMsg==null)
		{
			return false;
		}
		if (!SystemUtil.IsUnlock(121)) //此份模块的权限 = 121
        {
            return false;
        }
        if (_hasPopActivity == true)
        {
            return false;
        }
		// Resets the cursor so the chain begins at the first activity by `window_order`.
		Index = 0;
		PopUI();
        _hasPopActivity = true;
		return true;
	}
    /// <summary>
    /// One step of the chain. It re-sorts by `window_order` and hands the item at `Index` to
    /// `Progress` with itself as the continuation, and the chain ends when `Index` reaches the list
    /// count.
    /// </summary>
    private void PopUI()
    {
        _activitylist.Sort(delegate (msg_ActivityData req1, msg_ActivityData req2)
        {
            return (int)(req1.window_order - req2.window_order);
        });
        if (Index < _activitylist.Count)
        {
            // Example: with Index 0, `Progress` takes item 0 and sets Index to 1, so the next
            // `PopUI` call takes item 1.
            Progress(_activitylist[Index], PopUI);
        }
    }

	#region Activity.
	/// <summary>
	/// Sets the stop flag before closing both popup windows, so continuations fired by closing them
	/// do nothing.
	/// </summary>
	public void CloseAllActivity()
	{
		closeActivity=true;
        Singleton<UIManager>.Instance.CloseUI(UIType.SignUI,false,false);
        Singleton<UIManager>.Instance.CloseUI(UIType.FirstChangeUI,false,false);
    }

	/// <summary>
	/// Progress the specified data and onComplete.
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="onComplete">On complete.</param>
	private void Progress(msg_ActivityData data, Action onComplete)
    {
		if (closeActivity)  return;

		Index++;
	  	
		//根据点击参数和客户端配置弹框
		bool canShow = (data.is_open_show == 0)?false:true;
        if (canShow)
        {
            canShow = (data.is_open == 1) ? true : false;
        }

        if (canShow)
		{
			if (int.Parse(data.window_temp) == (int)Global.Act_window_temp.Activity_addin)
            {
                if (isCanSign(data))
                {
                    SignUI signUI = Singleton<UIManager>.Instance.OpenUI(UIType.SignUI) as SignUI;
                    signUI.InitSign(SignUI.SignType.NO_REPEAT, data, PopUI);
                }
                else
                {
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                }              
            }
            else if (int.Parse(data.window_temp) == (int)Global.Act_window_temp.Activity_aded)
            {
                // Without the stored key no activity has been recorded as clicked, so the
                // first-change window opens.
                if (PlayerPrefs.HasKey(_activityKey))
                {
                    if (_activityInfo.check(data.activity_id))
                    {
                        if (onComplete != null)
                        {
                            onComplete();
                        }
                    }
                    else
                    {
                        FirstChangeUI firstInfo = Singleton<UIManager>.Instance.OpenUI(UIType.FirstChangeUI) as FirstChangeUI;
                        firstInfo.Init(data);                   
                    }
                }
                else
                {
                    FirstChangeUI firstInfo = Singleton<UIManager>.Instance.OpenUI(UIType.FirstChangeUI) as FirstChangeUI;
                    firstInfo.Init(data);
                }  
            }         
		}
		else
		{
			if (onComplete!=null)
			{
				onComplete();
			}
		}
	}

    /// <summary>
    /// Signable when the activity is a sign type and either there is no record yet, or `sign_state`
    /// is 0 with fewer sign-ins than days. Example: 7 days, 3 signed, state 0 gives true.
    /// </summary>
    public bool isCanSign(msg_ActivityData data)
    {   
        msg_SignData signdata = GetSignDatabyId(data.activity_id);
        if (data.itype != (uint)Global.Act_Type.Activity_Type_Sign)
        {
            return false;
        }
        if (signdata == null || signdata != null && signdata.sign_state == 0 && signdata.total_sign < data.param_list.Count)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Finished when `param` is not positive and the sign-in count has reached the number of days.
    /// It does not check the activity type.
    /// </summary>
    public bool isSignOver(msg_ActivityData data)
    {
        msg_SignData signdata = GetSignDatabyId(data.activity_id);
        if (data.param <= 0 && signdata != null && signdata.total_sign >= data.param_list.Count)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Reduces the login total to seconds of the day, shifts it by eight hours and wraps it. It
    /// then looks for a reward window containing that time whose bit (config id modulo 10) is not
    /// yet set in `sign_state`.
    /// </summary>
    public bool isCanOnline(msg_ActivityData data)
    {
        msg_SignData signdata = GetSignDatabyId(data.activity_id);
        if (data.itype != (uint)Global.Act_Type.Activity_Type_Online)
        {
            return false;
        }
 
        int time = Singleton<ProxyLogin>.Instance.GetTotalSeconds();
        // Example: a total of 100000 gives 13600, plus 28800 gives 42400, which is inside the day.
        // Because the check is `>` rather than `>=`, a value of exactly 86400 is kept.
        time = time % (24 * 3600);
        time = time + (8 * 3600);
        if (time > (24 * 3600))
        {
            time = time - (24 * 3600);
        }
        List<OnlineItemData> lists = getSignListByActivity(data);//获取此活动相关的在线奖励信息
        if (lists.Count > 0)
        {
            for (int i = 0; i < lists.Count; i++)
            {
                if (time >= lists[i].time[0] && time <= lists[i].time[1])
                {
                    // Example: config id 1003 gives bit 3, so the mask is 8. A zero result means
                    // this slot has not been claimed.
                    int id = lists[i].onlinedata.id % 10;
                    int num = 0;
                    if (signdata != null)
                    {
                        num = (int)signdata.sign_state & (1 << id);
                    }

                    if (signdata == null || num == 0)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Only the `Activity_aded` template qualifies. It is true unless the stored click info lists
    /// this activity, and true when nothing is stored at all.
    /// </summary>
    public bool isCanFirstChange(msg_ActivityData data)
    {
        if (int.Parse(data.window_temp) != (int)Global.Act_window_temp.Activity_aded)
        {
            return false;
        }
        if (PlayerPrefs.HasKey(_activityKey))
        {
            if (_activityInfo.check(data.activity_id))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }  
    }



 

    /// <summary>
    /// For sign activities, adds a `QianDao` marker when signing is possible and a config exists.
    /// Otherwise it removes the marker and, once sign-in is complete, marks the activity finished,
    /// which hides it from the open-only lists.
    /// </summary>
    public void HandleRedPointBySign()
    {
        if (_activitylist == null || _activitylist.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < _activitylist.Count; i++)
        {
            if (_activitylist[i].itype == (uint)Global.Act_Type.Activity_Type_Sign)
            {
                if (isCanSign(_activitylist[i]))
                {
                    ActivityConfig.activity common = ActivityConfig.FindactivityById((int)_activitylist[i].activity_id, false);
                    if (common == null)
                    {
                        continue;
                    }
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.AddNewInfo(ReadStateType.QianDao, (int)_activitylist[i].activity_id);

                }
                else
                {
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.RemoveNewInfo((int)_activitylist[i].activity_id);

                    if (isSignOver( _activitylist[i]))   //如果完全签到，那么不再显示
                    {
                        _activitylist[i].is_open = (int)Global.Act_Is_open.Act_finish;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds the `ONLINE` marker for online activities with an unclaimed current window and a
    /// config, and removes it otherwise.
    /// </summary>
    public void HandleRedPointByOnline()
    {
        if (_activitylist == null || _activitylist.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < _activitylist.Count; i++)
        {
            if (_activitylist[i].itype == (uint)Global.Act_Type.Activity_Type_Online)
            {
                if (isCanOnline(_activitylist[i]))
                {
                    ActivityConfig.activity common = ActivityConfig.FindactivityById((int)_activitylist[i].activity_id, false);
                    if (common == null)
                    {
                        continue;
                    }
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.AddNewInfo(ReadStateType.ONLINE, (int)_activitylist[i].activity_id);

                }
                else
                {
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.RemoveNewInfo((int)_activitylist[i].activity_id);
                }
            }
        }
    }
    /// <summary>
    /// A task activity gets a `Task` marker if it is still unclicked (first-change) or has any task
    /// ready to claim. Otherwise its marker is removed.
    /// </summary>
    public void HandleRedPointByTask()
    {
        if (_activitylist == null || _activitylist.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < _activitylist.Count; i++)
        {
            if (_activitylist[i].itype == (uint)Global.Act_Type.Activity_Type_Task)
            {
                if (isCanFirstChange(_activitylist[i]))
                {
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.AddNewInfo(ReadStateType.Task, (int)_activitylist[i].activity_id);
                }
                else if (RefreshTaskByOne(_activitylist[i].param_list))
                {
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.AddNewInfo(ReadStateType.Task, (int)_activitylist[i].activity_id);
                }
                else
                {
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.RemoveNewInfo((int)_activitylist[i].activity_id);
                }      
            }
        }
    }

    /// <summary>
    /// Applies the task and sign rules to the open `is_add` activities under the `JINCAI` marker
    /// type. Fetching the list re-sorts `_activitylist` by `sort`.
    /// </summary>
    public void HandleRedPointByJinCai()
    {
        List<msg_ActivityData> lists = getJinCailist();
        if (lists == null || lists.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < lists.Count; i++)
        {
            if (lists[i].is_open != 1)
            {
                continue;
            }
            if (lists[i].itype == (uint)Global.Act_Type.Activity_Type_Task)
            {
                if (isCanFirstChange(lists[i]))
                {
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.AddNewInfo(ReadStateType.JINCAI, (int)lists[i].activity_id);
                }
                else if (RefreshTaskByOne(lists[i].param_list) && lists[i].is_open == 1)
                {
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.AddNewInfo(ReadStateType.JINCAI, (int)lists[i].activity_id);
                }
                else
                {
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.RemoveNewInfo((int)lists[i].activity_id);
                }
            }
            else if (lists[i].itype == (uint)Global.Act_Type.Activity_Type_Sign)
            {
                if (isCanSign(lists[i]) && lists[i].is_open == 1)
                {
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.AddNewInfo(ReadStateType.JINCAI, (int)lists[i].activity_id);
                }
                else
                {
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.RemoveNewInfo((int)lists[i].activity_id);
                }
            }
        }
    }
    /// <summary>
    /// Closed activities lose their marker. Open task and sign activities get an `AllActivity`
    /// marker under the same rules as the task and sign passes.
    /// </summary>
    public void HandleRedPointByActivity()
    {
        List<msg_ActivityData> lists = _activitylist;
        if (lists == null || lists.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < lists.Count; i++)
        {
            if (lists[i].is_open != 1)
            {
                Singleton<ReadStateManager>.Instance.UnreadStateInfo.RemoveNewInfo((int)lists[i].activity_id);
                continue;
            }
            if (lists[i].itype == (uint)Global.Act_Type.Activity_Type_Task)
            {
                if (isCanFirstChange(lists[i]))
                {
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.AddNewInfo(ReadStateType.AllActivity, (int)lists[i].activity_id);
                }
                else if (RefreshTaskByOne(lists[i].param_list))
                {
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.AddNewInfo(ReadStateType.AllActivity, (int)lists[i].activity_id);
                }
                else
                {
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.RemoveNewInfo((int)lists[i].activity_id);
                }
            }
            else if (lists[i].itype == (uint)Global.Act_Type.Activity_Type_Sign)
            {
                if (isCanSign(lists[i]))
                {
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.AddNewInfo(ReadStateType.AllActivity, (int)lists[i].activity_id);
                }
                else
                {
                    Singleton<ReadStateManager>.Instance.UnreadStateInfo.RemoveNewInfo((int)lists[i].activity_id);
                }
            }
        }
    }


    /// <summary>
    /// Exposes the `PlayerPrefs` key so other code can read or write the same stored click info.
    /// </summary>
    public string GetActivityKey{ get { return _activityKey; } }

    /// <summary>
    /// Loads the click info and writes it back with `Save`, so the `PlayerPrefs` key exists after
    /// any sync or sign update.
    /// </summary>
    private void _initActivityInfo()
    {
        Load();

        for (int i = 0; i < _activitylist.Count; i++)
        {
            for (int j = _activityInfo.hasClickActivitys.Count - 1; j >= 0; j--)
            {
                if (_activitylist[i].activity_id == _activityInfo.hasClickActivitys[j])
                {
                }
            }
        }
        _activityInfo.Save(_activityKey);
    }
    
    /// <summary>
    /// Creates empty click info when nothing is stored. Otherwise it parses the stored JSON with
    /// LitJson and replaces a missing id list with an empty one, so callers can use
    /// `hasClickActivitys` directly.
    /// </summary>
    public void Load()
    {
        if (!PlayerPrefs.HasKey(_activityKey))
        {
            _activityInfo = new ActivityInfo();
            _activityInfo.hasClickActivitys = new List<uint>();
        }
        else
        {
            _activityInfo = JsonMapper.ToObject<ActivityInfo>(PlayerPrefs.GetString(_activityKey));
            if (null == _activityInfo.hasClickActivitys)
            {
                _activityInfo.hasClickActivitys = new List<uint>();
            }
        }
    }
    #endregion

    #region     任务  
    #region     任务  
    /// <summary>
    /// 发包
    /// </summary>
    /// <param name="taskId"></param>
    public void GetRewardReq(int taskId)
    {
        msg_IntValue msg = new msg_IntValue();
        msg._value = taskId;
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_ACT_TASK_REWAED_REQ, msg, GameSocketType.GameServer);
    }
    /// <summary>
    /// Applies the task reward and broadcasts a reward event. Task states update only when a later
    /// task-list message arrives.
    /// </summary>
    private void MSG_TASK_REWAED_RES(byte[] _msgData)
    {
        UseItemResMsg rs = GameSocketManager.ProtoBuf_Deserialize<UseItemResMsg>(_msgData);
        AwardManager.Instance.Reward(rs);
        Messenger.Broadcast(MSG_TASK.MSG_ACTIVITY_TASK_REWARD.ToString());
    }
    #endregion
    #endregion
 }
