/*
 * Runs a lottery wheel made of a ring of prize slots, buy buttons for draws of different sizes,
 * and a panel that collects won items. A buy request leads to MSG_LUCK_AWARD, which reads the
 * server's item ids and reward list. It then moves a highlight around the slots with
 * Invoke-scheduled PlayClip steps until, after a random number of laps, it lands on the slot for
 * the first id. With more than one id, each is landed on and added to the award panel in turn.
 * When done or skipped, the general reward popup runs and UpdateUI resets the wheel after a delay.
 * severItems, curIndex and _curRote are shared by these steps, and CancelInvokeUpdate stops any
 * pending one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MSG;

public class LuckDrawUI : BaseUI
{
    /// <summary>
    /// 幸运值展示
    /// </summary>
    public Text LuckValue;

    /// <summary>
    /// 抽奖Items游戏物体
    /// </summary>
    [Header("Items父物体")]
    public GameObject ItemParent;

    /// <summary>
    /// 抽奖按钮游戏物体
    /// </summary>
    [Header("抽奖按钮父物体")]
    public GameObject ButtonParent;

    /// <summary>
    /// 奖励
    /// </summary>
    [Header("奖励父物体")]
    public GameObject AwardParent;

    /// <summary>
    /// 背景按钮
    /// </summary>
    [Header("背景按钮1")]
    public Button BgBtn1;

    /// <summary>
    /// 背景按钮
    /// </summary>
    [Header("背景按钮2")]
    public Button BgBtn2;

    /// <summary>
    /// 显示文字UI物体
    /// </summary>
    public GameObject AwardObj;

    /// <summary>
    /// 活动倒计时
    /// </summary>
    public Text ActivityTimer;

    /// <summary>
    /// LuckDrawItem脚本
    /// </summary>
    private LuckDrawItem[] luckDrawItems;

    /// <summary>
    /// LuckNumberBuyItem脚本
    /// </summary>
    private LuckNumberBuyItem[] luckNumberBuyItems;

    /// <summary>
    /// 背包小牌子
    /// </summary>
    private GameObject smallItem;

    /// <summary>
    /// 转动间隔时间
    /// </summary>
    [Header("奖励转动间隔时间")]
    public float RotateTimer = 2f;

    /// <summary>
    /// 转动速度最大值
    /// </summary>
    [Header("最大速度")]
    public float MaxSpeed = 0.8f;

    /// <summary>
    /// 转动速度最小值
    /// </summary>
    [Header("最小速度")]
    public float MinSpeed = 0.1f;

    /// <summary>
    /// 关闭奖励界面恢复到转动界面的时间间隔
    /// </summary>
    [Header("关闭奖励恢复到抽奖界面时间间隔")]
    public float RestoreLuckTime = 3f;

    /// <summary>
    /// 转动圈数最大值
    /// </summary>
    [Header("抽奖圈数最大值")]
    public int MaxRote = 10;

    /// <summary>
    /// 转动圈数最小值
    /// </summary>
    [Header("抽奖圈数最小值")]
    public int MinRote = 4;

    /// <summary>
    /// 跳转常规奖励时间
    /// </summary>
    [Header("跳转通用奖励时间")]
    public float JumpAwardTime = 2f;

    private msg_lotteryData msg_LotteryData;
    private List<ItemModel> _items = new List<ItemModel>();
    /// <summary>
    /// Index of the slot highlighted next; reaching the slot count wraps it to 0 and counts one
    /// lap.
    /// </summary>
    private int curIndex;
    private int _activityId;
    /// <summary>
    /// Laps completed in the current spin, compared with RoteCount to decide when the wheel may
    /// stop.
    /// </summary>
    private int _curRote;
    /// <summary>
    /// True when the server returned more than one item; then items are revealed one spin at a
    /// time.
    /// </summary>
    private bool isSingleAward = true;
    /// <summary>
    /// 服务器返回的物品
    /// </summary>
    private List<int> severItems = new List<int>();
    /// <summary>
    /// Reward list that is handed to AwardManager once; it is set to null after use so it is not
    /// shown twice.
    /// </summary>
    private List<UseItemResMsg> useItem;

    [Header("跳转充值界面")]
    public string GoToShop = "ShopUI~5";

    /// <summary>
    /// 转动圈数
    /// </summary>
    private int RoteCount;

    /// <summary>
    /// Opens the UI through UIManager and fills it for the given activity; logs an error if the
    /// opened UI is not a LuckDrawUI.
    /// </summary>
    public static void Open(int activityId)
    {
        LuckDrawUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.LuckDrawUI) as LuckDrawUI;
        if (ui != null)
        {
            ui.SetData(activityId);
        }
        else
        {
            Debug.LogError("ui 为空！");
        }
    }

    public override void AddListener()
    {
        base.AddListener();
        // GOTOCOUPON comes from a buy button lacking currency, MSG_LUCK_AWARD starts the spin, and
        // MSG_LUCK_LOTTERY refreshes the data.
        Messenger.AddListener(MSG_LUCKDRAW.GOTOCOUPON.ToString(), gotoCoupnUI);
        Messenger.AddListener(MSG_LUCKDRAW.MSG_LUCK_AWARD.ToString(), startLotteryDraw);
        Messenger.AddListener(MSG_LUCKDRAW.MSG_LUCK_LOTTERY.ToString(), UpdateUI);
    }

    //切换其它界面时释放监听
    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_LUCKDRAW.GOTOCOUPON.ToString(), gotoCoupnUI);
        Messenger.RemoveListener(MSG_LUCKDRAW.MSG_LUCK_AWARD.ToString(), startLotteryDraw);
        Messenger.RemoveListener(MSG_LUCKDRAW.MSG_LUCK_LOTTERY.ToString(), UpdateUI);
    }

    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="activityId"></param>
    public void SetData(int activityId)
    {
        _activityId = activityId;
        MSG.msg_ActivityData activitymsg = Singleton<ProxyActivity>.Instance.getActivityDataById((uint)activityId);
        if (activitymsg != null)
        {
            // Shows the activity's start and end dates; without activity data the timer text is
            // left unchanged.
            ActivityTimer.text = ToolUtils.GetDataTime(activitymsg.start_time).ToString("yyyy-MM-dd") + " - " + ToolUtils.GetDataTime(activitymsg.end_time).ToString("yyyy-MM-dd");
        }
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // The prefab and the child component arrays are looked up only once and reused on later
        // loads.
        if (smallItem == null)
        {
            smallItem = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/KnapSmallItem");
        }
        if (luckDrawItems == null)
        {
            luckDrawItems = ItemParent.GetComponentsInChildren<LuckDrawItem>();
        }
        if (luckNumberBuyItems == null)
        {
            luckNumberBuyItems = ButtonParent.GetComponentsInChildren<LuckNumberBuyItem>();
        }
    }
    public override void UpdateUI()
    {
        base.UpdateUI();
        // Reset rebuilds the slots and buttons and clears the award panel before the luck value is
        // refreshed.
        Reset();
        LuckValue.text = "0";
        msg_LotteryData = Singleton<ProxyLuckDraw>.Instance.GetLotteryData(_activityId);
        if (msg_LotteryData != null)
        {
            // The luck value stays "0" when the proxy has no data for this activity.
            LuckValue.text = msg_LotteryData.luck_count + string.Empty;
        }
    }

    /// <summary>
    /// 滚动奖励
    /// </summary>
    private void PlayClip()
    {
        if (luckDrawItems.Length <= 0)
        {
            return;
        }

        // Passing the last slot wraps to the first and counts a finished lap.
        if (curIndex >= luckDrawItems.Length)
        {
            _curRote++;
            curIndex = 0;
        }
        luckDrawItems[curIndex].SetSelect(true);
        // Deselects the previous slot; at index 0 that is the last slot, so the highlight wraps
        // around the ring.
        if (curIndex == 0)
        {
            luckDrawItems[luckDrawItems.Length - 1].SetSelect(false);
        }
        else
        {
            luckDrawItems[curIndex - 1].SetSelect(false);
        }

        // Stops only on the lap equal to RoteCount and at the slot index ProxyLuckDraw gives for
        // the first remaining item, so severItems must not be empty here.
        if (_curRote == RoteCount && curIndex == Singleton<ProxyLuckDraw>.Instance.GetTarget(severItems[0], _activityId))
        {
            // Laps restart at 0 for the next item's spin; curIndex stays on the landed slot, so
            // the next spin starts from there.
            _curRote = 0;
            // With several items, this one is revealed and the wheel spins again; with a single
            // item, the general rewards follow after JumpAwardTime.
            if (isSingleAward)
            {
                CreatAward();
            }
            else
            {
                Invoke("InvokingAwardManager", JumpAwardTime);
            }
            return;
        }
        curIndex++;
        // From lap RoteCount-1 on, the delay is Lerp(0.05, 0.6, deltaTime*10); for example,
        // deltaTime 0.016 gives about 0.138 s, so the wheel slows. Before that it is Lerp(0.6,
        // 0.05, deltaTime*60); for example, about 0.072 s, and 0.05 s once deltaTime*60 reaches 1.
        float speed = _curRote >= RoteCount - 1 ? Mathf.Lerp(0.05F, 0.6F, Time.deltaTime * 10) : Mathf.Lerp(0.6F, 0.05F, Time.deltaTime * 60);
        Invoke("PlayClip", speed);
    }

    /// <summary>
    /// 初始化道具
    /// </summary>
    private void InitItems()
    {
        // Slots are matched to proxy items by index, so the list must hold at least one item per
        // slot.
        _items = Singleton<ProxyLuckDraw>.Instance.GetAllData(_activityId);
        for (int i = 0, n = luckDrawItems.Length; i < n; i++)
        {
            luckDrawItems[i].SetSelect(false);
            luckDrawItems[i].SetData(_items[i]);
        }
    }

    /// <summary>
    /// 获取服务器传送的数据
    /// </summary>
    private void GetServerData()
    {
        //清空原来服务器传值
        severItems = Singleton<ProxyLuckDraw>.Instance.GetLuckItems();
        useItem = Singleton<ProxyLuckDraw>.Instance.GetUserAllItemResMsg();

        // More than one server item shows the award panel, hides the buy buttons and enables the
        // background buttons; a single item does the reverse.
        isSingleAward = severItems.Count > 1;
        AwardObj.SetActive(isSingleAward);
        AwardParent.SetActive(isSingleAward);
        ButtonParent.SetActive(!isSingleAward);
        SetBtnActive(isSingleAward);
    }

    /// <summary>
    /// 设置其他奖励UI显示
    /// </summary>
    private void CreatAward()
    {
        // Moves the landed item from the pending list into the award panel.
        if (severItems.Count > 0)
        {
            AddAward(Singleton<ProxyLuckDraw>.Instance.GetLuckItemModel(severItems[0]));
            severItems.RemoveAt(0);
        }

        // With nothing left, the general rewards follow after 1 s; otherwise the next spin starts
        // after RotateTimer.
        if (severItems.Count <= 0)
        {
            Invoke("InvokingAwardManager", 1f);
            return;
        }
        Invoke("RandomLotteryDraw", RotateTimer);
    }

    private void AddAward(ItemModel itemModel)
    {
        GameObject itemObj = ToolUtils.AddChild(AwardParent, smallItem);
        KnapsackItem knapItem = itemObj.GetComponent<KnapsackItem>();
        knapItem.SetData(itemModel);
    }

    private void InvokingAwardManager()
    {
        //通用奖励弹出
        jumpGeneralRewards();
        // UpdateUI resets the wheel, so the won items stay on screen for RestoreLuckTime seconds.
        Invoke("UpdateUI", RestoreLuckTime);
    }

    /// <summary>
    /// 初始化抽奖按钮
    /// </summary>
    /// <param name="activityId"></param>
    private void InitBtn(int activityId)
    {
        // Buttons are matched to data entries by index, so the proxy list must be at least as long
        // as the button array.
        List<LucknumberBuy> luckNumberDatas = Singleton<ProxyLuckDraw>.Instance.GetBtnDatas(activityId);
        for (int i = 0, n = luckNumberBuyItems.Length; i < n; i++)
        {
            luckNumberBuyItems[i].SetData(luckNumberDatas[i]);
        }
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        // After the base close, pending spin steps are cancelled and any unshown reward list is
        // handed to AwardManager.
        CancelInvokeUpdate();
        jumpGeneralRewards();
    }

    #region Messenger回调
    private void startLotteryDraw()
    {
        // Server data is read first because the spin started next compares against severItems[0].
        GetServerData();
        RandomLotteryDraw();
    }

    private void gotoCoupnUI()
    {
        // Shows the not-enough-diamonds tip, then goes to the GoToShop target.
        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.diamondNotEnough, null);
        GoTo(GoToShop);
    }
    #endregion

    /// <summary>
    /// 随机抽取奖励
    /// </summary>
    private void RandomLotteryDraw()
    {
        // Unity's integer Random.Range excludes the maximum, so with the defaults 4 and 10 the
        // wheel runs 4 to 9 laps.
        RoteCount = UnityEngine.Random.Range(MinRote, MaxRote);
        // Buy buttons are disabled during the spin, so no new draw can be requested.
        SetBtn(false);
        PlayClip();
    }

    private void Reset()
    {
        InitItems();
        InitBtn(_activityId);
        ButtonParent.SetActive(true);
        AwardParent.SetActive(false);
        AwardObj.SetActive(false);
        ToolUtils.DestroyChildren(AwardParent.transform);
        SetBtn(true);
        SetBtnActive(true);

        // The spin counters restart so the next draw begins at the first slot.
        _curRote = 0;
        curIndex = 0;
    }

    private void SetBtn(bool isActive)
    {
        if (luckNumberBuyItems.Length > 0)
        {
            for (int i = 0, n = luckNumberBuyItems.Length; i < n; i++)
            {
                luckNumberBuyItems[i].GetComponent<Button>().enabled = isActive;
            }
        }
    }

    public void InvoKe_RankTipUI()
    {
        RankRulesUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.RankRulesUI) as RankRulesUI;
        List<RankRule> rules = new List<RankRule>();
        // Builds a single rule, for index 1, and passes it to RankRulesUI.
        for (int i = 1; i <= 1; i++)
        {
            rules.Add(new RankRule(TextUtil.GetLuckDrawTitle(i), ToolUtils.Escaping(TextUtil.GetLuckDrawContent(i))));
        }
        ui.ShowRule(rules);
    }

    private void CancelInvokeUpdate()
    {
        // Cancels, by name, every step the spin chain schedules, including the delayed reset.
        CancelInvoke("RandomLotteryDraw");
        CancelInvoke("PlayClip");
        CancelInvoke("InvokingAwardManager");
        CancelInvoke("UpdateUI");
    }

    private void jumpGeneralRewards()
    {
        // Hands the reward list over at most once, since it is cleared after use.
        if (useItem != null && useItem.Count > 0)
        {
            Singleton<AwardManager>.Instance.RewardList(useItem);
            useItem = null;
        }
    }

    /// <summary>
    /// 取消转动，返回奖励
    /// </summary>
    public void Invoke_CancelRote()
    {
        // Does nothing when no items remain, such as before the first draw or after all items are
        // revealed.
        if (severItems.Count <= 0)
        {
            return;
        }
        // Stops the running spin, disables the background buttons, adds every remaining item at
        // once, then shows the general rewards after JumpAwardTime.
        CancelInvokeUpdate();
        SetBtnActive(false);

        if (severItems.Count > 0)
        {
            for (int i = 0, n = severItems.Count; i < n; i++)
            {
                AddAward(Singleton<ProxyLuckDraw>.Instance.GetLuckItemModel(severItems[i]));
            }
            severItems.Clear();
            Invoke("InvokingAwardManager", JumpAwardTime);
        }
    }

    private void SetBtnActive(bool isEnable)
    {
        BgBtn1.enabled = isEnable;
        BgBtn2.enabled = isEnable;
    }
}

/// <summary>
/// 购买小按钮
/// </summary>
public class LuckNumberBuyItem : UIItemBase<LucknumberBuy>
{
    /// <summary>
    /// 差异说明
    /// </summary>
    public Text TipText;

    /// <summary>
    /// 货币类型
    /// </summary>
    public GameObject TipIcon;

    /// <summary>
    /// 物品
    /// </summary>
    public KnapsackItem CostKnap;

    /// <summary>
    /// 免费框
    /// </summary>
    public GameObject NormalObj;

    /// <summary>
    /// 免费
    /// </summary>
    public GameObject FreeObj;

    //unity 用户信息
    private SyncCharMsg syncCharMsg;

    /// <summary>
    /// A free single draw shows FreeObj and hides the cost; otherwise the cost item shows, and when
    /// diamonds fall short TipText shows the shortfall, e.g. a cost of 300 with 120 diamonds gives
    /// 180.
    /// </summary>
    public override void SetData(LucknumberBuy data)
    {
        base.SetData(data);

        //初始化玩家数据
        syncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;

        //是否免费
        bool isFree = data.BuyNum == 1 && Singleton<ProxyLuckDraw>.Instance.IsFree(_data.ActivityId);
        NormalObj.gameObject.SetActive(!isFree);
        FreeObj.gameObject.SetActive(isFree);

        TipText.gameObject.SetActive(!isFree);
        TipIcon.gameObject.SetActive(!isFree);

        // TipText visibility is set again here, so it shows only when diamonds are short and the
        // draw is not free.
        TipText.gameObject.SetActive(Singleton<ProxyUser>.Instance.SyncCharMsg.diamond < data.ItemModel.Num && !isFree);
        if (Singleton<ProxyUser>.Instance.SyncCharMsg.diamond < data.ItemModel.Num)
        {
            TipText.text = string.Format(TextUtil.Shop_Cost_Ticket, data.ItemModel.Num - Singleton<ProxyUser>.Instance.SyncCharMsg.diamond);
        }

        CostKnap.gameObject.SetActive(true);
        CostKnap.SetData(data.ItemModel);
        // The cost item's visibility follows FreeObj's activeInHierarchy, which also depends on
        // its parents being active.
        CostKnap.gameObject.SetActive(!FreeObj.activeInHierarchy);
    }

    #region 合成抽奖
    /// <summary>
    /// 点击
    /// </summary>
    public void Invoke_Click()
    {
        msg_ActivityData msg = Singleton<ProxyActivity>.Instance.getActivityDataById((uint)_data.ActivityId);
        // Draws are requested only while the activity exists and has is_open equal to 1.
        bool isOpen = msg != null && msg.is_open == 1;
        if (isOpen)
        {
            if (CheckCost(_data.ItemModel))
            {
                Singleton<ProxyLuckDraw>.Instance.MSG_LUCK_LOTTERY_REQ(_data.ActivityId, _data.BuyNum);
            }
            else
            {
                // Lacking currency is reported by message, and LuckDrawUI answers it with a tip
                // and the shop.
                Messenger.Broadcast(MSG_LUCKDRAW.GOTOCOUPON.ToString());
            }
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ActivityOver, null);
        }
    }

    private bool CheckCost(ItemModel itemModel)
    {
        //首次免费
        bool isFree = _data.BuyNum == 1 && Singleton<ProxyLuckDraw>.Instance.IsFree(_data.ActivityId);
        if (isFree)
        {
            return true;
        }

        // A diamond cost is met by diamonds and tickets together, e.g. 100 diamonds and 250
        // tickets pass a cost of 300; any other cost type fails unless the draw is free.
        if (itemModel.Type == (int)Define.PropType.Diamond && (syncCharMsg.diamond + syncCharMsg.ticket) >= itemModel.Num)
        {
            return true;
        }
        return false;
    }
    #endregion
}

/// <summary>
/// Read-only data for one buy button: the activity, how many draws it buys, and the cost item.
/// </summary>
public class LucknumberBuy
{
    private int activityId;
    private int buyNum;
    private ItemModel itemModel;

    public LucknumberBuy(int activityId, int buyNum, ItemModel itemModel)
    {
        this.activityId = activityId;
        this.buyNum = buyNum;
        this.itemModel = itemModel;
    }

    public int ActivityId
    {
        get { return activityId; }
    }

    public int BuyNum
    {
        get { return buyNum; }
    }

    public ItemModel ItemModel
    {
        get { return itemModel; }
    }
}
