/*
 * Keeps lucky-draw state for activities and turns it into data for the wheel UI. Draw requests go
 * out with an activity and a count. Lottery data from both the single reply and bulk sync messages
 * is merged into one dictionary keyed by activity id. The latest reward message becomes a list of
 * LuckValue by reading "item~count" award strings from ActivityDrawConfig. ActivityConfig's
 * param_list and ext_param_list supply the wheel slot order, the full prize list and the prices
 * for one and five draws.
 */
using System;
using System.Collections.Generic;
using MSG;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ProxyLuckDraw : Singleton<ProxyLuckDraw>, IProxy
{
    //本次抽奖结果
    private msg_lotteryUseItemResMsg msg_lotteryUseItemResMsg;
    /// <summary>
    /// One entry per activity_id; a newer message for the same activity replaces the older one.
    /// </summary>
    private Dictionary<int, MSG.msg_lotteryData> lotterDataDict = new Dictionary<int, msg_lotteryData>();
    /// <summary>
    /// Rebuilt from scratch on each reward message.
    /// </summary>
    private List<LuckValue> luckList = new List<LuckValue>();

    public override void Init()
    {
        base.Init();
        AddListener();
    }
    public override void Remove()
    {
        base.Remove();
        ReleaseListener();
    }
    /// <summary>
    /// 添加网络侦听
    /// </summary>
    public void AddListener()
    {
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_LUCK_LOTTERY_REWARD, MSG_LUCK_LOTTERY_REWARD);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_LUCK_LOTTERY_RES, MSG_LUCK_LOTTERY_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_LUCK_SYNC_LOTTERY, MSG_LUCK_SYNC_LOTTERY);
    }
    /// <summary>
    /// 去掉网络侦听
    /// </summary>
    public void ReleaseListener()
    {
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_LUCK_LOTTERY_REWARD, MSG_LUCK_LOTTERY_REWARD);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_LUCK_LOTTERY_RES, MSG_LUCK_LOTTERY_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_LUCK_SYNC_LOTTERY, MSG_LUCK_SYNC_LOTTERY);
    }

    #region 消息同步
    /// <summary>
    /// 抽奖请求
    /// </summary>
    public void MSG_LUCK_LOTTERY_REQ(int activity,int num)
    { 
        // The payload is positional: activity first, then the number of draws.
        msg_IntValues _msg = new msg_IntValues();
        _msg._value.Add(activity);
        _msg._value.Add(num);
        
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_LUCK_LOTTERY_REQ, _msg, GameSocketType.GameServer);
    }
     
    /// <summary>
    /// 抽奖奖励返回
    /// </summary>
    private void MSG_LUCK_LOTTERY_REWARD( byte[] _msgDatas)
    {
        // The latest reward is stored and the LuckValue list rebuilt before the broadcast, so
        // listeners read the new results.
        msg_lotteryUseItemResMsg = GameSocketManager.ProtoBuf_Deserialize<msg_lotteryUseItemResMsg>(_msgDatas);
        if (msg_lotteryUseItemResMsg != null)
        {
            AddItemServerModel();
            Messenger.Broadcast(MSG_LUCKDRAW.MSG_LUCK_AWARD.ToString());
        }
    }
    /// <summary>
    ///  抽奖数据返回
    /// </summary>
    private void MSG_LUCK_LOTTERY_RES(byte[] _msgDatas)
    {
        msg_lotteryData _msg = GameSocketManager.ProtoBuf_Deserialize<msg_lotteryData>(_msgDatas);
        if (_msg != null )
        {
            AddLotteryData(_msg);
                Messenger.Broadcast(MSG_LUCKDRAW.MSG_LUCK_LOTTERY.ToString());
        }
    }
    /// <summary>
    ///同步抽奖数据返回
    /// </summary>
    private void MSG_LUCK_SYNC_LOTTERY(byte[] _msgDatas)
    {
        // Merges every entry into the dictionary. A missing or empty list changes nothing, and
        // activities not in the message keep their old data.
        SyncLotteryData _msg = GameSocketManager.ProtoBuf_Deserialize<SyncLotteryData>(_msgDatas);
        if (_msg != null && _msg.list != null && _msg.list.Count>0) {

            foreach (msg_lotteryData data in _msg.list)
            {
                AddLotteryData(data);
            }
        }
    }
  
    #endregion

    private void AddLotteryData(MSG.msg_lotteryData data)
    {
        // The indexer adds or overwrites, so with duplicate activity ids the last one wins.
        lotterDataDict[data.activity_id] = data;
    }

    public MSG.msg_lotteryData GetLotteryData(int activityId)
    {
        if (lotterDataDict.ContainsKey(activityId))
        {
             return lotterDataDict[activityId];
        }
        return null;
    }

    /// <summary>
    /// Free when there is no data for the activity, the stored data is null, or daily_count is 0.
    /// For example, an activity never synced counts as free.
    /// </summary>
    public bool IsFree(int activityId)
    {
        if (!lotterDataDict.ContainsKey(activityId))
        {
            return true;
        }
        if (lotterDataDict[activityId]==null || lotterDataDict[activityId].daily_count == 0)
        {
            return true;
        }
        return false;
    }


    #region 幸运转盘
    //设置幸运转盘Item
    private void AddItemServerModel()
    {
        // Cleared first, so a reply with no items or no matching config leaves an empty list
        // rather than old results.
        luckList.Clear();
        if (msg_lotteryUseItemResMsg != null && msg_lotteryUseItemResMsg.items != null && msg_lotteryUseItemResMsg.items.Count>0 )
        {
            foreach (UseItemResMsg msg in msg_lotteryUseItemResMsg.items)
            {
                ActivityDrawConfig.activitydraw ad = ActivityDrawConfig.FindactivitydrawById((int)msg.src_id);
                if (ad != null) {
                    // award_item is split on '~'. For example, "1001~5" gives ItemModel(1001, 5),
                    // while an entry with fewer than two parts is skipped. The key stored is the
                    // draw config id, not the item id.
                    string[] strs = ad.award_item.Split(new char[] { '~' });
                    if (strs.Length > 1)
                    {
                        ItemModel model = new ItemModel(int.Parse(strs[0]), int.Parse(strs[1]));
                        LuckValue luck = new LuckValue(ad.id,model);
                        luckList.Add(luck);
                    }
                }
            }
        }
    }
    //GetItemID
    public List<int> GetLuckItems()
    {
        // Keys keep reward order, and the same draw id won twice appears twice.
        List<int> keys = new List<int>();
        foreach(LuckValue value in luckList)
        {
            keys.Add(value.Key);
        }
        return keys;
    }
    //根据Id 获取Model
    public ItemModel GetLuckItemModel(int luckId)
    {
        // Returns the first entry with that key, or null.
        foreach (LuckValue value in luckList)
        {
            if (value.Key == luckId) {
                return value.Item;
            }
        }
        return null;
    }
    //转盘停在什么位置
    public int GetTarget(int luckId,int activityId)
    {
        // Returns the slot index of luckId within param_list. For example, with "11~12~13" and
        // luckId 13 the result is 2. An id that is not found also gives 0, which is the same as
        // the first slot.
        int target = 0;
        ActivityConfig.activity activity = ActivityConfig.FindactivityById(activityId);
        if (activity != null && !string.IsNullOrEmpty(activity.param_list))
        {
            string[] param = activity.param_list.Split(new char[] { '~'});
            if (param != null && param.Length > 0) {
                for (int i = 0,count= param.Length;i<count;i++) {
                    // Any non-numeric part of param_list makes int.Parse throw.
                    if (int.Parse(param[i]) == luckId)
                    {
                        target = i;
                        break;
                    }
                }
            }
        }
        
        return target;
    }

    //获取本次次抽中的id
    public List<UseItemResMsg> GetUserItemResMsg()
    {
        // Returns the items of the most recent reward message; the next method returns the same
        // list.
        return msg_lotteryUseItemResMsg.items;
    }
    //获取本次抽奖的所有数据
    public List<UseItemResMsg> GetUserAllItemResMsg()
    {
        return msg_lotteryUseItemResMsg.items;
    }
    //获取活动详情
    public List<ItemModel> GetAllData(int activityId)
    {
        // Maps every id in param_list through ActivityDrawConfig to an ItemModel. Ids without a
        // config or with a malformed award are skipped, so the list can be shorter than the number
        // of slots GetTarget indexes.
        ActivityConfig.activity activity = ActivityConfig.FindactivityById(activityId);
        List<ItemModel> dataList = new List<ItemModel>();
        List<int> plist = new List<int>();
        if (activity != null && !string.IsNullOrEmpty(activity.param_list))
        {
            string[] param = activity.param_list.Split(new char[] { '~' });
            if (param.Length > 0) {
                foreach (string p in param) {
                    plist.Add(int.Parse(p));
                }
            }
        }
        for (int i = 0, count = plist.Count; i < count; i++)
        {
            ActivityDrawConfig.activitydraw ad = ActivityDrawConfig.FindactivitydrawById(plist[i]);
            if (ad!=null)
            {
                string[] strs = ad.award_item.Split(new char[] { '~' });
                if (strs.Length > 1)
                {
                    ItemModel model = new ItemModel(int.Parse(strs[0]), int.Parse(strs[1]));
                    dataList.Add(model);
                }
            }
        }
        return dataList;
      }


    //获取消费列表
    public List<LucknumberBuy> GetBtnDatas(int activityId)
    {
        // Only the first part of ext_param_list is used, as the price of one draw. It yields two
        // buttons with item id 3: one draw at that price and five draws at five times it. For
        // example, 100 gives 100 and 500.
        List<LucknumberBuy> dataList = new List<LucknumberBuy>();
        ActivityConfig.activity activity = ActivityConfig.FindactivityById(activityId);
        if (activity!=null)
        {
           string[] btn = activity.ext_param_list.Split(new char[] { '~' });
           if(btn.Length>0)
            {
                LucknumberBuy luck = new LucknumberBuy(activityId, 1,new ItemModel(3, int.Parse(btn[0])));
                dataList.Add(luck);
                LucknumberBuy luck1 = new LucknumberBuy(activityId, 5, new ItemModel(3, int.Parse(btn[0])*5));
                dataList.Add(luck1);
            }
        }
        return dataList;
    }  
    #endregion
}

/// <summary>
/// Pairs a draw config id (Key) with the item it awards; both values are fixed at construction.
/// </summary>
public class LuckValue
{
    private int key;
    private ItemModel item;

    public LuckValue(int key,ItemModel item)
    {
        this.key = key;
        this.item = item;
    }
    public int Key
    {
        get { return key; }
    }
    public ItemModel Item
    {
        get { return item; }
    }

}
