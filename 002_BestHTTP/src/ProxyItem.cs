/*
 * Keeps the client's item inventory from server sync messages and answers count and affordability
 * questions about it. Init registers two MessageCenter handlers and Remove unregisters them. The
 * sync handler stores the first message whole and merges later ones into it. Count lookups send
 * IDs 1 to 5 to ProxyUser and read all others from the stored list. Every cost check builds on
 * GetItemNum, and CostCheckByReplace can cover a shortfall with a substitute item named in the
 * item config. MSG_USE_ITEM_REQ records the use type so the reply handler can pick its failure
 * tooltip.
 */
using System.Collections.Generic;

public class ProxyItem : Singleton<ProxyItem>, IProxy
{  
    /// <summary>
    /// Holds the first sync message received, and later syncs are merged into its items list; it is
    /// null until then or after ClearAllDatas, and lookups then return null or zero.
    /// </summary>
    private MSG.SyncItemMsg _syncItemMsg;


    /// <summary>
    /// Use type of the most recent MSG_USE_ITEM_REQ, read by MSG_USE_ITEM_RES; with several
    /// requests in flight, every reply sees the last one's type.
    /// </summary>
    private uint _useType = 0;

    public ProxyItem()
    {
    }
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

    public void AddListener()
    {
        // ReleaseListener must remove the same message and delegate pairs registered here, so a
        // handler added here needs a matching removal there.
        MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_SYNC_ITEM, MSG_SYNC_ITEM);
        MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_USE_ITEM_RES, MSG_USE_ITEM_RES);
    }

    public void ReleaseListener()
    {
        MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_SYNC_ITEM, MSG_SYNC_ITEM);
        MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_USE_ITEM_RES, MSG_USE_ITEM_RES);
    }

    public List<MSG.ItemData> GetSyncItems()
    {
        // Returns the stored list itself rather than a copy, so a caller's changes show in later
        // lookups; null before the first sync.
        return _syncItemMsg != null ? _syncItemMsg.items : null;
    }
    //得到某道具信息
    public MSG.ItemData GetItem(int itemId)
    {
        MSG.ItemData res = null;
        if (_syncItemMsg != null)
        {
            // Linear scan that returns the first entry whose itemid matches; null when nothing is
            // synced or no entry matches.
            for (int i = 0; i < _syncItemMsg.items.Count; i++)
            {
                if (_syncItemMsg.items[i].itemid == itemId)
                {
                    res = _syncItemMsg.items[i];
                    break;
                }
            }
        }
        return res;
    }
    //得到某道具数量
    public int GetItemNum(int itemId)
    {
        int num = 0;

        // IDs 1 to 5 are counted by ProxyUser rather than the synced list; any other ID missing
        // from the list counts as 0.
        if (itemId == 1 || itemId == 3 || itemId == 5 || itemId == 4 || itemId == 2)
        {
            num = Singleton<ProxyUser>.Instance.GetItemNum(itemId);
        }
        else
        {
            MSG.ItemData item = GetItem(itemId);

            if (item != null)
            {
                num = (int)item.num;
            }
        }
        
        return num;
    }

    public bool CostCheck(List<ItemModel> costModels)
    {
        // Sums duplicate entries by Type before checking, e.g. entries (7,3) and (7,4) become 7→7,
        // so the total must be held rather than each entry; a null list throws on Count.
        Dictionary<int, int> countItems = new Dictionary<int, int>();
        for (int i = 0, count = costModels.Count; i < count; i++)
        {
            int key = costModels[i].Type;
            int value = costModels[i].Num;
            if (countItems.ContainsKey(costModels[i].Type))
            {
                countItems[key] += value;
            }
            else
            {
                countItems.Add(key, value);
            }
        }
        return CostCheck(countItems);
    }

    //检查是否能消耗
    public bool CostCheck(Dictionary<int, int> costModels)
    {

        bool isCanCost = true;
        // A null or empty dictionary counts as affordable; otherwise the first item held in too
        // small a number ends the check with false.
        if (costModels != null && costModels.Count > 0)
        {
            foreach (KeyValuePair<int, int> kv in costModels)
            {
                if (!CostCheck(kv.Key, kv.Value))
                {
                    isCanCost = false;
                    break;
                }
            }
        }
        return isCanCost;
    }

    //检查是否能消耗,消耗替换
    public bool CostCheckByReplace(List<ItemModel> costModels)
    {
        // Aggregates the same way as CostCheck(List), then calls the dictionary overload with
        // replace left false, so this path only checks and never rewrites the cost.
        Dictionary<int, int> countItems = new Dictionary<int, int>();
        for (int i = 0, count = costModels.Count; i < count; i++)
        {
            int key = costModels[i].Type;
            int value = costModels[i].Num;
            if (countItems.ContainsKey(costModels[i].Type))
            {
                countItems[key] += value;
            }
            else
            {
                countItems.Add(key, value);
            }
        }
        return CostCheckByReplace(countItems);
    }

    //检查是否能消耗,消耗替换
    public bool CostCheckByReplace(Dictionary<int, int> costModels, bool replace = false)
    {
        // notEnoughs collects substitute totals keyed by substitute ID, and susNums collects each
        // original item's shortfall.
        Dictionary<int, int> notEnoughs = new Dictionary<int, int>();
        bool isCanCost = true;
        if (costModels != null && costModels.Count > 0)
        {
            Dictionary<int, int> susNums = new Dictionary<int, int>();
            foreach (KeyValuePair<int, int> kv in costModels)
            {
                int myNum = GetItemNum(kv.Key);
                int needNum = kv.Value;
                if (myNum < needNum)
                {
                    if (susNums.ContainsKey(kv.Key))
                    {
                        susNums[kv.Key] += (needNum - myNum);
                    }
                    else
                    {
                        susNums.Add(kv.Key, needNum - myNum);
                    }

                    // An item held in too small a number must name a substitute in its config
                    // parameter; a missing config entry, an empty parameter, or fewer than two
                    // numbers fails the whole check at once.
                    ItemConfig.item item = ItemConfig.FinditemById(kv.Key);

                    if (item != null && !string.IsNullOrEmpty(item.parameter))
                    {
                        List<int> com = ToolUtils.ConvertStrToInt(item.parameter);

                        if (com != null && com.Count > 1)
                        {
                            // The first number is the substitute ID and the second how many of it
                            // replace one missing unit; e.g. need 5, hold 2, parameter giving [9,
                            // 2] adds 2 × 3 = 6 of item 9.
                            int subId = com[0];
                            int subNum = com[1];
                            subNum = subNum * (needNum - myNum);
                            if (notEnoughs.ContainsKey(subId))
                            {
                                notEnoughs[subId] += subNum;
                            }
                            else
                            {
                                notEnoughs.Add(subId, subNum);
                            }
                        }
                        else
                        {
                            isCanCost = false;
                            break;
                        }
                    }
                    else
                    {
                        RENMERIODebuger.LogError("itemConfig.parameter is null, config id:" + kv.Key);
                        isCanCost = false;
                        break;
                    }
                }
            }

            // Substitute totals are checked only after all shortfalls are known, so two items
            // sharing a substitute are checked against their combined need.
            if (isCanCost && notEnoughs.Count > 0)
            {
                foreach (KeyValuePair<int, int> kv in notEnoughs)
                {
                    if (!CostCheck(kv.Key, kv.Value))
                    {
                        isCanCost = false;
                        break;
                    }
                }
            }

            // With replace set, the caller's dictionary is changed in place: substitutes are
            // added, each shortfall is taken off its original item, and entries at zero or less
            // are dropped; in the example {A:5} becomes {A:2, 9:6}.
            if (isCanCost && notEnoughs.Count > 0 && replace)
            {
                foreach (KeyValuePair<int, int> kv in notEnoughs)
                {
                    if (costModels.ContainsKey(kv.Key))
                    {
                        costModels[kv.Key] += kv.Value;
                    }
                    else
                    {
                        costModels.Add(kv.Key, kv.Value);
                    }
                }

                foreach (KeyValuePair<int, int> kv in susNums)
                {
                    if (costModels.ContainsKey(kv.Key))
                    {
                        costModels[kv.Key] -= kv.Value;
                        if (costModels[kv.Key] <= 0)
                        {
                            costModels.Remove(kv.Key);
                        }
                    }
                    else
                    {
                        RENMERIODebuger.LogError("扣除原材料错误");
                    }
                }
            }
        }
        return isCanCost;
    }

    //检查是否能消耗
    public bool CostCheck(int type, int costNum)
    {
        // True when the held count is at least costNum, so a cost of zero or less always passes.
        return (GetItemNum(type) < costNum) ? false : true;
    }
    
    public void ClearAllDatas()
    {
        // With the stored message dropped, the next sync replaces the inventory wholesale instead
        // of merging into it.
        _syncItemMsg = null;
    }

    public void MSG_USE_ITEM_REQ(MSG.UseItemReqMsg.Use type, int items, int num)
    {
        MSG.UseItemReqMsg msg = new MSG.UseItemReqMsg();
        msg.type = (uint)type;
        msg.items = (uint)items;
        msg.num = (uint)num;

        int kind = ItemConfig.FinditemById(items).type;

        // Recorded before sending so the reply handler knows which kind of request it is
        // answering.
        _useType = (uint)type;

        GameSocketManager.Instance.SendMsg(MSG.MSG_TYPE.MSG_USE_ITEM_REQ, msg, GameSocketType.GameServer);
    }
    #region 网络消息接收回调
    private void MSG_SYNC_ITEM(byte[] _msgData)
    {
        MSG.SyncItemMsg msg = GameSocketManager.ProtoBuf_Deserialize<MSG.SyncItemMsg>(_msgData);

        // The first sync is taken as the whole inventory; later ones update num and daily_num of
        // matching items and append new ones, but never remove any.
        if (_syncItemMsg == null)
        {
            _syncItemMsg = msg;
        }
        else if (msg != null)
        {
            for (int i = 0; i < msg.items.Count; i++)
            {
                MSG.ItemData data = GetItem((int)msg.items[i].itemid);

                if (data != null)
                {
                    data.num = msg.items[i].num;
                    data.daily_num = msg.items[i].daily_num;
                }
                else
                {
                    _syncItemMsg.items.Add(msg.items[i]);
                }
            }
        }
        // Broadcast after every sync, including one that deserialized to null, so listeners
        // refresh their item displays.
        Messenger.Broadcast(MSG_UI.ON_SYNC_ITEM.ToString());

    }
  
    private void MSG_USE_ITEM_RES(byte[] _msgData)
    {
        MSG.UseItemResMsg msg = GameSocketManager.ProtoBuf_Deserialize<MSG.UseItemResMsg>(_msgData);

        // errorCode 0 passes the reply to AwardManager and plays a UI sound; on failure the stored
        // use type picks the tooltip, and types other than 0 and 1 are only logged.
        if (msg.errorCode == 0)
        {
            AwardManager.Instance.Reward(msg);
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_shiyongdaoju");
        }
        else if (_useType == 1)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.UseFail);
        }
        else if (_useType == 0)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.SaleFail);
        }
        else
        {
            RENMERIODebuger.LogError("请添加其他错误处理");
        }
    }
    #endregion

    public bool IsEnoughVoucher(int id)
    {
        // True for any count other than zero.
        return GetItemNum(id)== 0 ? false: true;
    }

    //找出需要购买的物品
    public ItemModel GetNeedBuyItem(List<ItemModel> needItems)
    {
        // Returns the first entry in list order whose own Num exceeds the held count; unlike
        // CostCheck(List), duplicate Types are not summed. Null when every entry is covered.
        foreach (var item in needItems)
        {
            if (GetItemNum(item.Type)<item.Num)
            {
                return item;
            } 
        }
        return null;
    }
}
