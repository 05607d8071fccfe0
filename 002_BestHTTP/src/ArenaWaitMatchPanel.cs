/*
 * Arena lobby panel shown between matches: win stars, loss toggles, the award box for the current
 * win count, a countdown line, and the action buttons allowed by ProxyArena's current state.
 * UpdateUI compares the win count with the one saved under the PlayerPrefs key "OldWinTimes". When
 * wins went up, it first shows the old number and award, then swaps the award box after 1.5 s and
 * saves the new count. OpenPanel starts a one-second tick that refreshes the countdown, and
 * ClosePanel cancels it. Button handlers hand off to ProxyArena requests, card views, or a match
 * request that is allowed only while the arena window is open.
 */
using DG.Tweening;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class ArenaWaitMatchPanel : UISinglePanel
{
    [Header("放弃")] public Button GiveUpBtn;

    [Header("领取奖励")] public Button RewardBtn;

    [Header("查看卡组数据")] public Button LookCardsBtn;

    [Header("选择卡牌")] public Button ChoiceCardsBtn;

    [Header("匹配")] public Button MatchBtn;

    public Transform WinToggleTrnas;
    public Transform FailToggleTrnas;
    public Image WinTimesImage;
    public Image WinTimesNext;
    public Transform WinParent;
    public Image CurAwardImg;
    public Text CurAwardText;
    public Button CurAwardBtn;
    public Text EndTips;
    public GameObject Faguang;
    public Image Bluedi;
    public GameObject ChangeBox;
    public GameObject Chibang;

    /// <summary>
    /// One star effect per child under WinToggleTrnas; index i stands for the (i+1)-th win.
    /// </summary>
    private ArenaStarFx[] _winStars;
    private Toggle[] _failToggles;
    /// <summary>
    /// Resting anchored position of WinParent, captured once at load. UpdateUI restores it before
    /// the optional 82-unit lift, so repeated updates do not stack the offset.
    /// </summary>
    private Vector2 _winParent;

    /// <summary>
    /// Cached from ProxyArena on each UpdateUI; the star and loss-toggle loops read them.
    /// </summary>
    private int winTimes;
    private int failTimes;

    public override void OnLoad()
    {
        base.OnLoad();
        _winStars = WinToggleTrnas.GetComponentsInChildren<ArenaStarFx>();
        _failToggles = FailToggleTrnas.GetComponentsInChildren<Toggle>();
        CurAwardBtn.onClick.AddListener(Invoke_LookCurAward);
        GiveUpBtn.onClick.AddListener(Invoke_GiveUp);
        LookCardsBtn.onClick.AddListener(Invoke_CardsShow);
        ChoiceCardsBtn.onClick.AddListener(Invoke_ChoiceCards);
        MatchBtn.onClick.AddListener(Invoke_Match);
        _winParent = WinParent.GetComponent<RectTransform>().anchoredPosition;
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        CloseChiBang();
        //恢复战绩位置
        WinParent.GetComponent<RectTransform>().anchoredPosition = _winParent;
        // Clears the wing and box-change visuals from a previous update before the branches decide
        // whether to show them again.
        Chibang.gameObject.SetActive(false);
        ChangeBox.gameObject.SetActive(false);
        var winBackTimes = Singleton<ProxyArena>.Instance.GetWinBackTimes();
        winTimes = Singleton<ProxyArena>.Instance.GetWinTimes();
        failTimes = Singleton<ProxyArena>.Instance.GetFailTimes();
        // GetInt returns 0 for a missing key, so the first visit with any wins takes the animated
        // branch. For example, saved 2 and now 3: the panel shows the number 2 and its award,
        // WinTimesNext shows 3, and after 1.5 s ChangeTreasureBox switches the award to 3.
        if (PlayerPrefs.GetInt("OldWinTimes") < winTimes)
        {
            WinTimesImage.sprite = UIPathDefines.GetSpriteByPath("Picture/Arena/" +
                                                                 string.Format("pvp_txt_number_{0}",
                                                                     PlayerPrefs.GetInt("OldWinTimes")));
            WinTimesNext.sprite = UIPathDefines.GetSpriteByPath("Picture/Arena/" +
                                                                 string.Format("pvp_txt_number_{0}" ,winTimes));
            var curAward = Singleton<ProxyArena>.Instance.GetAwardByWin(PlayerPrefs.GetInt("OldWinTimes"));
            CurAwardImg.sprite = UIPathDefines.GetSpriteByPath("Atlas_Prop", curAward.Config.award_icon);
            CurAwardText.text = string.Format(TextUtil.Arena_Cur_Award, PlayerPrefs.GetInt("OldWinTimes"));
            ChangeBox.gameObject.SetActive(true);
            // Unity's Invoke calls the method by name, so this string must stay equal to the
            // ChangeTreasureBox method name.
            Invoke("ChangeTreasureBox",1.5f);
            // Saving the new count makes the next UpdateUI without new wins take the plain branch.
            PlayerPrefs.SetInt("OldWinTimes", winTimes);
        }
        else
        {
            // This branch also handles a lower count than the saved one, overwriting the saved
            // value so later rises animate from the new base.
            PlayerPrefs.SetInt("OldWinTimes", winTimes);
            WinTimesImage.sprite = UIPathDefines.GetSpriteByPath("Picture/Arena/" +
                                                                 string.Format("pvp_txt_number_{0}", winTimes));
            var curAward = Singleton<ProxyArena>.Instance.GetAwardByWin(winTimes);
            CurAwardImg.sprite = UIPathDefines.GetSpriteByPath("Atlas_Prop", curAward.Config.award_icon);
            CurAwardText.text = string.Format(TextUtil.Arena_Cur_Award, winTimes);
        }
        
        var isfalge = false;
        // Star status is 0 below winBackTimes, 1 for wins between winBackTimes and winTimes, and
        // -1 otherwise. With winBackTimes 2, winTimes 4 and six stars, the statuses are
        // 0,0,1,1,-1,-1. Any status of 1 sets isfalge.
        for (int i = 0, imax = _winStars.Length; i < imax; i++)
        {
            var status = winBackTimes > i ? 0 : -1;
            if (status == -1 && winTimes > winBackTimes && winTimes > i)
            {
                status = 1;
                isfalge = true;
            }
            _winStars[i].SetData(status);            
        }
        if (isfalge)
        {
            // Only when new stars appeared: after 1.5 s the wing object shows and the win row
            // slides up 82 units over one second.
            TimerManager.Instance.Excute(1.5f, () => { 
                Chibang.gameObject.SetActive(true);
                WinParent.transform.GetComponent<RectTransform>()
                    .DOAnchorPos(new Vector2(_winParent.x, _winParent.y + 82), 1);
            });
        }
        for (int i = 0, imax = _failToggles.Length; i < imax; i++)
        {
            // The first failTimes toggles are switched on; extra losses beyond the toggle count
            // are not shown.
            _failToggles[i].isOn = failTimes > i;
        }
        _UpdateBtns();
    }

    void CloseChiBang()
    {
        Chibang.gameObject.SetActive(false);
    }

    void ChangeTreasureBox()
    {
        var winTimes = Singleton<ProxyArena>.Instance.GetWinTimes();
        var curAward = Singleton<ProxyArena>.Instance.GetAwardByWin(winTimes);
        CurAwardImg.sprite = UIPathDefines.GetSpriteByPath("Atlas_Prop", curAward.Config.award_icon);
        CurAwardText.text = string.Format(TextUtil.Arena_Cur_Award, winTimes);
    }

    public override void ClosePanel(bool forceInit = true)
    {
        base.ClosePanel(forceInit);
        // Stops the repeating OnTick started in OpenPanel.
        CancelInvoke("OnTick");
    }

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
        // Starts at once and then repeats every second until ClosePanel.
        InvokeRepeating("OnTick", 0, 1);
    }

    void OnTick()
    {
        EndTips.text = ArenaUtil.GetTimeTip();
    }

    /// <summary>
    /// Hides every button first, then shows the set for the current state. Any state other than 1,
    /// 2 or 6 leaves all action buttons hidden, with Bluedi shown.
    /// </summary>
    void _UpdateBtns()
    {
        GiveUpBtn.gameObject.SetActive(false);
        RewardBtn.gameObject.SetActive(false);
        Faguang.gameObject.SetActive(false);
        Bluedi.gameObject.SetActive(true);
        LookCardsBtn.gameObject.SetActive(false);
        ChoiceCardsBtn.gameObject.SetActive(false);
        MatchBtn.gameObject.SetActive(false);
        var state = Singleton<ProxyArena>.Instance.GetCurState();
        if (state == 1) //首次选择卡组选择卡牌
        {
            ChoiceCardsBtn.gameObject.SetActive(true);
        }
        else if (state == 2) //放弃卡组|查看卡组|匹配
        {
            GiveUpBtn.gameObject.SetActive(true);
            LookCardsBtn.gameObject.SetActive(true);
            MatchBtn.gameObject.SetActive(true);
        }
        else if (state == 6) //领取奖励|查看卡组
        {
            RewardBtn.gameObject.SetActive(true);
            LookCardsBtn.gameObject.SetActive(true);
            Faguang.gameObject.SetActive(true);
            Bluedi.gameObject.SetActive(false);
        }
    }

    public void Invoke_LookCurAward()
    {
        // State 6 is the state in which _UpdateBtns shows the reward button. In that state,
        // tapping the award box claims the reward directly; otherwise it opens a detail list of
        // the award for the current win count.
        var state = Singleton<ProxyArena>.Instance.GetCurState();
        if (state == 6)
        {
            Invoke_Reward();
        }
        else
        {
            var winTimes = Singleton<ProxyArena>.Instance.GetWinTimes();
            var title = string.Format(TextUtil.Arena_Cur_Award, winTimes);
            var list = Singleton<ProxyArena>.Instance.GetAwardByWin(winTimes).GetItemModels();
            RewardDetailUI.Create(list, TextUtil.RewardDetail, title);
        }
    }

    public void Invoke_GiveUp()
    {
        // The give-up request method is passed as the dialog callback instead of being sent here.
        TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.Arena_Give_Up_Tip, TextUtil.OK, TextUtil.Cancel,
            Singleton<ProxyArena>.Instance.MSG_ARENA_GIVE_UP_REQ);
    }

    public void Invoke_Reward()
    {
        Singleton<ProxyArena>.Instance.MSG_ARENA_GET_REWARD_REQ();
    }

    public void Invoke_CardsShow()
    {
        CardsShowUI.Open(Singleton<ProxyArena>.Instance.GetCurCards());
    }

    public void Invoke_Match()
    {
        // Outside the arena window the match request is not sent, and the player sees the
        // countdown tip instead.
        if (!ArenaUtil.IsPlaying())
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, ArenaUtil.GetTimeTip());
            return;
        }
        Singleton<ProxyRoom>.Instance.MSG_START_MATCH_REQ(0,MSG.BATTLE_TYPE.BattleType_Arena);
    }

    public void Invoke_ChoiceCards()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.ArenaChoiceCardsUI);
    }
}
