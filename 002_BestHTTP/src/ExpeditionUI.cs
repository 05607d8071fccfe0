/*
 * Drives the expedition screen. Init asks ProxyExpedition for the expedition state, and ShowData
 * reads the synced message to choose buttons, labels and panels by its _state value (0 to 3).
 * Messenger events re-run ShowData on data updates, UpdateGroupId when a card group is equipped,
 * and UpdateFight on card updates. _groupId holds a card group picked through the equip event;
 * before the expedition starts it replaces the default group for the preview and the start
 * request, and Invoke_Close clears it. Each button handler reads the same synced message, usually
 * confirms through TooltipUI, and then sends a request through ProxyExpedition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;

public class ExpeditionUI : BaseUI
{
    public Image myPic;
    public Image oppoPic;
    public GameObject oppoInfo;
    public Text name;
    public Text fightLbl;
    public Transform ColorTrans;
    public Transform MyColorTrans;
    /// <summary>
    /// Filled in OnLoad from the Image children of ColorTrans, in hierarchy order, so the child
    /// order decides which colour point each image shows.
    /// </summary>
    private Image[] _colorImages;
    private Image[] _myColorImages;
    public GameObject changeBtn;
    public GameObject cancelBtn;
    public Text leftCount;
    public Transform EnemyTrans;
    /// <summary>
    /// Item i stands for stage i + 1 in ShowOppoList, because the stage number from the server is
    /// compared as cur_stage - 1.
    /// </summary>
    private ExpeditionItem[] _enemyList;
    public Text chanllageLbl;
    public Text cardLbl;
    List<int> colorList = new List<int>();
    /// <summary>
    /// 0 means no group has been picked. UpdateCount and GetDefaultId only use values above 0.
    /// </summary>
    private int _groupId;
    public Text myFight;
    public GameObject noInfo;
    public GameObject btnCharge;
    public GameObject btnAward;
    public GameObject btnFinish;

    [Header("点券跳转界面")]
    public string GoToCoupon = "ShopUI~5";

    [Header("卡组形象")]
    public Image Figure;

    [Header("卡组数量")]
    public Text CardNum;

    //排序
    private string SortStr = "grade_rev,cost_rev,upgrade_rev,color,cpoint,type,kind,group,id";

    #region Override Func

    public override void AddListener()
    {
        base.AddListener();

        // Each delegate added here must be removed in ReleaseListner with the same message key, or
        // a closed screen would still receive updates.
        Messenger.AddListener(MSG_EXPEDITION.UPDATE_DATA.ToString(), ShowData);
        Messenger.AddListener<uint>(MSG_CARD.MSG_CARD_GROUP_EQUIP.ToString(), UpdateGroupId);
        Messenger.AddListener(MSG_EXPEDITION.UPDATE_CARD.ToString(), UpdateFight);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();

        Messenger.RemoveListener(MSG_EXPEDITION.UPDATE_DATA.ToString(), ShowData);
        Messenger.RemoveListener<uint>(MSG_CARD.MSG_CARD_GROUP_EQUIP.ToString(), UpdateGroupId);
        Messenger.RemoveListener(MSG_EXPEDITION.UPDATE_CARD.ToString(), UpdateFight);
    }

    /// <summary>
    /// 初始化界面数据
    /// </summary>
    public override void Init()
    {
        base.Init();

        // The reply arrives later; the UPDATE_DATA event then calls ShowData, and UpdateUI also
        // calls ShowData with whatever data is already cached.
        Singleton<ProxyExpedition>.Instance.ExpeditionReq();
    }

    /// <summary>
    /// 加载界面组件
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();
        _colorImages = ColorTrans.GetComponentsInChildren<Image>();
        _myColorImages = MyColorTrans.GetComponentsInChildren<Image>();
        // These arrays are cached once here, and ShowData, UpdateCount and ShowOppoInfo read them
        // on every refresh, so OnLoad has to run before any of those.
        _enemyList = EnemyTrans.GetComponentsInChildren<ExpeditionItem>();
    }

    //界面数据刷新（显示）
    public override void UpdateUI()
    {
        base.UpdateUI();

        ShowData();
    }

    public void UpdateGroupId(uint id)
    {
        // The id arrives as uint and is cast to int. UpdateFight then reruns UpdateCount, which
        // previews this group while _state is 0.
        _groupId = (int)id;
        UpdateFight();
    }
    #endregion

    #region 业务函数


    /// <summary>
    /// 判断当前状态显示对应按钮
    /// </summary>
    public void ShowData()
    {
        MSG.SyncExpeditionMsg _data = Singleton<ProxyExpedition>.Instance.getExData;
        // A _state outside 0–3 changes no buttons, but the ticket count below is still refreshed.
        if (_data._state == 0)
        {
            oppoInfo.SetActive(false);
            changeBtn.SetActive(false);
            cancelBtn.SetActive(false);
            btnCharge.SetActive(true);
            btnFinish.SetActive(false);
            btnAward.SetActive(false);
            chanllageLbl.text = TextUtil.ExpeditionStart;
            cardLbl.text = TextUtil.ExpeditionSelectCard;
            // State 0 refreshes our info and the stage list directly and hides the opponent
            // picture. States 1–3 do the same refresh through ShowOppoInfo, which shows the
            // opponent panel instead.
            ShowMineInfo();
            ShowOppoList();
            oppoPic.gameObject.SetActive(false);
            noInfo.gameObject.SetActive(true);
        }
        else if (_data._state == 1)
        {
            changeBtn.SetActive(true);
            cancelBtn.SetActive(true);
            btnCharge.SetActive(true);
            btnFinish.SetActive(false);
            btnAward.SetActive(false);
            chanllageLbl.text = TextUtil.ExpeditionChallage;
            ShowOppoInfo();
        }
        else if (_data._state == 2)
        {
            changeBtn.SetActive(false);
            cancelBtn.SetActive(false);
            btnCharge.SetActive(false);
            btnFinish.SetActive(false);
            btnAward.SetActive(true);
            ShowOppoInfo();
        }
        else if (_data._state == 3)
        {
            changeBtn.SetActive(false);
            cancelBtn.SetActive(true);
            btnCharge.SetActive(false);
            btnFinish.SetActive(true);
            btnAward.SetActive(false);
            ShowOppoInfo();
        }

        leftCount.text = string.Format(TextUtil.ExpeditionLeftCount, _data.tickets);
    }

    /// <summary>
    /// 打开规则界面
    /// </summary>
    public void Invoke_OpenRuleUI()
    {
        var ui = UIManager.Instance.OpenUI(UIType.RankRulesUI) as RankRulesUI;

        List<RankRule> list = new List<RankRule>();

        // The loop runs once, for i = 1, so the rule screen gets a single entry.
        for (int i = 1; i <= 1; i++)
        {
            list.Add(new RankRule(TextUtil.GetExpeName(i), ToolUtils.Escaping(TextUtil.GetExpeContent(i))));
        }

        ui.ShowRule(list);
    }

    /// <summary>
    /// 刷新自己的图标 战力 及当前卡组数据
    /// </summary>
    public void ShowMineInfo()
    {
        SummonerFigureConfig.summonerfigure _figure = SummonerFigureConfig.FindsummonerfigureById(Singleton<ProxyUser>.Instance.SyncCharMsg.skin);
        // UpdateFight runs before the null check, so power and card count refresh even when no
        // figure config matches the skin.
        UpdateFight();
        if (_figure != null)
        {
            myPic.sprite = UIPathDefines.GetSpriteByPath("Picture/Figure/" + _figure.ico);
        }
    }

    public void UpdateFight()
    {
        // 刷新自己图标战力
        myFight.text = Singleton<ProxyExpedition>.Instance.getCardsFight().ToString();
        UpdateCardLabel();
        UpdateCount();
    }

    /// <summary>
    /// 更新卡组按钮文字
    /// </summary>
    public void UpdateCardLabel()
    {
        MSG.SyncExpeditionMsg _data = Singleton<ProxyExpedition>.Instance.getExData;
        // 开局状态
        if (_data._state == 0)
        {
            cardLbl.text = TextUtil.ExpeditionSelectCard;
            return;
        }

        // The card limit depends on the current level. Holding fewer cards than that limit selects
        // the relick label; otherwise the check-card label is used.
        int max = CardUtil.GetMaxCardCountByCurLv();
        if (max > Singleton<ProxyExpedition>.Instance.GetCardListCount())
        {
            cardLbl.text = TextUtil.ExpeditionRelickCard;
        }
        else
        {
            cardLbl.text = TextUtil.ExpeditionCheckCard;
        }
    }

    /// <summary>
    /// 显示我的卡组信息
    /// </summary>
    private void UpdateCount()
    {
        MSG.SyncExpeditionMsg _data = Singleton<ProxyExpedition>.Instance.getExData;
        List<Card> list = Singleton<ProxyExpedition>.Instance.GetCardList();
        //使用已选卡组
        if (_groupId > 0 && _data._state == 0)
        {
            list = Singleton<ProxyCard>.Instance.GetGroupCards(_groupId);
            //刷新卡组战力
            myFight.text = Singleton<ProxyExpedition>.Instance.getCardsFight(list).ToString();
        }
        ToolUtils.SetColorPoints(_myColorImages, list);
        // A null list counts as 0. Otherwise only cards with Uid above 0 and not equal to 9999 are
        // counted. For example, three cards with Uids 12, 0 and 9999 give num = 1.
        int num = list != null ? list.Count : 0;
        if (num > 0)
        {
            num = 0;
            foreach (Card o in list)
            {
                if (o.Uid > 0 && o.Uid != 9999)
                {
                    num++;
                }
            }
        }
        CardNum.text = TextUtil.NumFormat1(num, CardUtil.GetMaxCardCountByCurLv());
        if (list != null && list.Count > 0)
        {
            // list[0] is read after the sort, so the figure shows the card that SortStr ranks
            // first, using its picture with the "_1" suffix.
            CardUtil.CustomSort(list, SortStr);
            Card temp = list[0];
            Figure.sprite = UIPathDefines.GetSpriteByPath("Picture/Card/" + temp.card.pic + "_1");
        }
    }

    public void ShowOppoInfo()
    {
        ShowMineInfo();
        ShowOppoList();
        UpdateCardLabel();
        oppoInfo.SetActive(true);
        oppoPic.gameObject.SetActive(true);
        noInfo.gameObject.SetActive(false);
        // With an empty recommend list, the opponent panel is shown but its name, power, colours
        // and picture keep their previous values.
        if (Singleton<ProxyExpedition>.Instance.getCommmendlist.Count == 0) return;
        var oppo = Singleton<ProxyExpedition>.Instance.GetCurOppo();
        // Reads the opponent's colour values from cards_colour into the _colorImages points.
        colorList =  ToolUtils.SetColorPointsByInt(_colorImages, oppo.cards_colour);
        name.text = oppo.player_name;
        fightLbl.text = string.Format(TextUtil.ExpeditionFight, oppo.cards_fight);
        var _figure = SummonerFigureConfig.FindsummonerfigureById((int) oppo.player_skin);
        if (_figure != null)
        {
            oppoPic.sprite = UIPathDefines.GetSpriteByPath("Picture/Figure/" + _figure.ico);
        }
    }

    public void ShowOppoList()
    {
        MSG.SyncExpeditionMsg _data = Singleton<ProxyExpedition>.Instance.getExData;
        // cur_stage is 1-based. With cur_stage 3, items 0 and 1 show as passed, item 2 shows as
        // current (or passed once _state is 2 or more), and items 3 and up show as not open. sides
        // must hold at least cur_stage entries for the indexing below.
        for (int i = 0; i < _enemyList.Length; i++)
        {
            if (_data.sides.Count == 0)
            {
                _enemyList[i].SetData(1, 0);
                continue;
            }
            // The three conditions are mutually exclusive, so each item gets exactly one SetData
            // call. A not-open item gets head 0 and keeps its old face sprite.
            if (i > _data.cur_stage - 1)
            {
                _enemyList[i].SetData(1, 0);
            }
            if (i < _data.cur_stage - 1)
            {
                var side = _data.sides[i];
                _enemyList[i].SetData(3,(int)side.player_head);
            }
            if (i == _data.cur_stage - 1)
            {
                var side = _data.sides[i];
                if (_data._state >= 2)
                {
                    _enemyList[i].SetData(3, (int)side.player_head);
                }
                else
                {
                    _enemyList[i].SetData(2, (int)side.player_head);
                }
            }
        }
    }

    /// <summary>
    /// 征程奖励
    /// </summary>
    public void Invoke_Award()
    {
        var list = Singleton<ProxyExpedition>.Instance.GetAwardShow();
        RewardDetailUI.Create(list, TextUtil.RewardDetail, TextUtil.ExpeRewardDetail);
    }

    public void Invoke_Cancel()
    {
        TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.ExpeditionCancel,
            TextUtil.OK,
            TextUtil.Cancel,
            () =>
            {
                // Tickets are read when OK is pressed, not when the dialog opens. With no tickets
                // left, only a tip is shown and no give-up request is sent.
                if (Singleton<ProxyExpedition>.Instance.getExData.tickets > 0)
                    Singleton<ProxyExpedition>.Instance.EXPEDITION_GIVE_UP_REQ();
                else
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ExpeditionNotCount, null);
            },
            null);
    }

    /// <summary>
    /// 征程挑战
    /// </summary>
    public void Invoke_Click()
    {
        MSG.SyncExpeditionMsg _data = Singleton<ProxyExpedition>.Instance.getExData;
        if (_data._state == 0)
        {
            // GetDefaultId is called once for the message text and again inside the OK callback.
            // The request uses the group that is current when OK is pressed.
            TooltipUI.Instance.OpenOKCancelTooltip(string.Format(TextUtil.ExpeditionChallageGroup, GetDefaultId()),
            TextUtil.OK,
            TextUtil.Cancel,
            () =>
            {
                Singleton<ProxyExpedition>.Instance.START_EXPEDITION_REQ(GetDefaultId());
            },
            null);
        }
        else if (_data._state == 1)
        {
            // count is the card limit for the current level. Holding fewer cards than that, the OK
            // button opens ReplaceCardUI to fill the deck, while the other button starts the
            // challenge with the short deck.
            int count = CardUtil.GetMaxCardCountByCurLv();
            if (count > Singleton<ProxyExpedition>.Instance.GetCardListCount())
            {
                TooltipUI.Instance.OpenOKCancelTooltip(string.Format(TextUtil.ExpeditionCardNum, count),
                TextUtil.ExpeditionCardOK,
                TextUtil.ExpeditionCardCancel,
                () =>
                {
                    UIManager.Instance.OpenUI(UIType.ReplaceCardUI);
                },
                () =>
                {
                    if (count == 0)
                    {
                        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ExpeditionCountNull, null);
                        return;
                    }

                    Singleton<ProxyExpedition>.Instance.MSG_CHALLENGE_EXPEDITION();
                    // This path also closes StageUI before closing this screen. The full-deck path
                    // below only closes this screen.
                    UIManager.Instance.CloseUI(UIType.StageUI);
                    Invoke_Close();
                }, 0,true);
            }
            else
            {
                Singleton<ProxyExpedition>.Instance.MSG_CHALLENGE_EXPEDITION();
                Invoke_Close();
            }
        }
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void Invoke_Get_Award()
    {
        //获取奖励
        MSG.SyncExpeditionMsg _data = Singleton<ProxyExpedition>.Instance.getExData;
        // Only state 2 sends the award request. A tap in any other state does nothing.
        if (_data._state == 2)
        {
            Singleton<ProxyExpedition>.Instance.MSG_GET_EXPEDITION_AWARD_REQ();
        }
    }

    /// <summary>
    /// 换队伍
    /// </summary>
    public void Invoke_Change()
    {
        int count = Singleton<ProxyExpedition>.Instance.getExData.change_times;
        string contentstr = string.Empty; ;
        // change_times is the number of changes already used. The first three are free, and later
        // ones cost (count - 2) * 5, capped at 50. For example, count 3 costs 5, count 4 costs 10,
        // and count 15 gives 65, capped to 50.
        int cost = (count - 2) * 5;
        cost = cost > 50 ? 50 : cost;
        //免费的次数显示
        if (count < 3)
        {
            // Shows the free changes left. For example, count 1 shows 2.
            contentstr = string.Format(TextUtil.ExpeditionChange, 3 - count);
        }
        else
        {
            contentstr = string.Format(TextUtil.ExpeditionChangeMoney, cost);
        }

        TooltipUI.Instance.OpenOKCancelTooltip(contentstr, TextUtil.OK, TextUtil.Cancel,
            () =>
            {
                if (count > 2)
                {
                    // The balance is the sum of the user's items with ids 3 and 5. If it is below
                    // the cost, the user is sent to GoToCoupon and no change request is made.
                    int num = Singleton<ProxyUser>.Instance.GetItemNum(3) + Singleton<ProxyUser>.Instance.GetItemNum(5);
                    if(num < cost)
                    {
                        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamDIAMOND_LIMIT, null);
                        GoTo(GoToCoupon);
                        return;
                    }
                }
                // Free changes reach this line with no balance check.
                Singleton<ProxyExpedition>.Instance.EXPEDITION_CHANGE_OPPONENT();
            }, null);
    }

    /// <summary>
    /// 查看卡牌
    /// </summary>
    public void Invoke_CheckCard()
    {
        MSG.SyncExpeditionMsg _data = Singleton<ProxyExpedition>.Instance.getExData;

        if (_data._state == 0)
        {
            // Before the expedition starts, the button opens group selection, and the choice comes
            // back through the group-equip event into UpdateGroupId.
            UIManager.Instance.OpenUI(UIType.CardGroupSelectUI);
        }
        else
        {
            List<Card> list = Singleton<ProxyExpedition>.Instance.GetCardList();

            int max = CardUtil.GetMaxCardCountByCurLv();

            // A deck below the level limit opens the replacement screen. A full deck is only
            // shown, and nothing opens if the list is null or empty.
            if (max > Singleton<ProxyExpedition>.Instance.GetCardListCount())
            {
                UIManager.Instance.OpenUI(UIType.ReplaceCardUI);
            }
            else
            {
                if (list != null && list.Count > 0)
                {
                    CardsShowUI.Open(list);
                }
            }
        }
    }

    //获取默认卡组
    public int GetDefaultId()
    {
        // The chosen group from UpdateGroupId wins over the ProxyCard default whenever it is above
        // 0.
        int result = Singleton<ProxyCard>.Instance.GetDefaultCardGroupID();
        //使用已选卡组
        if (_groupId > 0)
        {
            result = _groupId;
        }
        return result;
    }

    public void Invoke_activitylink()
    {
        // Looks up activity 1024 and opens ActivityUI linked to it. If the proxy has no data for
        // that id, the tap does nothing.
        MSG.msg_ActivityData _actconfig = Singleton<ProxyActivity>.Instance.getActivityDataById(1024);
        if (_actconfig != null)
        {
            ActivityUI aui = UIManager.Instance.OpenUI(UIType.ActivityUI) as ActivityUI;
            aui.ActivityPanel.Link(_actconfig);
        }
    }

    #endregion

    public override void Invoke_Close()
    {
        // Clearing the choice means the next opening previews and starts with the default group
        // again.
        _groupId = 0;
        base.Invoke_Close();
    }
}
