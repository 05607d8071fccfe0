/*
 * Keeps the player's cup achievements from the server in a dictionary keyed by cup id and answers
 * UI queries over them by group. Init registers handlers for the cup list and reward responses and
 * for a pop request, and Remove unregisters them. Each cup list response updates or creates
 * entries. An entry that moves from state 0 to finished, outside groups 90 and 91 and with Dialogs
 * above zero, is queued and broadcast. Each pop request takes one queued item and opens the finish
 * UI, or calls the close callback when the queue is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// 杯赛成就代理
/// </summary>
public class ProxyAchievement : Singleton<ProxyAchievement>, IProxy
{
    private Dictionary<uint, Achievement> _achievementDic = new Dictionary<uint, Achievement>();
    private Queue<Achievement> _cacheAchievements = new Queue<Achievement>();
    /// <summary>
    /// -1 means not counted yet. GetGoldCupCountStr fills it on first use, and because it tests for
    /// &lt;= 0, a count of 0 is redone on every call.
    /// </summary>
    private int _goldCupCount = -1; //金杯数量

    public ProxyAchievement() : base()
    {

    }


    public override void Init()
    {
        base.Init();
        // Each handler added here is removed in ReleaseListener with the same type and delegate,
        // so the two methods must stay in step.
        AddListener();
    }

    public override void Remove()
    {
        base.Remove();
        ReleaseListener();
    }

    public void AddListener()
    {
        MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_CUP_LIST_RES, MSG_CUP_LIST_RES);
        MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_CUP_REWARD_RES, MSG_CUP_REWARD_RES);
        Messenger.AddListener<Action>(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_POP.ToString(), _PopFinishUI);
    }

    public void ReleaseListener()
    {
        MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_CUP_LIST_RES, MSG_CUP_LIST_RES);
        MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_CUP_REWARD_RES, MSG_CUP_REWARD_RES);
        Messenger.RemoveListener<Action>(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_POP.ToString(), _PopFinishUI);
    }

    /// <summary>
    /// 获取杯赛成就主页面总成就信息,以进度判断，显示第一个为完成达到的和最后一条
    /// </summary>
    /// <returns></returns>
    public Achievement GetCurTotalAchievement()
    {
        Achievement achievementTotal = null;
        List<Achievement> list = GetAchievementByGroup(90, true); //获取总成就
        if(list != null && list.Count > 0)
        {
            for(int i = 0, icount = list.Count; i < icount; i++)
            {
                // Takes the first entry in group sort order whose state is 1 or 0. For states [2,
                // 2, 1, 0] that is the third entry; if no state matches, the last entry is used
                // instead.
                if(list[i].CurState == 1u || list[i].CurState == 0u)
                {
                    achievementTotal = list[i];
                    break;
                }
            }

            if (achievementTotal == null)
            {
                achievementTotal = list[list.Count - 1];
            }
        }

        return achievementTotal;
    }

    public List<Achievement> GetNomalAchievements()
    {
        List<Achievement> listAchievement = new List<Achievement>();
        // Groups 90 and 91 are left out. Every member of a group maps to the same representative,
        // so the Contains check keeps one per group.
        foreach(var achievement in _achievementDic.Values)
        {
            if(achievement.Config.Group == 90 || achievement.Config.Group == 91)
            {
                continue;
            }

            var finishAchievement = GetAchievementFinish(achievement);
            if(finishAchievement != null && !listAchievement.Contains(finishAchievement))
            {
                listAchievement.Add(finishAchievement);
            }
        }

        listAchievement.Sort(Achievement.SortByList);

        return listAchievement;
    }

    /// <summary>
    /// 获取成就组已完成的成就,只显示一个
    /// </summary>
    /// <param name="achievement"></param>
    /// <returns></returns>
    public Achievement GetAchievementFinish(Achievement achievement)
    {
        Achievement achievementFinish = null;
        if(achievement != null)
        {
            List<Achievement> listAchievement = GetAchievementByGroup(achievement.Config.Group, true);
            if(listAchievement != null && listAchievement.Count > 0)
            {
                for(int i = 0, icount = listAchievement.Count; i < icount; i++)
                {
                   // The loop does not stop at the first hit, so the last finished entry in sort
                   // order wins. For finished entries at indexes 0 and 1, index 1 is returned. The
                   // fallback to the first entry applies only when its Hidden is 1; otherwise the
                   // result is null.
                   if(listAchievement[i].IsFinish())
                    {
                        achievementFinish = listAchievement[i];
                    }
                }

                //没完成则显示列表第一条
                if(achievementFinish == null && listAchievement[0].Config.Hidden == 1)
                {
                    achievementFinish = listAchievement[0];
                }
            }
        }

        return achievementFinish;
    }

    public Achievement GetAchievementByGroupSort(int groupId, int groupSort)
    {
        Achievement result = null;
        // Returns the first match in dictionary enumeration order, or null when no entry matches.
        foreach (Achievement a in _achievementDic.Values)
        {
            if (a.Config.Group == groupId && a.Config.GroupSort == groupSort)
            {
                result = a;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// 获取成就组的成就，[groupId:组id，sort:是否排序]
    /// </summary>
    /// <param name="groupId"></param>
    /// <returns></returns>
    public List<Achievement> GetAchievementByGroup(int groupId, bool sort)
    {
        List<Achievement> list = new List<Achievement>();
        foreach (Achievement a in _achievementDic.Values)
        {
            if (a.Config.Group == groupId)
            {
                list.Add(a);
            }
        }

        // With sort false the list keeps dictionary enumeration order.
        if(sort)
        {
            list.Sort(Achievement.SortByGroup);
        }

        return list;
    }




    #region --------动态缓存队列以及下一次UI打开前缓存弹出界面的处理-----
    //动态成就完成界面缓存
    private void _AddCacheAchievement(Achievement item)
    {
        // Stops the same achievement from being queued twice while it waits to be shown.
        if(!_cacheAchievements.Contains(item))
        {
            _cacheAchievements.Enqueue(item);
        }
    }

    private void _PopFinishUI(Action onClose)
    {
        if (_cacheAchievements.Count > 0)
        {
            Achievement cachieve = DequeueCacheAchievement();
            if (cachieve != null)
            {
                // When an item is shown, onClose is handed to the finish UI rather than called
                // here.
                AchievementFinishUI.Open(cachieve, onClose);
            }
        }
        else
        {
            if (onClose != null)
            {
                onClose();
            }
        }
    }
    #endregion



    /// <summary>
    /// 获取完成杯赛的数量带/
    /// </summary>
    /// <returns></returns>
    public string GetGoldCupCountStr()
    {
        // Counts cup configs with iQuality 3 as the total that progress is shown against.
        if(_goldCupCount <= 0)
        {
            _goldCupCount = 0;
            foreach (CupConfig.cup c in CupConfig.GetDict().Values)
            {
                if (c.iQuality == 3)
                {
                    _goldCupCount++;
                }
            }
        }


        // Takes the progress of the group 91, sort 3 achievement and formats it against the
        // counted total.
        Achievement achievement = Singleton<ProxyAchievement>.Instance.GetAchievementByGroupSort(91, 3);
        return TextUtil.NumFormat1(achievement.Progress, _goldCupCount);
    }


    /// <summary>
    /// 取得当前动态成就缓存队列
    /// </summary>
    /// <returns></returns>
    public Achievement DequeueCacheAchievement()
    {
        // Returns null on an empty queue instead of letting Dequeue throw.
        return _cacheAchievements.Count > 0 ? _cacheAchievements.Dequeue() : null;
    }


    /// <summary>
    /// 清理动态成就缓存队列
    /// </summary>
    public void ClearAllDatas()
    {
        // Only the pop queue is emptied; the achievement dictionary is kept.
        _cacheAchievements.Clear();
    }


    public bool IsRewardTip()
    {
        bool b = false;
        // True as soon as any achievement reports IsGetReward; false for an empty dictionary.
        foreach (Achievement a in _achievementDic.Values)
        {
            if(a.IsGetReward())
            {
                b = true;
                break;
            }
        }

        return b;
    }

    public bool IsRewardTip(int groupId)
    {
        bool b = false;
        // Unsorted, since only whether a match exists matters here.
        List<Achievement> achievements = GetAchievementByGroup(groupId, false);
        for(int i = 0, icount = achievements.Count; i < icount; i++)
        {
            if(achievements[i].IsGetReward())
            {
                b = true;
                break;
            }    
        }

        return b;
    }


    #region ---------------客户端消息请求发送----------------
    /// <summary>
    /// 杯赛成就领取请求
    /// </summary>
    /// <param name="achieveId"></param>
    public void MSG_CUP_REWARD_REQ(int achieveId)
    {
        MSG.msg_IntValue message = new MSG.msg_IntValue();
        message._value = achieveId;
        // The id travels as a plain int message to the game server, and the reply is handled by
        // MSG_CUP_REWARD_RES.
        GameSocketManager.Instance.SendMsg(MSG.MSG_TYPE.MSG_CUP_REWARD_REQ, message, GameSocketType.GameServer);
    }
    #endregion


    #region ---------------消息回调处理---------------
    //玩家成就列表回调
    private void MSG_CUP_LIST_RES(byte[] _data)
    {
        MSG.CupListResMsg msgValue = GameSocketManager.ProtoBuf_Deserialize<MSG.CupListResMsg>(_data);
        for (int i = 0, icount = msgValue.cupList.Count; i < icount; i++)
        {
            MSG.CupData msgData = msgValue.cupList[i];
            // Cups with no config entry are skipped and never stored.
            CupConfig.cup cupItem = CupConfig.FindcupById((int)msgData.cup_id, false);
            if (cupItem == null)
            {
                continue;
            }

            if (_achievementDic.ContainsKey(msgData.cup_id))
            {
                // The old state is read before Init overwrites it, so the 0-to-finished change can
                // be seen. For example, old state 0, now finished, group 5 and Dialogs 1 means the
                // entry is queued and broadcast.
                uint preState = _achievementDic[msgData.cup_id].CurState;
                _achievementDic[msgData.cup_id].Init(msgData, cupItem);

                if (preState == 0u && _achievementDic[msgData.cup_id].IsFinish() && _achievementDic[msgData.cup_id].Config.Group != 90 && _achievementDic[msgData.cup_id].Config.Group != 91 && _achievementDic[msgData.cup_id].Config.Dialogs > 0)
                {
                    _AddCacheAchievement(_achievementDic[msgData.cup_id]);
                    Messenger.Broadcast<Achievement>(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_DYNAMIC.ToString(), _achievementDic[msgData.cup_id]);
                }
            }
            else
            {
                // New entries are only stored, never queued, so the first list received triggers
                // no finish popups.
                Achievement achievement = new Achievement();
                achievement.Init(msgData, cupItem);
                _achievementDic.Add(msgData.cup_id, achievement);
            }
        }

        // Sent once, after the whole list has been applied.
        Messenger.Broadcast(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_UPDATE.ToString());
    }

    //杯赛成就领取回调
    private void MSG_CUP_REWARD_RES(byte[] _data)
    {
        MSG.UseItemResMsg msgValue = GameSocketManager.ProtoBuf_Deserialize<MSG.UseItemResMsg>(_data);
        // The reward reply goes to AwardManager; this handler does not change the achievement
        // dictionary.
        Singleton<AwardManager>.Instance.Reward(msgValue);
    }
    #endregion
}
