/*
 * Tournament screen. It hosts the ranked and practice panels, forwards listener setup to both, and
 * starts matchmaking. Init opens the ranked panel, syncs the toggle from ProxyRank.isRank, fills
 * the season reward slot and works out the next career tier reward. Each rank sync message
 * refreshes both the slot and the career reward. A match request needs a chosen deck and, when
 * GlobalValue.CardLimit is 1, enough counted cards for the player's level. Success arrives as a
 * message that opens the match UI.
 */
using MSG;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TournamentUI : BaseUI
{
    public MatchingPanel MatchingPanel;
    public ExercisePanel ExercisePanel;

    public Toggle chingbutton;
    public TournamentSeasonAwardItem tourRewardItem;

    public Text Title;

    public GameObject Rewaed;

    public Image light;

    public Text text;

    /// <summary>
    /// Next unclaimed career tier. GetRewardState sets it, and Invoke_Reward reads it after
    /// refreshing it.
    /// </summary>
    TournamentConfig.tournament cur;
    #region 注册方法
    /// <summary>
    /// 添加监听事件
    /// </summary>
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_UI.MSG_UI_START_MATCH_SUCCESS.ToString(), OnStartMatchSuccess);
        Messenger.AddListener(MSG_SYNCRANK.MSG_SYNCRANK_UPDATE.ToString(), MSG_SYNCRANK_UPDATE);
        // Both handlers are registered on the same sync message, so one update refreshes the
        // season slot and the career reward.
        Messenger.AddListener(MSG_SYNCRANK.MSG_SYNCRANK_UPDATE.ToString(), RefreshState);
        MatchingPanel.AddListener();
        ExercisePanel.AddListener();

    }
    /// <summary>
    /// 移除监听事件
    /// </summary>
    public override void ReleaseListner()
    {
        base.ReleaseListner();
        MatchingPanel.ReleaseListener();
        ExercisePanel.ReleaseListener();
        Messenger.RemoveListener(MSG_UI.MSG_UI_START_MATCH_SUCCESS.ToString(), OnStartMatchSuccess);
        Messenger.RemoveListener(MSG_SYNCRANK.MSG_SYNCRANK_UPDATE.ToString(), MSG_SYNCRANK_UPDATE);
        Messenger.RemoveListener(MSG_SYNCRANK.MSG_SYNCRANK_UPDATE.ToString(), RefreshState);
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        InvokeShowMatchingPanel();
        // The toggle is read from ProxyRank.isRank, which Invoke_Close sets back to true.
        chingbutton.isOn = Singleton<ProxyRank>.Instance.isRank;
        tourRewardItem.SetData(2);
        UpdateUI();
        GetRewardState();
        EventTriggerListener.Get(Rewaed).onClick += Invoke_Reward;
    }

    public override void OnLoad()
    {
        base.OnLoad();
        MatchingPanel.OnLoad();
        ExercisePanel.OnLoad();
    }
    /// <summary>
    /// 更新UI表现
    /// </summary>
    public override void UpdateUI()
    {
        base.UpdateUI();
        MatchingPanel.UpdateUI();
        ExercisePanel.UpdateUI();
        // While ProxyRank.isFirst is set, each UpdateUI sends the first-rank request.
        if (Singleton<ProxyRank>.Instance.isFirst)
        {
            Singleton<ProxyRank>.Instance.MSG_FIRST_RANK_REQ();
        }
    }

    #endregion

    #region 调用方法
    /// <summary>
    /// 进入匹配赛界面
    /// </summary>
    public void Invoke_MatchUI()
    {
        // In the auto-test setup a random normal deck is written into the synced rank message
        // first, which needs at least one normal deck.
        if (GameConfig.Instance.AutoTest_Fight && GameConfig.Instance.RandomCardGroupIfAutoTest)
        {
            List<CardGroupData> cgds = Singleton<ProxyCard>.Instance.GetNormalCardGroup();
            Singleton<ProxyRank>.Instance.SyncRankMsg.card_group = (int)cgds[UnityEngine.Random.Range(0, cgds.Count)].GroupID;
        }
        int _cardgroup = Singleton<ProxyRank>.Instance.GetRankCardGroup();
        // A deck id of 0 or below shows a tooltip and sends nothing.
        if (_cardgroup <= 0)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.NO_CardGroup_Current, null);
            return;
        }
        int num = RealCardNum(Singleton<ProxyCard>.Instance.GetGroupCards(_cardgroup));
        SummonerExpConfig.summonerexp _exp = SummonerExpConfig.FindsummonerexpById(Singleton<ProxyUser>.Instance.SyncCharMsg.level, true);
        // Any CardLimit other than 1 skips the card count check.
        if (GlobalValue.CardLimit != 1)
        {
            Singleton<ProxyRoom>.Instance.MSG_START_MATCH_REQ((uint)_cardgroup, BATTLE_TYPE.BattleType_Match);
        }
        else if (num >= _exp.max_card_num)
        {
            Singleton<ProxyRoom>.Instance.MSG_START_MATCH_REQ((uint)_cardgroup, BATTLE_TYPE.BattleType_Match);
        }
        else
        {
            // Too few cards shows max_card_num in the tip, e.g. 28 of 30 cards shows 30.
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, string.Format(TextUtil.MatchCardGroupTip, _exp.max_card_num), null);
        }
    }

    /// <summary>
    /// Same checks as Invoke_MatchUI without the auto-test step, but it requests a training battle.
    /// </summary>
    public void Invoke_Exercise()
    {
        int _cardgroup = Singleton<ProxyRank>.Instance.GetRankCardGroup();
        if (_cardgroup <= 0)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.NO_CardGroup_Current, null);
            return;
        }
        int num = RealCardNum(Singleton<ProxyCard>.Instance.GetGroupCards(_cardgroup));
        SummonerExpConfig.summonerexp _exp = SummonerExpConfig.FindsummonerexpById(Singleton<ProxyUser>.Instance.SyncCharMsg.level, true);
        if (GlobalValue.CardLimit != 1)
        {
            Singleton<ProxyRoom>.Instance.MSG_START_MATCH_REQ((uint)_cardgroup, BATTLE_TYPE.BattleType_Training);
        }
        else if (num >= _exp.max_card_num)
        {
            Singleton<ProxyRoom>.Instance.MSG_START_MATCH_REQ((uint)_cardgroup, BATTLE_TYPE.BattleType_Training);
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, string.Format(TextUtil.MatchCardGroupTip, _exp.max_card_num), null);
        }
    }
    /// <summary>
    /// 开始匹配成功
    /// </summary>
    public void OnStartMatchSuccess()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.MatchUI);
        Messenger.Broadcast(Define.StartEnterMatch_Notify);
    }
    /// <summary>
    /// 显示训练赛界面
    /// </summary>
    public void InvokeShowExercisePanel()
    {
        ExercisePanel.OpenPanel(true);
        MatchingPanel.ClosePanel(true);
    }
    /// <summary>
    /// 显示匹配赛界面
    /// </summary>
    public void InvokeShowMatchingPanel()
    {
        ExercisePanel.ClosePanel(true);
        MatchingPanel.OpenPanel(true);
    }
    /// <summary>
    /// 弹出战绩记录界面
    /// </summary>
    public void InvokeShowRecordPanel()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.RankRecordUI);
    }
    /// <summary>
    /// 显示排行榜界面
    /// </summary>
    public void InvokeShowRankPanel()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.RankUI);
    }
    public void InvokeShowRankRule()
    {
        RankRulesUI rule = Singleton<UIManager>.Instance.OpenUI(UIType.RankRulesUI) as RankRulesUI;
        List<RankRule> rankRules = new List<RankRule>();
        // Builds five rule entries, numbered 1 to 5, for the rules window.
        for (int i = 1; i <= 5; i++)
        {
            rankRules.Add(new RankRule(TextUtil.GetTourmentTitle(i), TextUtil.GetTourmentContent(i)));
        }
        rule.ShowRule(rankRules, string.Empty);
    }
    #endregion

    #region 回调方法
    private void MSG_SYNCRANK_UPDATE()
    {
        RENMERIODebuger.LogError("MSG_SYNCRANK_UPDATE");
        tourRewardItem.SetData(2);
    }
    #endregion

    /// <summary>
    /// isChange is not read; the title and isRank follow chingbutton.isOn.
    /// </summary>
    public void Invoke_Change(bool isChange)
    {
        if (chingbutton.isOn)
        {
            Title.text = TextUtil.Matching;
        }
        else
        {
            Title.text = TextUtil.ExcriseMatch;
        }
        Singleton<ProxyRank>.Instance.isRank = chingbutton.isOn;
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        // Resetting isRank makes the next Init open with the ranked toggle on.
        Singleton<ProxyRank>.Instance.isRank = true;
    }

    public void Invoke_RankPreviewUI()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.RankPreviewUI);
    }

    private int RealCardNum(List<Card> _cards)
    {
        int num = 0;
        foreach (var item in _cards)
        {
            // Card entries whose Uid is 9999 are not counted toward the deck size.
            if (item.Uid == 9999) continue;
            num++;
        }
        return num;
    }

    private void Invoke_Reward(GameObject go)
    {
        // GetRewardState runs first so cur is current. An unreached tier opens AwardDetailUI, and
        // a reached tier requests its reward.
        if (GetRewardState())
        {

            SyncRankMsg s_rank = Singleton<ProxyRank>.Instance.SyncRankMsg;
            int max = s_rank.career_max_rank;
            if (max < cur.id)
            {
                AwardDetailUI.Load();
            }
            else
            {
                Singleton<ProxyRank>.Instance.MSG_GET_CAREERRANK_REWARD_REQ(cur.id);
            }

        }
    }

    /// <summary>
    /// Stores in cur the first tier found whose bit in career_rank_reward is clear and returns
    /// true; with every tier claimed, cur is null and it returns false.
    /// </summary>
    private bool GetRewardState()
    {
        SyncRankMsg s_rank = Singleton<ProxyRank>.Instance.SyncRankMsg;
        int a = s_rank.career_rank_reward;
        int max = s_rank.career_max_rank;
        cur = null;
        Dictionary<int, TournamentConfig.tournament> d_t = TournamentConfig.GetDict();
        foreach (var _cur in d_t.Values)
        {
            if (_cur != null)
            {
                // Shift binds tighter than &, so this tests bit id-1, e.g. id 3 gives mask 4 and a
                // = 3 yields 0. C# takes int shift counts modulo 32, so ids above 32 reuse low
                // bits.
                int j = a & 1 << _cur.id - 1;
                if (j == 0)
                {
                    cur = _cur;
                    break;
                }
            }
        }

        if (cur == null)
        {
            // With every tier claimed, the reward button is hidden.
            if (Rewaed)
                Rewaed.SetActive(false);
            return false;
        }
        else
        {
            // The light shows only when career_max_rank has reached the unclaimed tier.
            if (max < cur.id)
            {
                if (light)
                    light.gameObject.SetActive(false);
            }
            else
            {
                if (light)
                    light.gameObject.SetActive(true);
            }
        }

        if (text)
        {
            text.text = string.Format(TextUtil.TournamentAward, cur.szName);
        }
        return true;
    }

    private void RefreshState()
    {
        // Wraps GetRewardState so it fits Messenger's parameterless callback; the bool result is
        // dropped.
        GetRewardState();
    }
}
