/*
 * Drives an automated play-through while GameConfig.AutoTest_Fight is on. It listens for MSG_TEST
 * messages and, after a TimerManager delay, triggers the next step on whichever UI is current. The
 * steps run from login to the tournament match screen, through the card change and auto attack in
 * battle, past the result screens and back to the main menu. There OnBattleToMainMenu starts
 * another match, so the cycle repeats. Each delayed action looks up its UI only when it runs, and
 * does nothing if that UI is not the current one.
 */
using UnityEngine;

public class AutoTest : MonoBehaviour {

    public AutoTest()
    {
    }
    void Awake()
    {
        // With the flag off no listener is added, and OnDestroy checks the same flag so that
        // removal mirrors registration.
        if (GameConfig.Instance.AutoTest_Fight == false)
        {
            return;
        }
        Messenger.AddListener(MSG_TEST.MSG_TEST_ON_OPEN_LOGIN_PANEL.ToString(), OnOpenLoginPanel);
        Messenger.AddListener(MSG_TEST.MST_TEST_LOGIN_TO_MAINMENU.ToString(), OnLoginToMainMenu);
        Messenger.AddListener(MSG_TEST.MSG_TEST_ON_CAN_CHANGE_CARD.ToString(), OnCanChangeCard);
        Messenger.AddListener(MSG_TEST.MSG_TEST_ON_CHANGE_HAND_CARD.ToString(), OnChangeHandCard);
        Messenger.AddListener(MSG_TEST.MSG_TEST_FIRST_ROUND_BEGIN.ToString(), OnFirstRoundBegin);
        Messenger.AddListener(MSG_TEST.MSG_TEST_OPEN_BATTLE_RESULT_UI.ToString(), OnOpenBattleResultUI);
        Messenger.AddListener(MSG_TEST.MSG_TEST_OPEN_RESULT_UI.ToString(), OnOpenResultUI);
        Messenger.AddListener(MSG_TEST.MSG_TEST_OPEN_AWARD_UI.ToString(), OnOpenAwardUI);
        Messenger.AddListener(MSG_TEST.MST_TEST_BATTLE_TO.ToString(), OnBattleToMainMenu);
        Messenger.AddListener(MSG_TEST.MSG_TEST_OPEN_ACHIEVE_FINISH_UI.ToString(), OnOpenAchieveFinishUI);
    }

    void OnDestroy()
    {
        if (GameConfig.Instance.AutoTest_Fight == false)
        {
            return;
        }
        Messenger.RemoveListener(MSG_TEST.MSG_TEST_ON_OPEN_LOGIN_PANEL.ToString(), OnOpenLoginPanel);
        Messenger.RemoveListener(MSG_TEST.MST_TEST_LOGIN_TO_MAINMENU.ToString(), OnLoginToMainMenu);
        Messenger.RemoveListener(MSG_TEST.MSG_TEST_ON_CAN_CHANGE_CARD.ToString(), OnCanChangeCard);
        Messenger.RemoveListener(MSG_TEST.MSG_TEST_ON_CHANGE_HAND_CARD.ToString(), OnChangeHandCard);
        Messenger.RemoveListener(MSG_TEST.MSG_TEST_FIRST_ROUND_BEGIN.ToString(), OnFirstRoundBegin);
        Messenger.RemoveListener(MSG_TEST.MSG_TEST_OPEN_BATTLE_RESULT_UI.ToString(), OnOpenBattleResultUI);
        Messenger.RemoveListener(MSG_TEST.MSG_TEST_OPEN_RESULT_UI.ToString(), OnOpenResultUI);
        Messenger.RemoveListener(MSG_TEST.MSG_TEST_OPEN_AWARD_UI.ToString(), OnOpenAwardUI);
        Messenger.RemoveListener(MSG_TEST.MST_TEST_BATTLE_TO.ToString(), OnBattleToMainMenu);
        Messenger.RemoveListener(MSG_TEST.MSG_TEST_OPEN_ACHIEVE_FINISH_UI.ToString(), OnOpenAchieveFinishUI);
    }

    void OnOpenLoginPanel()
    {
        TimerManager.Instance.Excute(1, () =>
        {
            Singleton<UIManager>.Instance.CloseUI(UIType.AnnouncementUI);              //提前关公告
        });
    }

    void OnLoginToMainMenu()
    {
        // Both timers start together, so the tournament step runs at a delay of 1 and the match
        // step at 2.
        TimerManager.Instance.Excute(1, () =>
        {
            MainUI mainUI = Singleton<UIManager>.Instance.GetCurUI(UIType.MainUI) as MainUI;
            if (mainUI != null)                                                                                       
            {
                mainUI.Invoke_TournamentUI();
            }
        });

        // The longer delay lets the TournamentUI opened by the first timer become current before
        // Invoke_MatchUI is looked up on it.
        TimerManager.Instance.Excute(2, () =>
        {
            TournamentUI test = Singleton<UIManager>.Instance.GetCurUI(UIType.TournamentUI) as TournamentUI;
            if (test != null)
            {
                test.Invoke_MatchUI();
            }
        });
    }

    void OnCanChangeCard()
    {
        // The card change request goes through the BattleUI's change panel after a delay of 2, and
        // is skipped if BattleUI is not current.
        TimerManager.Instance.Excute(2, () =>
        {
            BattleUI btUI = Singleton<UIManager>.Instance.GetCurUI(UIType.BattleUI) as BattleUI;
            if (btUI != null)
            {
                btUI.BattleChangePanel.Invoke_ReqChangeCard();
            }
        });
    }
 
    void OnChangeHandCard()                         
    {
    }

    void OnFirstRoundBegin()
    {
        // A delay of 0.5 is the shortest in this class, so auto attack is switched on soon after
        // the first round begins.
        TimerManager.Instance.Excute(0.5f, () =>
        {
            BattleUI btUI = Singleton<UIManager>.Instance.GetCurUI(UIType.BattleUI) as BattleUI;
            if (btUI != null)
            {
                btUI.Invoke_AutoAttack();
            }
        });
    }

    void OnOpenBattleResultUI()
    {
        // After a delay of 1 the battle result screen is told to open the result UI; that screen
        // is then closed by OnOpenResultUI.
        TimerManager.Instance.Excute(1, () =>
        {
            BattleResultUI brUI = Singleton<UIManager>.Instance.GetCurUI(UIType.BattleResultUI) as BattleResultUI;
            if (brUI != null)
            {
                brUI.OpenResutlUI();
            }
        });
    }
 
    void OnOpenResultUI()                         
    {
        TimerManager.Instance.Excute(1, () =>
        {
            ResultUI resUI = Singleton<UIManager>.Instance.GetCurUI(UIType.ResultUI) as ResultUI;
            if (resUI != null)
            {
                resUI.Invoke_Close();
            }
        });
    }
 
    void OnOpenAwardUI()                                  
    {
        TimerManager.Instance.Excute(1, () =>
        {
            AwardUI resUI = Singleton<UIManager>.Instance.GetCurUI(UIType.AwardUI) as AwardUI;
        });
    }

    void OnBattleToMainMenu()                        
    {
        // Unlike OnLoginToMainMenu, the tournament UI is opened at once and only the match step is
        // delayed, so the next match is requested a delay of 1 after returning to the main menu.
        MainUI mainUI = Singleton<UIManager>.Instance.GetCurUI(UIType.MainUI) as MainUI;
        if (mainUI != null)
        {
            mainUI.Invoke_TournamentUI();
        }
        TimerManager.Instance.Excute(1, () =>
        {
            TournamentUI test = Singleton<UIManager>.Instance.GetCurUI(UIType.TournamentUI) as TournamentUI;
            if (test != null)
            {
                test.Invoke_MatchUI();
            }
        });
    }

    void OnOpenAchieveFinishUI()
    {
        // The achievement popup is closed with ForceClose after a delay of 1.
        TimerManager.Instance.Excute(1, () =>
        {
            AchievementFinishUI afUI = Singleton<UIManager>.Instance.GetCurUI(UIType.AchievementFinishUI) as AchievementFinishUI;
            if (afUI != null)
            {
                afUI.ForceClose();
            }
        });
    }
}
