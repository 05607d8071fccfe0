/*
 * Top bar of the main lobby: player level and experience bar, currency amounts, name, skin, avatar
 * with frame, rank icon, season name, monthly card notice, mail hint, a timed treasure box
 * countdown and the lucky draw entry. Data is read from the user, rank, email and activity proxies
 * and redrawn whenever a sync, mail, rank, task or system message arrives. The time box works
 * through shared state: UpdateBoxState picks the unclaimed box into cur and sets TotalTime,
 * CountDown ticks TotalTime down once a second, and Invoke_TimeBoxRes uses both of them to either
 * show details or claim the box.
 */
using System.Collections.Generic;
using MSG;
using UnityEngine;
using UnityEngine.UI;

public class MainUpPanel : UISinglePanel
{
    public Text Level;

    public Image ExpBar;

    public Text ExpValue;

    public Text StampsAmount;

    public Text GoldAmount;

    public Text DiamondAmount;

    public Text RoleName;

    public Text SkinName;

    public Text EmailNum;

    public Image EmailTip;

    public Transform parent;

    public Image RankIco;

    public Text SeaSonName;

    /// <summary>
    /// 月卡
    /// </summary>
    [Header("月卡")]
    public GameObject VipLastObj;
    public Text VipLastTxt;

    /// <summary>
    /// 活动抽奖
    /// </summary>
    [Header("活动抽奖")]
    public GameObject LuckDrawObj;

    /// <summary>
    /// 抽奖红点
    /// </summary>
    [Header("抽奖红点")]
    public GameObject LuckDrawTipObj;

    /// <summary>
    /// Experience read from the last character sync, used for the bar and its label.
    /// </summary>
    private int _currentExp;

    List<EmailData> EmailDataList;

    private HeadAndFrameItem myheadAndframe;

    public Transform myheadParent;

    //头像框的大小
    [Header("头像框的大小")]
    public float _headframeScale=1f;

    public Button TimeboxBtn;

    public Text TimeBoxTxt;

    public Image light;

    /// <summary>
    /// The time box the countdown and claim button refer to, or null when every box has been
    /// claimed.
    /// </summary>
    private TimeTreasureConfig.timetreasure cur;

    public GameObject CardGroupInitTips;

    /// <summary>
    /// Seconds left until cur can be claimed; set to -1 when no box is left.
    /// </summary>
    private int TotalTime=0;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_UI.ON_SYNC_CHAR.ToString(), OnSyncChar);
        Messenger.AddListener(MSG_UI.ON_SYNC_EMAIL.ToString(), OnSyncEmail);
        Messenger.AddListener(Define.Mail_State_Change_Notify.ToString(), OnSyncEmail);
        Messenger.AddListener(MSG_SYNCRANK.MSG_SYNCRANK_UPDATE.ToString(), GetRoleTournament);
        Messenger.AddListener(MSG_UI.MSG_UI_REFRESH_TIME_BOX.ToString(), TimeBoxRefresh);

        Messenger.AddListener(MSG_TASK.MSG_ACTIVITY_TASK_UPDATE.ToString(), UpdateLuckDrawState);
        Messenger.AddListener(MSG_SYSTEM.MSG_SYSTEM_UPDATE.ToString(), _UpdateCardGroupInit);

    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_UI.ON_SYNC_CHAR.ToString(), OnSyncChar);
        Messenger.RemoveListener(MSG_UI.ON_SYNC_EMAIL.ToString(), OnSyncEmail);
        Messenger.RemoveListener(Define.Mail_State_Change_Notify.ToString(), OnSyncEmail);
        Messenger.RemoveListener(MSG_SYNCRANK.MSG_SYNCRANK_UPDATE.ToString(), GetRoleTournament);
        Messenger.RemoveListener(MSG_UI.MSG_UI_REFRESH_TIME_BOX.ToString(), TimeBoxRefresh);

        Messenger.RemoveListener(MSG_TASK.MSG_ACTIVITY_TASK_UPDATE.ToString(), UpdateLuckDrawState);
        Messenger.RemoveListener(MSG_SYSTEM.MSG_SYSTEM_UPDATE.ToString(), _UpdateCardGroupInit);


    }

    public override void Init()
    {
        base.Init();
        bool check=UpdateBoxState();
        if (check)
        {
            // Unity calls CountDown at once and then every second; the timer starts only when an
            // unclaimed box exists.
            InvokeRepeating("CountDown", 0, 1);
        }
        UpdateLuckDrawState();
    }

    /// <summary>
    /// 刷新宝箱
    /// </summary>
    /// <returns></returns>
    bool UpdateBoxState()
    {
        msg_ActTimeBox msg = Singleton<ProxyActivity>.Instance.GetTimeBoxData;

        var dictBox = TimeTreasureConfig.GetDict();

        cur = null;
        foreach (var item in dictBox.Values)
        {
            if (item == null) continue;

            // Each box id is a bit in reward_state, and a set bit means that box is already
            // claimed. With reward_state 6 (binary 110) and ids 1, 2, 3, ids 1 and 2 give 2 and 4
            // and are skipped, and id 3 gives 0 and becomes cur. Which box is picked depends on
            // the order the dictionary returns.
            int result = msg.reward_state & (1 << item.id);

            if (result != 0)
            {
                continue;
            }
            else
            {
                cur = item;
                break;
            }
        }
        if (cur == null)
        {
            TotalTime = -1;
            if (TimeboxBtn)
            {
                TimeboxBtn.gameObject.SetActive(false);
            }
            return false;
        }

        int timestamp = ToolUtils.GetTimeStamp(Singleton<ProxyLogin>.Instance.GetServerTime());
        // A box becomes ready once more than cur.time seconds have passed since reward_time; in
        // that case TotalTime is left as it was.
        if (timestamp - (int)(msg.reward_time) > cur.time)
        {
            TimeBoxTxt.text = TextUtil.TimeBoxDes;
            if (light)
            {
                light.gameObject.SetActive(true);
            }

        }
        else
        {
            // Remaining seconds are cur.time minus the time already passed. With cur.time 600,
            // reward_time 1000 and a server time of 1200, TotalTime is 600 - 200 = 400.
            TotalTime = (int)cur.time - timestamp + (int)msg.reward_time;
            if (light)
            {
                light.gameObject.SetActive(false);
            }
        }
        return true;
    }

    public override void UpdateUI()
    {
        EmailNum.gameObject.SetActive(false);
        EmailTip.gameObject.SetActive(false);
        // Without character data the method returns before base.UpdateUI, so every other field
        // keeps its old value and only the mail hints have been hidden.
        if (Singleton<ProxyUser>.Instance.SyncCharMsg == null)
        {
            RENMERIODebuger.LogError("未获取到角色同步信息");
            return;
        }

        VipLastObj.SetActive(ToolUtils.Beoverdue(Singleton<ProxyUser>.Instance.SyncCharMsg.vip_last_time));

        if (VipLastObj.activeInHierarchy)
        {
            VipLastTxt.text = string.Format(TextUtil.LastVip, ToolUtils.GetDay(Singleton<ProxyUser>.Instance.SyncCharMsg.vip_last_time));

            // The click is routed through EventTriggerListener; the Button component is only
            // ensured so the object takes clicks.
            Button vipButton = VipLastObj.GetComponent<Button>();
            if (vipButton == null)
            {
                vipButton = VipLastObj.AddComponent<Button>();
            }

            EventTriggerListener.Get(VipLastObj).onClick = Invoke_LastVip;
        }

        base.UpdateUI();

        GetRoleLevelAndExp();

        GetRoleTournament();

        GetGoldAndDiomand();

        RoleName.text = Singleton<ProxyUser>.Instance.SyncCharMsg.name;

        SummonerFigureConfig.summonerfigure skinConfig = SummonerFigureConfig.FindsummonerfigureById(Singleton<ProxyUser>.Instance.SyncCharMsg.skin);

        // An unknown skin falls back to the global default figure for its name.
        if (skinConfig == null)
        {
            skinConfig = SummonerFigureConfig.FindsummonerfigureById(GlobalValue.DefaultSummonerFigureId);
        }

        SkinName.text = skinConfig.name;

        // The avatar item is created once and reused on every later refresh.
        if (myheadAndframe == null)
        {
            myheadAndframe = ToolUtils.CreateItem<HeadAndFrameItem>(myheadParent.gameObject);
        }

        if (myheadAndframe != null)
        {
            myheadAndframe.SetData(Singleton<ProxyUser>.Instance.SyncCharMsg.icon, Singleton<ProxyUser>.Instance.SyncCharMsg.head_frame, Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        }

        EmailDataList = Singleton<ProxyEmail>.Instance.EmailDatas;

        // When there is no mail, the season name and the card group tip are updated here before
        // the early return.
        if (EmailDataList == null || EmailDataList.Count == 0)
        {
            SeaSonName.text = LanguageConfig.Get(string.Format("TournamentSeason_season_name_{0}",Singleton<ProxyRank>.Instance.SyncSeasonMsg.season_id));
            _UpdateCardGroupInit();
            return;
        }

        int num = 0;
        for (int i = 0; i < EmailDataList.Count; i++)
        {
            // A mail with attachments counts in state 3 or 2, and one without attachments counts
            // only in state 3. With an attached mail in state 2, a plain mail in state 2 and a
            // plain mail in state 3, num is 2.
            if (EmailDataList[i].accessory_item.Count != 0 || EmailDataList[i].accessory_money.Count != 0)
            {
                if (EmailDataList[i].state == 3 || EmailDataList[i].state == 2)
                {
                    num++;
                }
            }
            else
            {
                if (EmailDataList[i].state == 3)
                {
                    num++;
                }
            }           
        }

        if (num > 0)
        {
            EmailNum.gameObject.SetActive(false);
            EmailTip.gameObject.SetActive(true);
            // The number is capped, so 45 pending mails show as 30.
            if (num >= 30)
            {
                EmailNum.text = "30";
            }
            else
            {
                EmailNum.text = num + "";
            }
        }
        else
        {
            EmailNum.gameObject.SetActive(false);
            EmailTip.gameObject.SetActive(false);
        }
		SeaSonName.text = LanguageConfig.Get(string.Format("TournamentSeason_season_name_{0}",Singleton<ProxyRank>.Instance.SyncSeasonMsg.season_id));

        _UpdateCardGroupInit();
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    void CountDown()
    {
        // Each tick shows and lowers the remaining time; at zero or below it shows the ready text
        // and turns the light on.
        if (TotalTime > 0)
        {
            TimeBoxTxt.text = ToolUtils.FormatDayTime(TotalTime);

            if (light)
            {
                light.gameObject.SetActive(false);
            }

            TotalTime--;
        }
        else
        {
            TimeBoxTxt.text = TextUtil.TimeBoxDes;
            if (light)
            {
                light.gameObject.SetActive(true);
            }
        }
    }

    private void _UpdateCardGroupInit()
    {
        // Shown until system 10000 has been played, which is the same check MainUI uses to choose
        // between the tournament and card group setup.
        CardGroupInitTips.SetActive(!Singleton<SystemManager>.Instance.HasPlayedSystem(10000));
    }

    public void GetRoleLevelAndExp()
    {

        // The level config is looked up by the synced level, so Level shows that same id; if no
        // row matches, the level and experience fields stay unchanged.
        SummonerExpConfig.summonerexp sumCon = SummonerExpConfig.FindsummonerexpById(Singleton<ProxyUser>.Instance.SyncCharMsg.level);

        if (sumCon != null)
        {
            _currentExp = Singleton<ProxyUser>.Instance.SyncCharMsg.exp;
            Level.text = sumCon.id.ToString();
            // The bar fills by the ratio of current to required experience; 150 out of 600 gives
            // 0.25.
            ExpBar.fillAmount = _currentExp * 1.0f / sumCon.exp;
            ExpValue.text = TextUtil.NumFormat1(_currentExp, sumCon.exp);
        }
    }

    public void GetRoleTournament()
    {
        if (Singleton<ProxyRank>.Instance.SyncRankMsg != null)
        {
            TournamentConfig.tournament con = TournamentConfig.FindtournamentById(Singleton<ProxyRank>.Instance.SyncRankMsg.now_rank, true);
            if (con != null)
            {
                // The rank icon's sprite path is built from the rank type of the tournament row
                // for the current rank.
                RankIco.sprite = NorlaLix.UIPathDefines.GetSpriteByPath("Picture/BattleRecord/" + con.rankType);
            }
        }
    }


    public void TimeBoxRefresh()
    {
        // When no unclaimed box remains the repeating countdown is stopped; this call does not
        // start it again.
        bool check=UpdateBoxState();
        if (check == false)
        {
            CancelInvoke("CountDown");
        }
    }
    public void GetGoldAndDiomand()
    {
        GoldAmount.text = Singleton<ProxyUser>.Instance.SyncCharMsg.gold.ToString();
        DiamondAmount.text = Singleton<ProxyUser>.Instance.SyncCharMsg.diamond.ToString();
        StampsAmount.text = Singleton<ProxyUser>.Instance.SyncCharMsg.ticket.ToString();
    }

    public void Invoke_TimeBoxRes()
    {
        msg_ActTimeBox msg = Singleton<ProxyActivity>.Instance.GetTimeBoxData;

        if (msg != null)
        {
            // While time remains, tapping shows the reward details; otherwise the box in cur is
            // claimed by its id.
            if (TotalTime > 0)
            {
                AwardDetailUI.Create();
            }
            else
            {
                msg_IntValue ms = new msg_IntValue();
                ms._value = cur.id;
                Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_TIME_BOX_REQ, ms, GameSocketType.GameServer);
            }
        }
    }

    //角色更新
    public void OnSyncChar()
    {
        UpdateUI();
    }

    //邮箱提示
    void OnSyncEmail()
    {
        UpdateUI();
    }

    void Invoke_LastVip(GameObject go)
    {
        // Opens the quantity picker for shop entry 40000 when that entry exists.
        ShopConfig.shop shopData = ShopConfig.FindshopById(40000);
        if (shopData != null)
        {
            ChoicesNumberUI.Create(shopData);
        }
    }


    /// <summary>
    /// 更新超值抽奖活动状态
    /// </summary>
    public void UpdateLuckDrawState()
    {
        msg_ActivityData data = Singleton<ProxyActivity>.Instance.getActivityDataById(1050u);

        SystemConfig.system activityConfig = SystemConfig.FindsystemById(121);

        // The entry shows only when activity 1050 exists and is open.
        bool flag = data != null && data.is_open == 1;
        if (activityConfig != null)
        {
            // When system 121 is configured, the player's level must also be at least its value;
            // if the config is missing, no level check is made.
            flag = flag && activityConfig.value <= Singleton<ProxyUser>.Instance.SyncCharMsg.level;
        }
        LuckDrawObj.gameObject.SetActive(flag);

        // Because && stops early, data.activity_id is read only when flag is true, and flag is
        // true only when data is non-null.
        LuckDrawTipObj.gameObject.SetActive(flag && (Singleton<ProxyLuckDraw>.Instance.IsFree((int)data.activity_id)));
    }
}
