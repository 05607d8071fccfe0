/*
 * Turns server item-use responses into a sequence of reward popups, and mediates purchases when
 * the player lacks the cost item. Rewards from one or more responses are sorted by _JudeRewardType
 * into four lists. _PopupUI then shows one list at a time, passing itself as the popup's callback
 * so each callback opens the next. After the last list it broadcasts an achievement message.
 * CostCheck opens BuyGoodUI when an item cannot be afforded. Enqueue stores purchase models, and
 * ProgressMsg pairs each incoming response with the oldest queued model, running its success or
 * failure callback instead of showing rewards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;    

    public class AwardManager : Singleton<AwardManager>
    {
        /// <summary>
        /// 购买确认队列
        /// </summary>
        private Queue<CostCheckModel> _costCheckModels = new Queue<CostCheckModel>();
        /// <summary>
        /// These four lists are emptied by ClearData, refilled for each reward batch by
        /// _JudeRewardType, and drained by _PopupUI in a fixed order: props, cards, figures, then
        /// card packages.
        /// </summary>
        private List<MSG.RewardConTent> _propList = new List<MSG.RewardConTent>();//奖励是道具的列表
        private List<MSG.RewardConTent> _figureList = new List<MSG.RewardConTent>();//奖励是人物的列表
        private List<MSG.RewardConTent> _cardList = new List<MSG.RewardConTent>();//奖励是卡牌的列表    
        private List<MSG.RewardConTent> _cardPackageList = new List<MSG.RewardConTent>();//奖励是卡包的列表

        public void ProgressMsg(MSG.UseItemResMsg useItemResMsg)  //开包， 处理消息
        {
            // The server result decides the outcome only when no purchase is queued; otherwise it
            // is replaced by a fresh local cost check.
            bool flag = ToolUtils.CheckSucess(useItemResMsg.errorCode);
            if (_costCheckModels.Count > 0)
            {
                // Responses consume queued models oldest first, one model per response. A response
                // that arrives while the queue is empty is treated as a pack opening.
                CostCheckModel model = _costCheckModels.Dequeue();
                flag = Singleton<ProxyItem>.Instance.CostCheck(model.CostType, model.CostNum);
                if (flag)   //购买成功
                {
                    if (model.onBuySucess != null)
                    {
                        model.onBuySucess();
                    }
                }
                else   //失败，弹出提示
                {
                    if (model.onBuyFail != null)
                    {
                        model.onBuyFail();
                    }
                    // On failure the model's own callback runs first, then the generic buy-failure
                    // tip is shown.
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.buyFail);
                }
            }
            else if (flag)   //开包
            {
                Reward(useItemResMsg);
            }
            else
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.buyFail);
            }
        }

        /// <summary>
        /// 复购
        /// </summary>
        /// <param name="costType"></param>
        /// <param name="costNum"></param>
        /// <param name="buySucess"></param>
        /// <param name="buyFail"></param>
        /// <returns></returns>
        public bool CostCheck(int costType, int costNum, Action buySucess, Action buyFail = null)
        {
            // The affordability result is returned at once. When it is true, neither callback is
            // invoked here. When it is false, the callbacks are only handed to BuyGoodUI, which
            // opens only if both an item config and a shop entry exist; otherwise an error is
            // logged.
            bool canBuy = Singleton<ProxyItem>.Instance.CostCheck(costType, costNum);
            if (!canBuy)
            {
                ItemConfig.item tmpItem = ItemConfig.FinditemById(costType);
                if (tmpItem != null)
                {
                    // The shop entry is looked up by the item's own type and id, so a cost item
                    // with no shop listing gets no purchase window.
                    ShopConfig.shop tmpShop = ShopHelper.GetShopConfig((Define.ItemType)tmpItem.type, tmpItem.id);
                    if (tmpShop != null)
                    {
                        CostCheckModel model = new CostCheckModel();
                        model.Init(costType, costNum, buySucess, buyFail);
                        BuyGoodUI.Open(model);
                    }
                    else
                    {
                        RENMERIODebuger.LogError("查找不到shop config, item id:" + costType);
                    }
                }
                else
                {
                    RENMERIODebuger.LogError("查找不到item config, item id:" + costType);
                }
            }

            return canBuy;
        }

        /// <summary>
        /// 购买物品
        /// </summary>
        /// <param name="model"></param>
        public void Enqueue(CostCheckModel model)
        {
            // Null models are ignored, so they neither take a queue slot nor get paired with a
            // response.
            if (model != null)
            {
                _costCheckModels.Enqueue(model);
            }
        }

        // 处理奖励结果
        public bool Reward(MSG.UseItemResMsg useItemResMsg)              //打开 宝箱
        {
            // A null message or any non-zero errorCode counts as failure; the FailLingqu tip is
            // shown and the reward lists are left untouched.
            bool flag = useItemResMsg != null && useItemResMsg.errorCode == 0;

            if (flag)
            {
                // Clearing first drops anything left from an earlier batch, so only this
                // response's rewards are shown.
                ClearData();
                _JudeRewardType(useItemResMsg.reward);
                _PopupUI();
            }
            else
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.FailLingqu);
            }
            return flag;
        }

        public bool RewardList(List<MSG.UseItemResMsg> userItemResMsglist, Action onClose = null)
        {
            bool flag = false;
            // If at least one message carries USE_SUCCESS the whole list is shown; only when none
            // does is the failure tip shown instead.
            foreach (MSG.UseItemResMsg item in userItemResMsglist)
            {
                if (item != null && item.errorCode == (uint)MSG.UseItemResMsg.ERRCODE.USE_SUCCESS)                 //error是0才能开宝箱
                {
                    flag = true;
                    break;
                }
            }
            if (flag)
            {
                ClearData();
                // Rewards of every message in the list go into one batch, so props with the same
                // id are summed across messages and a single popup sequence covers them all.
                foreach (MSG.UseItemResMsg item in userItemResMsglist)
                {
                    UnityEngine.Debug.Log("item.reward: " + item.reward.Count);
                    _JudeRewardType(item.reward);
                }
                _PopupUI();
            }
            else
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.FailLingqu);
            }
            return flag;
        }

        //  引起重视：递归弹窗
        /// <summary>
        /// 逐个弹窗各个界面
        /// </summary>
        private void _PopupUI()               
        {
            // Each call shows only the first non-empty list and hands _PopupUI itself as the
            // callback, so the chain moves one category per callback. For example, a batch with
            // props and one card package shows the prop tip, then the package UI on its callback,
            // then the achievement broadcast on that callback.
            if (_propList != null && _propList.Count > 0)
            {
                _PopPropUI(_PopupUI);
                // The list is cleared right after its popup is opened, so the next _PopupUI call
                // finds it empty and moves on to the next category.
                _propList.Clear();
            }
            else if (_cardList != null && _cardList.Count > 0)
            {
                _PopCardUI(_PopupUI);
                _cardList.Clear();
            }
            else if (_figureList != null && _figureList.Count > 0)
            {
                _PopFigureUI(_PopupUI);
                _figureList.Clear();
            }
            else if (_cardPackageList != null && _cardPackageList.Count > 0)
            {
                _PopBagPagkageUI(() =>
                {
                    // Card packages are cleared inside the callback instead, only once the package
                    // UI calls back.
                    _cardPackageList.Clear();
                    _PopupUI();                                      
                });
            }
            else
            {
                // With every list empty, the chain ends by broadcasting the achievement-pop
                // message with a callback that runs the system unlock check.
                Messenger.Broadcast<Action>(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_POP.ToString(), () =>
                {
                    SystemUtil.HandleSystemUnlock();
                });
            }
        }

        /// <summary>
        /// 人物展示。。
        /// </summary>
        /// <param name="callBack">回调，点击关闭时调用</param>
        private void _PopFigureUI(System.Action callBack)
        {
            RENMERIODebuger.LogError("进来_PopFigureUI");
            if (_figureList.Count > 0)
            {
                FigureInfoUI figUI = Singleton<UIManager>.Instance.OpenUI(UIType.FigureInfoUI) as FigureInfoUI;
                // Only the first figure entry is shown; the rest of the list is cleared by
                // _PopupUI without a popup of its own.
                figUI.Show((MSG.RewardConTent.REWARDMARK)_figureList[0].rewardtype, (int)_figureList[0].rewardid, callBack);
            }
            else
            {
                if (callBack != null)
                {
                    callBack();
                }
            }
        }

        /// <summary>
        /// 道具提示
        /// </summary>
        /// <param name="callBack">回调，点击关闭时调用</param>
        private void _PopPropUI(System.Action callBack)
        {
            RENMERIODebuger.LogError("进来_PopPropUI");
            if (_propList.Count > 0)
            {
                AwardTipUI tipUI = Singleton<UIManager>.Instance.OpenUI(UIType.AwardTipUI) as AwardTipUI;        // 奖励列表
                tipUI.AwardToolTips(_propList, callBack);
            }
            else
            {
                if (callBack != null)
                {
                    callBack();                       
                }
            }
        }

        /// <summary>
        /// 卡包展示
        /// </summary>
        /// <param name="callBack">回调，点击关闭时调用</param>
        private void _PopBagPagkageUI(System.Action callBack)
        {
            RENMERIODebuger.LogError("进来_PopBagPagkageUI");
            if (_cardPackageList.Count > 0)
            {
                OpenCardBagUI openCardBaguUI = Singleton<UIManager>.Instance.OpenUI(UIType.OpenCardBagUI) as OpenCardBagUI;  
                if (openCardBaguUI != null)
                {
                    openCardBaguUI.Show(_cardPackageList, callBack);
                }
            }
            else
            {
                if (callBack != null)
                {
                    callBack();
                }
            }
        }

        /// <summary>
        /// 卡牌展示
        /// </summary>
        /// <param name="callBack">回调，点击关闭时调用</param>
        private void _PopCardUI(System.Action callBack)
        {
            RENMERIODebuger.LogError("进来_PopCardUI");
            if (_cardList.Count > 0)
            {
                OpenCardAwardUI openCardAwardUI =  Singleton<UIManager>.Instance.OpenUI(UIType.OpenCardAwardUI) as OpenCardAwardUI; 
                if (openCardAwardUI != null)
                {
                    openCardAwardUI.CardDisplay(_cardList, callBack);
                }
            }
            else
            {
                if (callBack != null)
                {
                    callBack();
                }
            }
        }

        /// <summary>
        /// 判断当前的物品列表类型
        /// </summary>
        /// <param name="list"></param>
        private void _JudeRewardType(List<MSG.RewardConTent> list)        //大类（装备 + 人物 + 道具）
        {
            foreach (var item in list)
            {
                if (item != null)
                {
                    // Prop rewards are split by their configured item type, and a prop whose id is
                    // missing from ItemConfig is dropped without a log.
                    if (item.rewardtype == (uint)MSG.RewardConTent.REWARDMARK.REWARD_PROP)          // 道具奖励：类型（道具 + 专属装备 + 卡包）
                    {
                        ItemConfig.item tmpItem = ItemConfig.FinditemById((int)item.rewardid);
                        if (tmpItem != null)
                        {
                            // Card packages and cards are kept only when rewardcard has entries;
                            // with none they are logged and skipped. Every other prop item type
                            // goes to _cardList.
                            if (tmpItem.type == (int)Define.ItemType.CardPackage || tmpItem.type == (int)Define.ItemType.Card)  // 再次分类：卡包 + 专属卡牌
                            {
                                if (item.rewardcard.Count > 0)
                                {
                                    _cardPackageList.Add(item);
                                }
                                else
                                {
                                    RENMERIODebuger.LogError("未到有卡包的数据： " + item.rewardid);
                                }
                            }
                            else
                            {
                                _cardList.Add(item);        
                            }
                        }
                    }
                    else if (item.rewardtype == (uint)MSG.RewardConTent.REWARDMARK.REWARD_SKIN ||  // 人物
                            item.rewardtype == (uint)MSG.RewardConTent.REWARDMARK.REWARD_ARTIFACT ||  // 神器
                            item.rewardtype == (uint)MSG.RewardConTent.REWARDMARK.REWARD_ARENA_PRESTIGE ||  // 声望
                            item.rewardtype == (uint)MSG.RewardConTent.REWARDMARK.REWARD_VIP_EXP ||        //  vip 经验
                            item.rewardtype == (uint)MSG.RewardConTent.REWARDMARK.REWARD_SKINSIGN ||       //  评分
                            item.rewardtype == (uint)MSG.RewardConTent.REWARDMARK.REWARD_PEOPLESOUL)      //  灵魂
                    {
                        // Skin, artifact, prestige, VIP experience, skin sign and soul rewards all
                        // go through the figure popup.
                        _figureList.Add(item);                     
                    }
                    else if (item.rewardtype == (uint)MSG.RewardConTent.REWARDMARK.REWARD_COIN)    // 基础道具 + 资源类  金币
                    {
                        // Coins and every remaining reward type share the prop list and are merged
                        // by id.
                        _MergeTheSameItem(_propList, item);     // 为同一个道具做合并
                    }
                    else   // 基础道具  + 资源类   剩余的 ：钻石 + 体力 + 挑战次数
                    {
                        _MergeTheSameItem(_propList, item);     // 为同一个道具做合并
                    }
                }
                else
                {
                    RENMERIODebuger.LogError("查找不到ItemConfig: " + item.rewardid);
                }
            }
        }

        private void ClearData()
        {
            _propList.Clear();
            _figureList.Clear();
            _cardList.Clear();
            _cardPackageList.Clear();
        }

        /// <summary>
        /// A linear search by rewardid. On a match the new amount is added to the stored entry in
        /// place, e.g. coins of 100 then 50 with the same id leave one entry of 150; otherwise the
        /// item is appended.
        /// </summary>
        private void _MergeTheSameItem(List<MSG.RewardConTent> itemList, MSG.RewardConTent item)
        {
            int idx = -1;
            for (int i = 0, iMax = itemList.Count; i < iMax; i++)
            {
                if (item.rewardid == itemList[i].rewardid)
                {
                    idx = i;
                    break;
                }
            }
            if (idx >= 0)
            {
                itemList[idx].rewardnum += item.rewardnum;
            }
            else
            {
                itemList.Add(item);
            }
        }

        /// <summary>
        /// Holds a purchase's cost type, amount and callbacks; the properties can be set only
        /// through Init, which CostCheck calls once on each new instance.
        /// </summary>
        public class CostCheckModel
        {
            public int CostType { get; private set; }
            public int CostNum { get; private set; }
            public Action onBuySucess { get; private set; }
            public Action onBuyFail { get; private set; }
            public void Init(int costType, int costNum, Action buySucess, Action buyFail)
            {
                CostType = costType;
                CostNum = costNum;
                onBuySucess = buySucess;
                onBuyFail = buyFail;
            }
        }
    }
