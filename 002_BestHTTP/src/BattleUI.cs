/*
 * Drives the battle screen: it owns the sub-panels, forwards the BaseUI lifecycle (AddListener,
 * Init, OnLoad, UpdateUI, ReleaseListner) to each of them, and turns Messenger battle and UI
 * events into panel calls. Many handlers pick the own-player panel or the opponent panel by
 * comparing a message's player id with ProxyRoom's own player id. Init binds panels to players and
 * sets which start open or closed. InitStageUpdateUI then runs once, on the first
 * round-begin-before event. The Invoke_ button handlers change local state such as auto-attack,
 * the record panel's saved curl-up flag and the playback speed label, and the _update methods turn
 * that state back into button visibility and text.
 */
using UnityEngine;
using System;
using MSG;
using UnityEngine.UI;

public class BattleUI : BaseUI
{
    public BattleLeftUpPanel BattleLeftUpPanel;

    public HuiHeShowPanel HuiHeShowPanel;
    public MyRoundOperatePanel MyRoundOperatePanel;
    public BattleCardsPanel BattleCardsPanel;
    public CharaPropertyItemPanel CharaPropertyItemPanel;

    /// <summary>
    /// Both info panels share one type; Init binds this one to the own player id and the other one
    /// to ProxyRoom.OppoPlayerId.
    /// </summary>
    public BattleInfoPanel MyBattleInfoPanel;
    public BattleInfoPanel OppoBattleInfoPanel;
    public BattleOppoCardsPanel BattleOppoCardsPanel;
    public BattleVsNamePanel BattleVsNamePanel;
    public BattleEnergyPanel BattleEnergyPanel;

    public BattleDescPanel BattleDescPanel;

    public FlyTextPanel flyTextPanel;
    public BattleSettingPanel BattleSettingPanel;
    public BattleCameraAdaptPanel BattleCameraAdaptPanel;
    public BattleChangePanel BattleChangePanel;

    public GameObject OtherPanel;

    public BattleRecordPanel BattleRecordPanel;
    /// <summary>
    /// Second record panel, set up with SetData(true); it is opened, listens and updates only when
    /// running in the editor, and is closed otherwise.
    /// </summary>
    public BattleRecordPanel BattleRecordPanel2;
    public BattleSelectFacePanel BattleSelectFacePanel;
    public ShowPlayerNamePanel ShowPlayerNamePanel;
    public AttackFlagPanel AttackFlagPanel;
    public BattleWinTypePanel BattleWinTypePanel;

    public BattleTrialPanel BattleTrialPanel;
    public ReconnectPanel ReconnectPanel;

    public Text Logggggg;

    /// <summary>
    /// Guards InitStageUpdateUI so that it runs once; Init resets it to false for each new battle.
    /// </summary>
    bool _initStageUpdateUI;

    /// <summary>
    /// Local on/off state of auto-fight, flipped by Invoke_AutoAttack and shown by
    /// _updateAutoAttackDisplay.
    /// </summary>
    bool _autoAttack;
    public Text AutoAttackTxt;

    /// <summary>
    /// CurlUp value of the hand panel saved when the record panel opens, and restored when it
    /// closes through Invoke_CloseRecordPanel.
    /// </summary>
    bool _oldCurlUpWhenOpenRecordPanel;

    /// <summary>
    /// Subscribes every sub-panel and this UI's own handlers. Each subscription here has a matching
    /// removal in ReleaseListner, so a new one must be added there too, with the same message key,
    /// generic types and condition.
    /// </summary>
    public override void AddListener()
    {
        base.AddListener();

        BattleLeftUpPanel.AddListener();

        HuiHeShowPanel.AddListener();
        BattleSettingPanel.AddListener();
        BattleCameraAdaptPanel.AddListener();
        MyRoundOperatePanel.AddListener();
        BattleCardsPanel.AddListener();
        CharaPropertyItemPanel.AddListener();
        flyTextPanel.AddListener();
        BattleEnergyPanel.AddListener();
        BattleDescPanel.AddListener();

        // The battle-begin message reruns the full UpdateUI refresh.
        Messenger.AddListener(MSG_UI.MSG_UI_ON_BATTLE_BEGIN.ToString(), UpdateUI);
        Messenger.AddListener<uint, BattleCard>(MSG_UI.MSG_UI_REMOVE_BATTLE_CARDS.ToString(), OnRemoveBattleCards);
        MyBattleInfoPanel.AddListener();
        OppoBattleInfoPanel.AddListener();

        BattleOppoCardsPanel.AddListener();
        BattleVsNamePanel.AddListener();
        BattleChangePanel.AddListener();
        BattleWinTypePanel.AddListener();

        Messenger.AddListener(MSG_UI.MSG_UI_NO_ENOUGH_COST.ToString(), OnNoEnoughCost);
        Messenger.AddListener(MSG_BATTLE.MSG_BATTLE_NOTIFY_CHANGE_CARD.ToString(), OnCanChangeCard);
        Messenger.AddListener<uint>(MSG_BATTLE.MSG_BATTLE_ON_CHANGE_HANDCARD.ToString(), OnChangeHandCard);
        Messenger.AddListener<bool>(MSG_UI.MSG_UI_ON_ROUND_BEGIN_BEFORE.ToString(), OnRoundBeginBefore);
        Messenger.AddListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START_FIRST.ToString(), OnHuiHeStartFirst);
        Messenger.AddListener<bool>(MSG_UI.MSG_UI_ON_ROUND_BEGIN.ToString(), OnRoundBeginForWaitting);
        Messenger.AddListener(MSG_UI.MSG_UI_OPEN_TOOLTIP.ToString(), OnOpenToolTip);
        Messenger.AddListener(MSG_UI.MSG_UI_CLOSE_TOOLTIP.ToString(), OnCloseToolTip);
        Messenger.AddListener<int, int>(MSG_UI.ON_DRAW_CARD_EMPTY.ToString(), OnDrawCardEmpty);
        Messenger.AddListener<bool>(MSG_UI.MSG_UI_ON_CURL_UP_CARDS.ToString(), OnCurlUp);
        Messenger.AddListener<BattleCard>(MSG_UI.NOTIFY_YUEQIAN.ToString(), OnYueQian);
        Messenger.AddListener(MSG_UI.CLICK_SCENE_BATTLECARD.ToString(), OnClickOther);
        Messenger.AddListener<MSG.ActionCallResMsg>(MSG_UI.MSG_UI_RECORD_SUMMON_HERO.ToString(), OnSummonHero);

        // The name panel listens only in match battles; ReleaseListner repeats the same check.
        if (BattleManager.Instance.BattleMode.BattleTypeBehaviour.BattleType == BATTLE_TYPE.BattleType_Match)
        {
            ShowPlayerNamePanel.AddListener();
        }

        // The trial panel is closed first and reopened only for a stage whose config has a boss_id
        // above zero; a missing stage config leaves it closed and unsubscribed.
        BattleTrialPanel.ClosePanel(true);
        if (BattleManager.Instance.BattleMode.BattleTypeBehaviour.BattleType == BATTLE_TYPE.BattleType_Stage)
        {
            int stageId = ProxyRoom.Instance.NotifyStartBattleMsg.stage_id;
            BattleStageConfig.battlestage stage = BattleStageConfig.FindbattlestageById(stageId);
            if (stage != null && stage.boss_id > 0)
            {
                BattleTrialPanel.OpenPanel(true);
                BattleTrialPanel.AddListener();
            }
        }

        Messenger.AddListener(MSG_UI.TE_XIE_START.ToString(), OnTeXieStart);
        Messenger.AddListener(MSG_UI.TE_XIE_END.ToString(), OnTeXieEnd);
        

        BattleRecordPanel.AddListener();
        // Editor-only listener for the second record panel, matching the editor-only open in Init.
        if (Application.isEditor)
        {
            BattleRecordPanel2.AddListener();
        }    
        BattleSelectFacePanel.AddListener();

        Messenger.AddListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), OnRoundBegin);
        AttackFlagPanel.AddListener();

        Messenger.AddListener(MSG_UI.MSG_UI_PLAY_BATTLE_VS_FX.ToString(), OnPlayBattleVsFx);
        Messenger.AddListener(MSG_UI.MSG_UI_PLAY_BATTLE_VS_FX_OVER.ToString(), OnPlayBattleVsFxOver);

        Messenger.AddListener(MSG_UI.MSG_UI_GUIDE_DELAY_TRIGGER.ToString(), OnGuideDelayTrigger);

        Messenger.AddListener(MSG_BATTLE.LOAD_FIELD_HEROS_OVER.ToString(), OnLoadFieldHerosOver);

        ReconnectPanel.AddListener();
    }
    /// <summary>
    /// Undoes AddListener step by step. The battle type, stage id and stage config are read again
    /// rather than remembered, so they must give the same answers as when AddListener ran, or the
    /// conditional panels get out of step with their subscriptions.
    /// </summary>
    public override void ReleaseListner()
    {
        base.ReleaseListner();

        BattleLeftUpPanel.ReleaseListener();

        HuiHeShowPanel.ReleaseListener();
        BattleSettingPanel.ReleaseListener();
        BattleCameraAdaptPanel.ReleaseListener();
        MyRoundOperatePanel.ReleaseListener();
        BattleCardsPanel.ReleaseListener();
        CharaPropertyItemPanel.ReleaseListener();
        flyTextPanel.ReleaseListener();
        BattleEnergyPanel.ReleaseListener();
        BattleDescPanel.ReleaseListener();

        Messenger.RemoveListener(MSG_UI.MSG_UI_ON_BATTLE_BEGIN.ToString(), UpdateUI);
        Messenger.RemoveListener<uint, BattleCard>(MSG_UI.MSG_UI_REMOVE_BATTLE_CARDS.ToString(), OnRemoveBattleCards);
        MyBattleInfoPanel.ReleaseListener();
        OppoBattleInfoPanel.ReleaseListener();

        BattleOppoCardsPanel.ReleaseListener();
        BattleVsNamePanel.ReleaseListener();
        BattleChangePanel.ReleaseListener();
        BattleWinTypePanel.ReleaseListener();

        Messenger.RemoveListener(MSG_UI.MSG_UI_NO_ENOUGH_COST.ToString(), OnNoEnoughCost);
        Messenger.RemoveListener(MSG_BATTLE.MSG_BATTLE_NOTIFY_CHANGE_CARD.ToString(), OnCanChangeCard);
        Messenger.RemoveListener<uint>(MSG_BATTLE.MSG_BATTLE_ON_CHANGE_HANDCARD.ToString(), OnChangeHandCard);
        Messenger.RemoveListener<bool>(MSG_UI.MSG_UI_ON_ROUND_BEGIN_BEFORE.ToString(), OnRoundBeginBefore);
        Messenger.RemoveListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START_FIRST.ToString(), OnHuiHeStartFirst);
        Messenger.RemoveListener<bool>(MSG_UI.MSG_UI_ON_ROUND_BEGIN.ToString(), OnRoundBeginForWaitting);
        Messenger.RemoveListener(MSG_UI.MSG_UI_OPEN_TOOLTIP.ToString(), OnOpenToolTip);
        Messenger.RemoveListener(MSG_UI.MSG_UI_CLOSE_TOOLTIP.ToString(), OnCloseToolTip);
        Messenger.RemoveListener<int, int>(MSG_UI.ON_DRAW_CARD_EMPTY.ToString(), OnDrawCardEmpty);
        Messenger.RemoveListener<bool>(MSG_UI.MSG_UI_ON_CURL_UP_CARDS.ToString(), OnCurlUp);
        Messenger.RemoveListener<BattleCard>(MSG_UI.NOTIFY_YUEQIAN.ToString(), OnYueQian);
        Messenger.RemoveListener(MSG_UI.CLICK_SCENE_BATTLECARD.ToString(), OnClickOther);
        Messenger.RemoveListener<MSG.ActionCallResMsg>(MSG_UI.MSG_UI_RECORD_SUMMON_HERO.ToString(), OnSummonHero);

        if (BattleManager.Instance.BattleMode.BattleTypeBehaviour.BattleType == BATTLE_TYPE.BattleType_Match)
        {
            ShowPlayerNamePanel.ReleaseListener();
        }

        if (BattleManager.Instance.BattleMode.BattleTypeBehaviour.BattleType == BATTLE_TYPE.BattleType_Stage)
        {
            int stageId = ProxyRoom.Instance.NotifyStartBattleMsg.stage_id;
            BattleStageConfig.battlestage stage = BattleStageConfig.FindbattlestageById(stageId);
            if (stage != null && stage.boss_id > 0)
            {
                BattleTrialPanel.ReleaseListener();
            }
        }

        BattleRecordPanel.ReleaseListener();
        if (Application.isEditor)
        {
            BattleRecordPanel2.ReleaseListener();
        }
        BattleSelectFacePanel.ReleaseListener();

        Messenger.RemoveListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), OnRoundBegin);
        AttackFlagPanel.ReleaseListener();

        Messenger.RemoveListener(MSG_UI.MSG_UI_PLAY_BATTLE_VS_FX.ToString(), OnPlayBattleVsFx);
        Messenger.RemoveListener(MSG_UI.MSG_UI_PLAY_BATTLE_VS_FX_OVER.ToString(), OnPlayBattleVsFxOver);

        Messenger.RemoveListener(MSG_UI.MSG_UI_GUIDE_DELAY_TRIGGER.ToString(), OnGuideDelayTrigger);

        Messenger.RemoveListener(MSG_UI.TE_XIE_START.ToString(), OnTeXieStart);
        Messenger.RemoveListener(MSG_UI.TE_XIE_END.ToString(), OnTeXieEnd);
        Messenger.RemoveListener(MSG_BATTLE.LOAD_FIELD_HEROS_OVER.ToString(), OnLoadFieldHerosOver);
        ReconnectPanel.ReleaseListener();
    }

    /// <summary>
    /// Routes a recorded summon to the own info panel when the message's player_id is ours, and to
    /// the opponent card panel for any other id.
    /// </summary>
    void OnSummonHero(MSG.ActionCallResMsg msg)
    {
        if (msg.player_id == ProxyRoom.Instance.GetMyPlayerData().player_id)
        {
            MyBattleInfoPanel.SummonHero(msg);
        }
        else
        {
            BattleOppoCardsPanel.SummonHero(msg);
        }
    }

    /// <summary>
    /// Sets up all panels for a new battle. Each info panel gets SetManager before Init and its
    /// player id after it. BattleChangePanel gets its owner before the UpdateUI call, which
    /// refreshes it. After that refresh the open/closed states are forced: change panel closed
    /// without base handling, hand cards open, settings and camera panels closed, description open.
    /// </summary>
    public override void Init()
    {
        base.Init();
        // Auto-attack always starts off here, so the UpdateUI call below shows the
        // not-auto-attacking label.
        _autoAttack = false;

        ReconnectPanel.Init();
        BattleLeftUpPanel.Init();

        HuiHeShowPanel.Init();
        BattleSettingPanel.Init();
        BattleCameraAdaptPanel.Init();
        MyRoundOperatePanel.Init();
        BattleCardsPanel.Init();
        BattleCardsPanel.SetData(this);
        CharaPropertyItemPanel.Init();

        MyBattleInfoPanel.SetManager(this);
        MyBattleInfoPanel.Init();
        MyBattleInfoPanel.SetData(ProxyRoom.Instance.GetMyPlayerData().player_id);
        OppoBattleInfoPanel.SetManager(this);
        OppoBattleInfoPanel.Init();
        OppoBattleInfoPanel.SetData(ProxyRoom.Instance.OppoPlayerId);

        BattleOppoCardsPanel.Init();
        BattleVsNamePanel.Init();
        flyTextPanel.Init();
        BattleChangePanel.Init();
        BattleEnergyPanel.Init();
        BattleDescPanel.Init();

        BattleRecordPanel.Init();
        BattleRecordPanel.SetData(false);
        BattleRecordPanel.ClosePanel(true);
        BattleWinTypePanel.Init();
        ShowPlayerNamePanel.Init();
        BattleTrialPanel.Init();

        AttackFlagPanel.Init();

        // Both branches build the second record panel the same way and differ only in leaving it
        // open in the editor.
        if (Application.isEditor)
        {
            BattleRecordPanel2.Init();
            BattleRecordPanel2.SetData(true);
            BattleRecordPanel2.OpenPanel(true);
        }
        else
        {
            BattleRecordPanel2.Init();
            BattleRecordPanel2.SetData(true);
            BattleRecordPanel2.ClosePanel(true);
        }
        
        BattleSelectFacePanel.Init();
        BattleSelectFacePanel.OpenPanel(true);

        BattleChangePanel.SetData(this);
 
        UpdateUI();
        BattleChangePanel.CloseNoBase();
        BattleCardsPanel.OpenPanel(true);
        BattleSettingPanel.ClosePanel(true);
        BattleCameraAdaptPanel.ClosePanel(true);
        // Cleared after the UpdateUI call so that the first round-begin-before event of this
        // battle runs InitStageUpdateUI.
        _initStageUpdateUI = false;
        BattleDescPanel.OpenPanel(true);
        _initBattleVsFx();

        // Expects a PingUtil on the same GameObject and hands it the ip from the start-battle
        // message.
        PingUtil util = this.GetComponent<PingUtil>();
        util.SendIp(ProxyRoom.Instance.NotifyStartBattleMsg.ip);
    }
    /// <summary>
    /// Forwards OnLoad to the panels; BattleSettingPanel also receives this UI as its manager here
    /// rather than in Init.
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();
        ReconnectPanel.OnLoad();
        HuiHeShowPanel.OnLoad();
        BattleSettingPanel.OnLoad(); BattleSettingPanel.SetManager(this);
        BattleCameraAdaptPanel.OnLoad();
        MyRoundOperatePanel.OnLoad();
        BattleCardsPanel.OnLoad();
        CharaPropertyItemPanel.OnLoad();
        MyBattleInfoPanel.OnLoad();
        OppoBattleInfoPanel.OnLoad();
        BattleOppoCardsPanel.OnLoad();
        BattleVsNamePanel.OnLoad();
        flyTextPanel.OnLoad();
        BattleChangePanel.OnLoad();
        BattleEnergyPanel.OnLoad();
        BattleDescPanel.OnLoad();
        BattleRecordPanel.OnLoad();
        if (Application.isEditor)
        {
            BattleRecordPanel2.OnLoad();
        }
        BattleSelectFacePanel.OnLoad();
    }

    /// <summary>
    /// Refreshes the panels in a fixed order, then the auto-attack label, the top-left buttons and
    /// the play speed label, which read only local fields and global playback, room and time state.
    /// </summary>
    public override void UpdateUI()
    {
        base.UpdateUI();

        HuiHeShowPanel.UpdateUI();
        BattleSettingPanel.UpdateUI();
        BattleCameraAdaptPanel.UpdateUI();
        MyRoundOperatePanel.UpdateUI();
        CharaPropertyItemPanel.UpdateUI();
        MyBattleInfoPanel.UpdateUI();
        OppoBattleInfoPanel.UpdateUI();
        BattleOppoCardsPanel.UpdateUI();
        BattleVsNamePanel.UpdateUI();
        flyTextPanel.UpdateUI();
        BattleChangePanel.UpdateUI();
        BattleDescPanel.UpdateUI();
        BattleRecordPanel.UpdateUI();
        if (Application.isEditor)
        {
            BattleRecordPanel2.UpdateUI();
        }
        BattleSelectFacePanel.UpdateUI();

        _updateAutoAttackDisplay();

        _updateLeftUpBtnDisplay();
        _updatePlaySpeedDisplay();
    }

    /// <summary>
    /// Runs once per battle, from the first round-begin-before event. In stage battles it closes
    /// the card change panel and shows OtherPanel; in every battle type it puts the hand display
    /// into the Idle state.
    /// </summary>
    void InitStageUpdateUI()
    {
        if (_initStageUpdateUI)
        {
            return;
        }
        if (BattleManager.Instance.BattleMode.BattleTypeBehaviour.BattleType == BATTLE_TYPE.BattleType_Stage)
        {
            BattleTypeStage bts = BattleManager.Instance.BattleMode.BattleTypeBehaviour as BattleTypeStage;
            BattleChangePanel.ClosePanel(true);
            OtherPanel.gameObject.SetActive(true);
        }
        BattleCardsPanel.UpdateDisplay(BattleCardStateType.Idle);

        _initStageUpdateUI = true;
    }

    void OnBattleBegin()
    {
        HuiHeShowPanel.UpdateUI();
        BattleSettingPanel.UpdateUI();

        MyRoundOperatePanel.UpdateUI();
        CharaPropertyItemPanel.UpdateUI();
        BattleCardsPanel.UpdateUI();

        BattleChangePanel.OnBattleBegin();
    }
    void OnRemoveBattleCards(uint playerId, BattleCard battleCard)
    {
        BattleCardsPanel.OnRemoveBattleCards(playerId, battleCard);
    }
    /// <summary>
    /// Shows a fixed fly-text under this transform and destroys its GameObject when the one-second
    /// fly finishes.
    /// </summary>
    void OnNoEnoughCost()
    {
        TMPro.TextMeshProUGUI fly = ToolUtils.CreateFlyText(transform, "费点不足");
        ToolUtils.FlyTo(fly, () => { Destroy(fly.gameObject); }, 1f);
    }

    /// <summary>
    /// Opens the card change panel, then switches the hand to the Appear state after the
    /// BattleUtil.XianHouShouTime delay on the timer; the test broadcast goes out at once, before
    /// that delay ends.
    /// </summary>
    void OnCanChangeCard()
    {
        BattleChangePanel.OpenPanel(true);
        BattleChangePanel.OnCanChangeCard();
        TimerManager.Instance.Excute(BattleUtil.XianHouShouTime, () => {
            BattleCardsPanel.UpdateDisplay(BattleCardStateType.Appear);
        });

        Messenger.Broadcast(MSG_TEST.MSG_TEST_ON_CAN_CHANGE_CARD.ToString());
    }
    /// <summary>
    /// The test message is broadcast for both players, after the panels have been updated.
    /// </summary>
    void OnChangeHandCard(uint playerId)
    {
        // 如果是自己,则换牌
        if (playerId == ProxyRoom.Instance.GetMyPlayerData().player_id)
        {
            BattleCardsPanel.OnChangeHandCard();
            BattleChangePanel.OnChangeHandCard();
        }
        else
        {
            BattleOppoCardsPanel.UpdateUI();
        }

        Messenger.Broadcast(MSG_TEST.MSG_TEST_ON_CHANGE_HAND_CARD.ToString());
    }
    /// <summary>
    /// Same as a plain round begin, but first runs the one-time stage setup.
    /// </summary>
    void OnRoundBeginBefore(bool reConnect)
    {
        InitStageUpdateUI();
        OnRoundBeginForWaitting(reConnect);
    }
    void OnHuiHeStartFirst(bool self)
    {
        BattleChangePanel.OnRoundBeginFirst();
    }
    /// <summary>
    /// On reconnect, the hand state comes from ProxyUser and ProxyBattle flags: reconnecting with
    /// no card change pending gives Idle, with one pending gives Appear, and when
    /// NeedReconnectBattle is false the state is left unchanged. In every case both panels receive
    /// the reconnect flag.
    /// </summary>
    void OnRoundBeginForWaitting(bool reConnect)
    {
        if (reConnect)
        {
            if (ProxyUser.Instance.NeedReconnectBattle && !ProxyBattle.Instance.NeedChangeCard)
            {
                BattleCardsPanel.UpdateDisplay(BattleCardStateType.Idle);
            }
            else if(ProxyUser.Instance.NeedReconnectBattle && ProxyBattle.Instance.NeedChangeCard)
            {
                BattleCardsPanel.UpdateDisplay(BattleCardStateType.Appear);
            }
            RENMERIODebuger.LogError("回合开始，重连");
            BattleCardsPanel.OnRoundBeginForWaitting(true);
            BattleChangePanel.OnRoundBeginForWaitting(true);
        }
        else
        {
            BattleCardsPanel.OnRoundBeginForWaitting(false);
            BattleChangePanel.OnRoundBeginForWaitting(false);
        }
    }
    /// <summary>
    /// The hand panel is hidden while a tooltip is open and shown again when the close message
    /// arrives.
    /// </summary>
    void OnOpenToolTip()
    {
        BattleCardsPanel.ClosePanel(true);
    }
    void OnCloseToolTip()
    {
        BattleCardsPanel.OpenPanel(true);
    }
    /// <summary>
    /// Toggles the BloomAndFlares effect on the scene UI camera; nothing happens if the camera has
    /// none.
    /// </summary>
    public void Invoke_TestBloom()
    {
        UnityStandardAssets.ImageEffects.BloomAndFlares bloomAndFlares = (CameraMono.Instance.SceneUI_Camera).GetComponent<UnityStandardAssets.ImageEffects.BloomAndFlares>();
        if (bloomAndFlares != null)
        {
            bloomAndFlares.enabled = !bloomAndFlares.enabled;
        }
    }
    public void Invoke_OpenChatPanel()
    {
        UIManager.Instance.OpenUI(UIType.ChatUI);
    }
    /// <summary>
    /// In stage battles the toggle is allowed only when the stage's battle config has type 0; any
    /// other type returns without changing anything. The request carries no value, so the shown
    /// on/off state comes from flipping _autoAttack locally.
    /// </summary>
    public void Invoke_AutoAttack()
    {
        if (BattleManager.Instance.BattleMode.BattleTypeBehaviour.BattleType == BATTLE_TYPE.BattleType_Stage)
        {
            int stageId = (BattleManager.Instance.BattleMode.BattleTypeBehaviour as BattleTypeStage).BattleStage.battle_id;
            BattleConfig.battle battleConfig = BattleConfig.FindbattleById(stageId);
            if (battleConfig.type != 0)
            {
                return;
            }
        }
        _autoAttack = !_autoAttack;
        ProxyBattle.Instance.MSG_SET_AUTO_FIGHT_REQ();
        _updateAutoAttackDisplay();
    }
    public void Invoke_Out()
    {
        BattleManager.Instance.RemoveBattle();
    }

    void _updateAutoAttackDisplay()
    {
        if(_autoAttack)
        {
            AutoAttackTxt.text = TextUtil.CancleAutoAttack;
        }
        else
        {
            AutoAttackTxt.text = TextUtil.AutoAttack;
        }
    }
    public void Invoke_OpenSettingPanel()
    {
        BattleSettingPanel.OpenPanel(true);
    }
    public void Invoke_OpenBattleCameraAdaptPanel()
    {
        BattleCameraAdaptPanel.OpenPanel(true);
    }
    /// <summary>
    /// Plays the empty-deck effect for whichever side drew from an empty deck. The own player gets
    /// Fx_UI_DROP_CARD_EMPTY at local x -145, and the opponent gets the OPPO effect at x 0, both at
    /// y 5 under Root.
    /// </summary>
    public void OnDrawCardEmpty(int playerId, int hurtHp)
    {
        FxUtilData fxUtilData = new FxUtilData();
        fxUtilData.FxType = FxType.Normal;
        fxUtilData.ParentTrans = Root;
        fxUtilData.Pos = new Vector3(ProxyRoom.Instance.GetMyPlayerData().player_id == playerId ? -145 : 0, 5, 0);
        fxUtilData.space = Space.Self;
        FxBase fx = BattleManager.Instance.SceneFxControl.CreateFx(playerId == ProxyRoom.Instance.GetMyPlayerData().player_id ? FxUtil.Fx_UI_DROP_CARD_EMPTY : FxUtil.Fx_UI_DROP_CARD_EMPTY_OPPO, fxUtilData) as FxBase;
        if (fx != null)
        {
            FxOnOffFlag[] fxOffFlags = fx.GetComponentsInChildren<FxOnOffFlag>();
            if (fxOffFlags != null && fxOffFlags.Length > 0)
            {
                Text text = fxOffFlags[0].GetComponent<Text>();
                if (text != null)
                {
                    // Only the first FxOnOffFlag's Text is filled, and the damage is shown
                    // unsigned, so hurtHp -3 and 3 both print 3.
                    text.text = string.Format(TextUtil.PiLaoCardDesc, Mathf.Abs(hurtHp));
                }
            }
        }
    }

    public void OnCurlUp(bool curlUp)
    {
    }

    void OnYueQian(BattleCard bc)
    {
        BattleCardsPanel.OnYueQian(bc);
    }

    /// <summary>
    /// Clicking the scene only closes the record panel; unlike Invoke_CloseRecordPanel, it leaves
    /// the hand's CurlUp and the input's OnlyClickUsing as they were.
    /// </summary>
    void OnClickOther()
    {
        BattleRecordPanel.ClosePanel(true);
    }

    public override void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
    }

    /// <summary>
    /// Saves the hand's CurlUp before forcing it to true, and limits the own player's input to
    /// OnlyClickUsing; the own player id must be a key of BattleInputBases.
    /// </summary>
    public void Invoke_RecordPanel()
    {
        BattleRecordPanel.OpenPanel(true);
        _oldCurlUpWhenOpenRecordPanel = BattleCardsPanel.CurlUp;
        BattleCardsPanel.CurlUp = true;
        BattleManager.Instance.BattleMode.BattleInputBases[ProxyRoom.Instance.GetMyPlayerData().player_id].OnlyClickUsing = true;
    }
    /// <summary>
    /// Restores the saved CurlUp unless the hand panel bans click-to-curl-up, and lifts the input
    /// limit in every case. The saved value only has meaning after Invoke_RecordPanel has run.
    /// </summary>
    public void Invoke_CloseRecordPanel()
    {
        BattleRecordPanel.ClosePanel(true);
        if (!BattleCardsPanel.BanClickItemToCurlUp)
        {
            BattleCardsPanel.CurlUp = _oldCurlUpWhenOpenRecordPanel;
        }
        BattleManager.Instance.BattleMode.BattleInputBases[ProxyRoom.Instance.GetMyPlayerData().player_id].OnlyClickUsing = false;
    }

    public void InitGuide()
    {
    }

    public void OnRoundBegin(bool self)
    {
        if(self)
        {
            OnCurlUp(BattleCardsPanel.CurlUp);
        }
    }

    /// <summary>
    /// Called from Init so that the VS effect starts hidden; the play and play-over messages then
    /// show and hide it.
    /// </summary>
    void _initBattleVsFx()
    {
        BattleVsFx.gameObject.SetActive(false);
    }

    [Header("战斗VS动画")]
    public GameObject BattleVsFx;
    void OnPlayBattleVsFx()
    {
        BattleVsFx.gameObject.SetActive(true);
    }
    
    void OnPlayBattleVsFxOver()
    {
        BattleVsFx.gameObject.SetActive(false);
    }

    [Header("左上角按钮")]
    public GameObject SetBtn;
    public GameObject OutBtn;
    public GameObject AutoBtn;
    public GameObject PlaySpeedBtn;
    public GameObject WinConditionBtn;
    public GameObject FsCardsBtn;
    public GameObject EsCardsBtn;
    /// <summary>
    /// In battle playback, Out, PlaySpeed and the two card-list buttons are shown while Set and
    /// Auto are hidden; live battles get the reverse. The win-condition button first follows
    /// battle_type == 0. If a stage config exists for stage_id, that result is replaced by whether
    /// the config's star_conditions is non-empty, so battle_type 0 with a stage whose
    /// star_conditions is empty ends hidden.
    /// </summary>
    void _updateLeftUpBtnDisplay()
    {
        SetBtn.SetActive(!BattlePlaybackManager.Instance.BattlePlayback);
        OutBtn.SetActive(BattlePlaybackManager.Instance.BattlePlayback);
        AutoBtn.SetActive(!BattlePlaybackManager.Instance.BattlePlayback);
        PlaySpeedBtn.SetActive(BattlePlaybackManager.Instance.BattlePlayback);

        bool isStage = ProxyRoom.Instance.NotifyStartBattleMsg.battle_type == 0;

        WinConditionBtn.SetActive(isStage);
        int stageId = ProxyRoom.Instance.NotifyStartBattleMsg.stage_id;
        BattleStageConfig.battlestage stage = BattleStageConfig.FindbattlestageById(stageId);
        if (stage != null)
        {
            WinConditionBtn.SetActive(!string.IsNullOrEmpty(stage.star_conditions));
        }
        
        bool isPalyback = BattlePlaybackManager.Instance.BattlePlayback;
        FsCardsBtn.SetActive(isPalyback);
        EsCardsBtn.SetActive(isPalyback);
    }

    public Text PlaySpeedTxt;
    //1x, 2x, 4x, 8x
    public void Invoke_PlaySpeed()
    {
        if(PlaySpeedTxt.text == "1X")
        {
            ProxyBattle.Instance.BattleSpeedCtrl.SetSpeed(2);
        }
        else if(PlaySpeedTxt.text == "2X")
        {
            ProxyBattle.Instance.BattleSpeedCtrl.SetSpeed(4);
        }
        else if(PlaySpeedTxt.text == "4X")
        {
            ProxyBattle.Instance.BattleSpeedCtrl.SetSpeed(8);
        }
        else if(PlaySpeedTxt.text == "8X")
        {
            ProxyBattle.Instance.BattleSpeedCtrl.SetSpeed(1);
        }
        _updatePlaySpeedDisplay();
    }

    /// <summary>
    /// Rounds Time.timeScale up to the nearest listed step: 3 shows 4X and 0.5 shows 1X. Above 8
    /// the label keeps its old text.
    /// </summary>
    void _updatePlaySpeedDisplay()
    {
        if(Time.timeScale <= 1)
        {
            PlaySpeedTxt.text = "1X";
        }
        else if(Time.timeScale <= 2)
        {
            PlaySpeedTxt.text = "2X";
        }
        else if (Time.timeScale <= 4)
        {
            PlaySpeedTxt.text = "4X";
        }
        else if (Time.timeScale <= 8)
        {
            PlaySpeedTxt.text = "8X";
        }
    }

    /// <summary>
    /// Stage battles call WinConditionsUI.Init, and other battle types call WinConditionsUI.Open.
    /// </summary>
    public void Invoke_Win_Condition()
    {
        if(BattleManager.Instance.BattleMode.BattleTypeBehaviour.BattleType == BATTLE_TYPE.BattleType_Stage)
        {
            WinConditionsUI.Init();
        }
        else
        {
            WinConditionsUI.Open();
        }
    }

    /// <summary>
    /// Shows the cards recorded under the current playback key; the true flag here and the false
    /// flag in Invoke_Es_Cards choose which card list ProxyBattleRecord returns.
    /// </summary>
    public void Invoke_Fs_Cards()
    {
        string curKey = BattlePlaybackManager.Instance.CurKey;
        CardsShowUI.Open(ProxyBattleRecord.Instance.GetBattleCards(curKey, true));
    }

    public void Invoke_Es_Cards()
    {
        string curKey = BattlePlaybackManager.Instance.CurKey;
        CardsShowUI.Open(ProxyBattleRecord.Instance.GetBattleCards(curKey, false));
    }

    /// <summary>
    /// Clears overlays when a delayed guide trigger arrives: settings, chat, the record panel
    /// through Invoke_CloseRecordPanel so that CurlUp and the input limit are restored too, and the
    /// camera panel.
    /// </summary>
    void OnGuideDelayTrigger()
    {
        BattleSettingPanel.ClosePanel(true);
        UIManager.Instance.CloseUI(UIType.ChatUI);

        Invoke_CloseRecordPanel();

        BattleCameraAdaptPanel.ClosePanel(true);
    }

    /// <summary>
    /// Moves Root 10000 units along local x so that the battle UI is out of view while its objects
    /// stay active; OnTeXieEnd puts it back at the local origin.
    /// </summary>
    void OnTeXieStart()
    {
        Root.localPosition = new Vector3(10000, 0, 0);
    }

    void OnTeXieEnd()
    {
        Root.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Binds both info panels to their player ids again once field heroes have loaded, repeating
    /// the binding done in Init.
    /// </summary>
    void OnLoadFieldHerosOver()
    {
        MyBattleInfoPanel.SetData(ProxyRoom.Instance.GetMyPlayerData().player_id);
        OppoBattleInfoPanel.SetData(ProxyRoom.Instance.OppoPlayerId);
    }
}
