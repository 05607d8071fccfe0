/*
 * Drives the client side of a battle's opening and closing, with one subclass per battle type
 * overriding the steps it needs. The opening runs as a callback chain: OnPreLoadOver leads to the
 * summoner entrance animation, then the scene effect, the VS effect and finally camera adaptation.
 * The entrance, VS and camera steps each raise a lock flag on BattleManager while they run.
 * Closing runs through the UI: OnBattleEnd3 opens the result screen, closing it removes the battle
 * (in some types after a second result screen and an achievement popup), and OnRemoveBattle opens
 * the screen to return to. The stage subclass also inserts story dialogs into the opening chain
 * and reports the mission's begin, completion and failure to TalkingData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗类型行为
/// </summary>
public class BattleTypeBehaviour
{
    protected MSG.BATTLE_TYPE _battleType;          //---战斗类型
    /// <summary>
    /// Set in OnPreLoadOver; PlayVSFxOver shows the hidden Ancient characters again only when it is
    /// true.
    /// </summary>
    protected bool _hasSummonerEnter;               //---有召唤师出场
    public BattleTypeBehaviour()
    {

    }
    public MSG.BATTLE_TYPE BattleType
    {
        get { return _battleType; }
        set { _battleType = value; }
    }
    public virtual void Init()
    {
    }

    public virtual void OnCloseBattleResultUI()
    {
    }
    public virtual void OnCloseCounterpartResultUI()
    {
    }
    public virtual void OnRemoveBattle()
    {
    }

    /// <summary>
    /// Closes the waiting screen and starts the opening chain. When GameConfig cancels the entrance
    /// or the battle is a reconnect, the animation is skipped and _hasSummonerEnter is cleared, so
    /// the Ancient characters are not touched later.
    /// </summary>
    public virtual void OnPreLoadOver()
    {
        WaitingUI.Instance.CloseWaitingUI(1);
        _hasSummonerEnter = true;
        if (GameConfig.Instance.BattleEnter_Cancle || Singleton<ProxyUser>.Instance.ReconnectBattle)
        {
            _hasSummonerEnter = false;
            OnSummonerEnterOver();
        }
        else
            SummonerEnter();
    }

    /// <summary>
    /// 回合开始
    /// </summary>
    /// <param name="selfRound">是不是自己的回合</param>
    public virtual void OnRoundBegin(bool selfRound)
    {

    }

    /// <summary>
    /// 召唤师出场
    /// </summary>
    public virtual void SummonerEnter()
    {
        //---抛出召唤师出场锁
        Singleton<BattleManager>.Instance.Lock_SummonEnter = true;

        PlayBornManager.Instance.Init(CameraMono.Instance.MainCamera.fieldOfView);

        //---己方召唤师
        string leftBornName = string.Empty;

        //---对方召唤师
        string rightBornName = string.Empty;

        // A side whose skin resolves to a model goes left if it belongs to the local player and
        // right otherwise. If there are more than two sides, the last one seen wins on each side.
        for (int i = 0; i < Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides.Count; i++)
        {
            ResModelConfig.resmodel resModelData = BattleUtil.FindModeDataByPlayerSkin((int)Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[i].player_skin);
            if (resModelData != null)
            {
                if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[i].player_id == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
                    leftBornName = resModelData.model_name;
                else
                    rightBornName = resModelData.model_name;
            }
        }
        // Without both model names the animation and the hiding of Ancient characters are skipped,
        // and the chain continues at once.
        if (string.IsNullOrEmpty(leftBornName) || string.IsNullOrEmpty(rightBornName))
        {
            OnSummonerEnterOver();
            return;
        }

        PlayBornManager.Instance.PlayOneBornCtrl_Left.ChangeBornAnim(leftBornName);
        PlayBornManager.Instance.PlayOneBornCtrl_Right.ChangeBornAnim(rightBornName);

        // OnSummonerEnterOver is passed as PlayBorn's callback and continues the chain from there.
        // The hiding loop below runs right after PlayBorn is called.
        PlayBornManager.Instance.PlayBorn(OnSummonerEnterOver);

        // Ancient characters are hidden for the entrance and shown again in PlayVSFxOver.
        for (int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
        {
            if (Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i].CharacterUtilData.CharacterType == CharacterType.Ancient)
            {
                if(Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i].CharacterDefine != null)
                    Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i].CharacterDefine.ShowBodyDisplay(false);
            }
        }
    }

    /// <summary>
    /// 召唤师出场完毕
    /// </summary>
    public virtual void OnSummonerEnterOver()
    {
        //---抛出召唤师出场锁
        Singleton<BattleManager>.Instance.Lock_SummonEnter = false;

        PlaySceneTeXie();
    }

    public virtual void OnBattleEnd(MSG.NotifyBattleEndMsg msg)
    {
        //---结束推荐操作
        Singleton<BattleManager>.Instance.BattleMode.RecommendedOperateHelper.OnBattleEnd();
    }

    public virtual void OnBattleEnd3()
    {

    }


    /// <summary>
    /// 发送战斗服务器通讯完成;进入战斗场景完成
    /// </summary>
    public virtual void MSG_NOTIFY_CLIENT_OK_REQ()
    {
        Singleton<ProxyBattle>.Instance.MSG_NOTIFY_CLIENT_OK_REQ();
    }

    public virtual void OpenBattleResultUI()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.BattleResultUI);
    }

    public virtual void PlaySceneTeXie()
    {
        // In the base class CanSceneTeXie returns false, so only subclasses that override it reach
        // TeXieController. In every other case the chain goes straight on to PlaySceneTeXieOver.
        if (SceneModelMono.Instance != null && CanSceneTeXie() && !string.IsNullOrEmpty(GetSceneTeXieName()))
        {
            TeXieController.UseTeXie(GetSceneTeXieName(), Vector3.zero, Vector3.zero, null, PlaySceneTeXieOver);
        }
        else
            PlaySceneTeXieOver();
    }

    public virtual void PlaySceneTeXieOver()
    {

        PlayVSFx();

    }
    
    /// <summary>
    /// 播放VS动画
    /// </summary>
    public virtual void PlayVSFx()
    {
        // The VS effect is broadcast to the UI, Lock_BattleVsFx is held, and PlayVSFxOver is
        // scheduled through TimerManager with a delay argument of 1.
        Messenger.Broadcast(MSG_UI.MSG_UI_PLAY_BATTLE_VS_FX.ToString());

        Singleton<BattleManager>.Instance.Lock_BattleVsFx = true;

        TimerManager.Instance.Excute(1, PlayVSFxOver);
    }

    public virtual void PlayVSFxOver()
    {
        Singleton<BattleManager>.Instance.Lock_BattleVsFx = false;

        // The characters are re-shown only if the entrance really started in OnPreLoadOver.
        if (_hasSummonerEnter)
        {
            for (int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
            {
                if (Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i].CharacterUtilData.CharacterType == CharacterType.Ancient)
                {
                    if (Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i].CharacterDefine != null)
                        Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i].CharacterDefine.ShowBodyDisplay(true);
                }
            }
        }

        Messenger.Broadcast(MSG_UI.MSG_UI_PLAY_BATTLE_VS_FX_OVER.ToString());

        // Camera adaptation is the last step of the base opening chain.
        InitAdapt();
    }


    /// <summary>
    /// 初始化 镜头
    /// </summary>
    public virtual void InitAdapt()
    {
        //===抛出战场镜头自适应锁
        Singleton<BattleManager>.Instance.Lock_BattleCameraAdaptTo = true;

        Vector3 temp = CameraMono.Instance.BattleCameraAdapter.GetCameraAdaptValue();
        CameraMono.Instance.BattleCameraAdapter.AdaptTo(temp);

        // InitAdaptOver is called directly, so Lock_BattleCameraAdaptTo is held only while AdaptTo
        // runs.
        InitAdaptOver();
    }

    public virtual void InitAdaptOver()
    {
        //===移除战场镜头自适应锁
        Singleton<BattleManager>.Instance.Lock_BattleCameraAdaptTo = false;
    }

    public virtual void OnApplicationQuit()
    {

    }

    /// <summary>
    /// Sends one TalkingData event that carries the deck's colour groups, once with no prefix and
    /// once prefixed by first or second move.
    /// </summary>
    protected virtual void _talkingData(string title, bool win, string partActionId, uint cards_color, bool xianshou)
    {
        //---统计卡牌组颜色描述
        Dictionary<int, int> colorDic = new Dictionary<int, int>();
        // cards_color packs five 5-bit fields, lowest first. In each field bits 0–1 are the
        // intensity and bits 2–4 the group; group 0 is skipped, and only the first field of a
        // group is kept. Example: 453 = 5 | 14 << 5 gives field 5 (group 1, intensity 1) and field
        // 14 (group 3, intensity 2), followed by three zero fields.
        for (int i = 0; i < 5; i++)
        {
            int color = (int)cards_color >> (i * 5);
            int intensive = color & 0x03;
            int lens = color & 0x1C;
            int group = lens >> 2;
            if (!colorDic.ContainsKey(group) && group != 0)
            {
                colorDic.Add(group, intensive);
            }
        }

        //---统计事件消息
        Dictionary<string, object> dic = new Dictionary<string, object>();

        dic.Add("颜色", TalkingDataUtil.GetCardGroupColorDesc(colorDic));
        dic.Add("出手顺序_颜色", (xianshou ? "先手" : "后手") + "_" + TalkingDataUtil.GetCardGroupColorDesc(colorDic));

        // The event name joins the title, the win or loss label and partActionId with underscores,
        // for example "排位赛_胜利_高段位".
        TalkingDataMono.Instance.OnEvent(title + "_" + (win ? "胜利" : "失败") + "_" + partActionId, dic);
    }

    /// <summary>
    /// The methods below hold base defaults: no character or scene effect, no appearance interval
    /// or summoner delay, and the before-summon step and recommended operations allowed.
    /// BattleTypeStage overrides them from its stage config.
    /// </summary>
    public virtual bool CanCharacterTeXie()
    {
        return false;
    }

    public virtual bool CanSceneTeXie()
    {
        return false;
    }

    /// <summary>
    /// 战场上同步英雄出生时间间隔
    /// </summary>
    /// <returns></returns>
    public virtual float FieldHeroSyncAppearTime()
    {
        return 0;
    }

    public virtual string GetSceneTeXieName()
    {
        return string.Empty;
    }

    /// <summary>
    /// 战场上卡牌执行召唤之前
    /// </summary>
    /// <returns></returns>
    public virtual bool FieldCardBeforeSummon()
    {
        return true;
    }

    /// <summary>
    /// 对方召唤师的延迟出身时间
    /// 这个是因为场景刚进来时，PlayBornManager中，对方召唤师的模型数据没有初始化完成
    /// </summary>
    /// <returns></returns>
    public virtual float OppoSummonerDelayTime()
    {
        return 0;
    }

    public virtual bool CanRecommendedOperate()
    {
        return true;
    }

}

/// <summary>
/// 昆仑殿 山海境战斗行为
/// </summary>
public class BattleTypeExpedition : BattleTypeBehaviour
{
    public BattleTypeExpedition() : base()
    {

    }

    public override void Init()
    {
        base.Init();
        _battleType = MSG.BATTLE_TYPE.BattleType_Expedition;
    }

    public override void OnBattleEnd3()
    {
        base.OnBattleEnd3();
        OpenBattleResultUI();
    }

    /// <summary>
    /// Closing the result screen removes the battle directly, with no second result screen and no
    /// achievement popup.
    /// </summary>
    public override void OnCloseBattleResultUI()
    {
        base.OnCloseBattleResultUI();

        Singleton<BattleManager>.Instance.RemoveBattle();
    }


    public override void OnRemoveBattle()
    {
        base.OnRemoveBattle();
        // When RemoveBattleToLogin is set, no screen is opened.
        if (!Singleton<BattleManager>.Instance.RemoveBattleToLogin)
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.ExpeditionUI);
            Singleton<ProxyStudy>.Instance.isOpen = true;
            Singleton<ProxyStudy>.Instance.OpenCompareTipUI();
        }
    }
}

/// <summary>
/// 排位赛战斗行为
/// </summary>
public class BattleTypeMatch : BattleTypeBehaviour
{
    /// <summary>
    /// Rank, star and point are copied from ProxyRank's sync message when Init runs.
    /// </summary>
    public int StarRecord;
    public int PointRecord;
    public int RankRecord = 1;

    public BattleTypeMatch() : base()
    {

    }

    public override void Init()
    {
        base.Init();
        _battleType = MSG.BATTLE_TYPE.BattleType_Match;
        RankRecord = Singleton<ProxyRank>.Instance.SyncRankMsg.now_rank;
        StarRecord = Singleton<ProxyRank>.Instance.SyncRankMsg.star;
        PointRecord = Singleton<ProxyRank>.Instance.SyncRankMsg.point;
    }

    public override void OnCloseBattleResultUI()
    {
        base.OnCloseBattleResultUI();

        if (Singleton<BattlePlaybackManager>.Instance.BattlePlayback)
            Singleton<BattleManager>.Instance.RemoveBattle();   ////录像中返回直接继续
        else
            Singleton<UIManager>.Instance.OpenUI(UIType.ResultUI);
    }

    public override void OnRemoveBattle()
    {
        base.OnRemoveBattle();

        if (!Singleton<BattleManager>.Instance.RemoveBattleToLogin)
        {
            //===录像战斗
            if (Singleton<BattlePlaybackManager>.Instance.BattlePlayback)
            {
                // A replay returns to the screen that the replay manager holds as its target.
                Singleton<UIManager>.Instance.OpenUI(Singleton<BattlePlaybackManager>.Instance.TargetUI);
            }
            else
            {
                //===普通战斗
                Singleton<UIManager>.Instance.OpenUI(UIType.TournamentUI);
            }

            Singleton<ProxyStudy>.Instance.isOpen = true;
            Singleton<ProxyStudy>.Instance.OpenCompareTipUI();
        }
    }

    public override void OnPreLoadOver()
    {
        base.OnPreLoadOver();
    }

    public override void OnSummonerEnterOver()
    {
        base.OnSummonerEnterOver();
    }

    public override void OnBattleEnd3()
    {
        base.OnBattleEnd3();
        OpenBattleResultUI();
    }

    public override void OnBattleEnd(MSG.NotifyBattleEndMsg msg)
    {
        base.OnBattleEnd(msg);

        // Statistics are sent only for live battles, not replays, and the rank label comes from
        // the local player's match group.
        if (!Singleton<BattlePlaybackManager>.Instance.BattlePlayback)
        {
            var vsData = Singleton<ProxyRoom>.Instance.GetVsData(Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
            _talkingData("排位赛", Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id == msg.win_id ? true : false, BattleUtil.IsGoldRank((int)vsData.match_group) ? "高段位" : "低段位", vsData.cards_colour, Singleton<ProxyRoom>.Instance.XianShou);
        }

    }

    public override void OpenBattleResultUI()
    {
        base.OpenBattleResultUI();
    }
}

/// <summary>
/// 双选赛战斗行为
/// </summary>
public class BattleTypeOpenRoom : BattleTypeBehaviour
{
    public BattleTypeOpenRoom() : base()
    {

    }

    public override void Init()
    {
        base.Init();

        _battleType = MSG.BATTLE_TYPE.BattleType_Arena;
    }

    public override void OnCloseBattleResultUI()
    {
        base.OnCloseBattleResultUI();

        // A second result screen follows; closing it leads to OnCloseCounterpartResultUI.
        Singleton<UIManager>.Instance.OpenUI(UIType.CounterpartResultUI);
    }

    public override void OnCloseCounterpartResultUI()
    {
        // RemoveBattle is passed as the broadcast's Action argument rather than called here.
        Messenger.Broadcast<Action>(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_POP.ToString(),
                Singleton<BattleManager>.Instance.RemoveBattle);
    }

    public override void OnRemoveBattle()
    {
        base.OnRemoveBattle();
        if (!Singleton<BattleManager>.Instance.RemoveBattleToLogin)
        {
            Singleton<UIManager>.Instance.OpenUI(UIType.ArenaUI);
            Singleton<ProxyStudy>.Instance.isOpen = true;
            Singleton<ProxyStudy>.Instance.OpenCompareTipUI();
        }
    }

    public override void OnPreLoadOver()
    {
        base.OnPreLoadOver();
    }

    public override void OnSummonerEnterOver()
    {
        base.OnSummonerEnterOver();
    }

    public override void OnBattleEnd3()
    {
        base.OnBattleEnd3();
        OpenBattleResultUI();
    }

    public override void OnBattleEnd(MSG.NotifyBattleEndMsg msg)
    {
        base.OnBattleEnd(msg);

        if (!Singleton<BattlePlaybackManager>.Instance.BattlePlayback)
        {
            var vsData = Singleton<ProxyRoom>.Instance.GetVsData(Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
            _talkingData("双选赛", Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id == msg.win_id ? true : false, BattleUtil.IsGoldRank((int)vsData.match_group) ? "高段位" : "低段位", vsData.cards_colour, Singleton<ProxyRoom>.Instance.XianShou);
        }

    }

    public override void OpenBattleResultUI()
    {
        base.OpenBattleResultUI();
    }
}


/// <summary>
/// 关卡战斗行为
/// </summary>
public class BattleTypeStage : BattleTypeBehaviour
{
    private static Action uc = null;
    private BattleStageConfig.battlestage _battlestage; //---关卡
    /// <summary>
    /// True from the start of a stage until its end or removal; OnApplicationQuit reports a failure
    /// only while it is set.
    /// </summary>
    private bool _begin;
    /// <summary>
    /// Lets the win-condition screen pop at most once per battle, on the first own round.
    /// </summary>
    private bool _popWinConditionUI;

    public BattleTypeStage() : base()
    {

    }

    public BattleStageConfig.battlestage BattleStage
    {
        get { return _battlestage; }
    }

    public override void Init()
    {
        base.Init();
        _battleType = MSG.BATTLE_TYPE.BattleType_Stage;
        _begin = false;
        _popWinConditionUI = true;
    }

    public override void OnRoundBegin(bool selfRound)
    {
        base.OnRoundBegin(selfRound);

        if (selfRound && _popWinConditionUI)
        {
            // The flag is cleared before the early return, so a stage with win_conditions 1 never
            // shows the screen later either.
            _popWinConditionUI = false;

            //---如果是打死对手胜利，则不显示
            if (BattleStage.win_conditions == 1) return;

            //---如果有额外星级条件，显示成长和难度，不显示胜利和失败条件
            if (!string.IsNullOrEmpty(BattleStage.star_conditions))
            {
                // Lock_StageWinCondition is raised only when the screen reports that it opened.
                if (WinConditionsUI.Init())
                    Singleton<BattleManager>.Instance.Lock_StageWinCondition = true;
            }
            else  //--没有额外的星级条件，显示胜利条件和失败条件，不显示成长和难度
            {
                if (WinConditionsUI.Open())
                    Singleton<BattleManager>.Instance.Lock_StageWinCondition = true;
            }
        }
    }

    public override void OnCloseBattleResultUI()
    {
        base.OnCloseBattleResultUI();
        int stagelId = Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.stage_id;
        BattleStageConfig.battlestage bs = BattleStageConfig.FindbattlestageById(stagelId, false);

        // A negative boss_id leads to the counterpart result screen; any other value leads to the
        // trial result screen.
        if (bs.boss_id < 0)
            Singleton<UIManager>.Instance.OpenUI(UIType.CounterpartResultUI);
        else
            Singleton<UIManager>.Instance.OpenUI(UIType.TrialResultUI);
    }

    public override void OnCloseCounterpartResultUI()
    {
        Messenger.Broadcast<Action>(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_POP.ToString(),
                Singleton<BattleManager>.Instance.RemoveBattle);
    }

    public override void OnRemoveBattle()
    {
        base.OnRemoveBattle();
        // Nothing is opened when RemoveBattleToLogin or ProxyBattle.Restart is set.
        if (!Singleton<BattleManager>.Instance.RemoveBattleToLogin && !Singleton<ProxyBattle>.Instance.Restart)
        {
            //---根据战场类型，返回不同的界面
            BattleConfig.battle battle_data = BattleConfig.FindbattleById(_battlestage.battle_id, false);
            // The battle config type picks the screen: 1, 0 and 2 map to StageStudyUI, StageUI2
            // and RiddleUI, and any other value is only logged.
            if (battle_data != null)
            {
                //---先处理教学
                if (battle_data.type == 1)
                    Singleton<UIManager>.Instance.OpenUI(UIType.StageStudyUI);
                //---其次处理普通
                else if (battle_data.type == 0)
                    Singleton<UIManager>.Instance.OpenUI(UIType.StageUI2);
                //---再次处理谜题
                else if (battle_data.type == 2)
                    Singleton<UIManager>.Instance.OpenUI(UIType.RiddleUI);
                //---最后 出现异常
                else
                    Debug.LogError(GetType() + "/OnRemoveBattle()/ 位置关卡类型 battle.type == " + battle_data.type);
            }
            else
            {
                // Without a battle config, the sign of boss_id chooses between StageUI2 and
                // TrialUI, as in OnCloseBattleResultUI.
                if (_battlestage.boss_id < 0)
                    Singleton<UIManager>.Instance.OpenUI(UIType.StageUI2);
                else
                    // 进入试炼
                    Singleton<UIManager>.Instance.OpenUI(UIType.TrialUI);

            }


            Singleton<ProxyStudy>.Instance.isOpen = true;
            Singleton<ProxyStudy>.Instance.OpenCompareTipUI();
        }
        // The stage data and the begin flag are cleared in every case; the next battle reloads
        // them in OnPreLoadOver.
        _battlestage = null;
        _begin = false;
    }

    public override void OnPreLoadOver()
    {
        // Replaces the base version. The stage config is loaded first because later steps read its
        // dialog ids and flags.
        _battlestage = BattleStageConfig.FindbattlestageById(Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.stage_id, false);

        if (_battlestage == null)
        {
            Debug.LogError("严重错误，没有找到关卡静态数据");
            // Without stage data the opening chain does not start.
            return;
        }

        _hasSummonerEnter = true;
        if (GameConfig.Instance.BattleEnter_Cancle || Singleton<ProxyUser>.Instance.ReconnectBattle)
        {
            _hasSummonerEnter = false;
            OnSummonerEnterOver();
        }
        else if (_battlestage.battle_enter == 0)
        {
            // battle_enter 0 plays the start dialog and then skips the summoner entrance; any
            // other value plays the dialog and then runs SummonerEnter.
            PlayDialog(_battlestage.dialog_start, () =>
            {
                _hasSummonerEnter = false;
                OnSummonerEnterOver();
            });
        }
        else
        {
            PlayDialog(_battlestage.dialog_start, SummonerEnter);
        }

        // The mission is reported as begun on every path, reconnects included.
        _begin = true;
        TDGAMission.OnBegin("关卡:" + BattleStage.id + "[" + _battlestage.name + "]");
    }

    public override void PlayVSFx()
    {
        // vs_open 0 skips the VS broadcast and timer and goes straight on.
        if (_battlestage != null && _battlestage.vs_open == 0)
        {
            PlayVSFxOver();
        }
        else
            base.PlayVSFx();
    }

    public override void PlayVSFxOver()
    {
        // The base runs first, so camera adaptation finishes before the summoner VS dialog, and
        // the stage guide starts after that dialog.
        base.PlayVSFxOver();

        //---召唤师对话
        PlayDialog(_battlestage.dialog_summoner_vs, () =>
        {
            Singleton<GuideManager>.Instance.StartGuideByStage(Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.stage_id);
        });
    }

    public override void SummonerEnter()
    {
        base.SummonerEnter();
    }
    
    public override void OnSummonerEnterOver()
    {
        //---抛出召唤师出场锁
        Singleton<BattleManager>.Instance.Lock_SummonEnter = false;

        PlayDialog(_battlestage.dialog_summoner_enter, PlaySceneTeXie);
    }

    public override void OnBattleEnd(MSG.NotifyBattleEndMsg msg)
    {
        base.OnBattleEnd(msg);

        // A win reports the mission as completed. Otherwise it is reported as failed, with the end
        // type's enum name as the reason.
        if (msg.win_id == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
        {
            TDGAMission.OnCompleted("关卡:" + BattleStage.id + "[" + _battlestage.name + "]");
        }
        else
        {
            TDGAMission.OnFailed("关卡:" + BattleStage.id + "[" + _battlestage.name + "]", ((Define.BattleEndType)(msg.end_type)).ToString());
        }

        // Cleared so that quitting after the battle has ended reports nothing.
        _begin = false;
    }

    public override void OnBattleEnd3()
    {
        base.OnBattleEnd3();

        int stagelId = Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.stage_id;
        BattleStageConfig.battlestage bs = BattleStageConfig.FindbattlestageById(stagelId, false);

        bool win_cion = Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id == Singleton<ProxyBattle>.Instance.NotifyBattleEndMsg.win_id;

        // A win dialog plays before the result screen only when the stage defines one (dialog_win
        // > 0) and the local player's camp won.
        if (bs != null && bs.dialog_win > 0 && win_cion)
        {
            Singleton<PoltManager>.Instance.Play(bs.dialog_win, OpenBattleResultUI);
        }
        else
        {
            OpenBattleResultUI();
        }

    }

    /// <summary>
    /// 发送战斗服务器通讯完成;进入战斗场景完成
    /// </summary>
    public override void MSG_NOTIFY_CLIENT_OK_REQ()
    {
        base.MSG_NOTIFY_CLIENT_OK_REQ();
    }


    /// <summary>
    /// A dialogId of zero or less means no dialog. The callback then runs synchronously. In both
    /// paths Lock_Dialog is cleared before the callback runs, so a dialog the callback starts keeps
    /// its own lock.
    /// </summary>
    public virtual void PlayDialog(int dialogId, Action callback)
    {
        //===添加对话锁
        Singleton<BattleManager>.Instance.Lock_Dialog = true;

        if (dialogId > 0)
        {
            Singleton<PoltManager>.Instance.Play(dialogId, () =>
            {
                Singleton<BattleManager>.Instance.Lock_Dialog = false;

                if (callback != null)
                    callback();
            });
        }
        else if (dialogId <= 0)
        {
            Singleton<BattleManager>.Instance.Lock_Dialog = false;
            if (callback != null)
                callback();
        }
    }

    public override void OnApplicationQuit()
    {
        base.OnApplicationQuit();
        // A stage that began but never reached OnBattleEnd or OnRemoveBattle is reported as failed
        // when the application quits.
        if (_begin && _battlestage != null)
        {
            TDGAMission.OnFailed("关卡:" + BattleStage.id + "[" + _battlestage.name + "]", "应用程序退出");
        }
    }

    public override void OpenBattleResultUI()
    {
        base.OpenBattleResultUI();
    }

    public override bool CanCharacterTeXie()
    {
        // A non-zero texie_open enables character effects.
        if (_battlestage != null)
            return _battlestage.texie_open != 0 ? true : false;
        return false;
    }

    public override bool CanSceneTeXie()
    {
        if (_battlestage != null)
            return !string.IsNullOrEmpty(_battlestage.scene_texie_name);
        return false;
    }

    /// <summary>
    /// 战场上同步英雄出生时间间隔
    /// </summary>
    /// <returns></returns>
    public override float FieldHeroSyncAppearTime()
    {
        // The monster appearance interval from GameConfig applies only when the stage has a scene
        // effect; otherwise the interval is 0.
        if (!CanSceneTeXie()) return 0;

        return GameConfig.Instance.StageMonstersAppearJianGe;
    }


    public override string GetSceneTeXieName()
    {
        if (_battlestage != null)
            return _battlestage.scene_texie_name;
        return string.Empty;
    }

    /// <summary>
    /// 战场上卡牌执行召唤之前
    /// </summary>
    /// <returns></returns>
    public override bool FieldCardBeforeSummon()
    {
        // Unlike the base default of true, a missing stage config returns false.
        if (_battlestage == null) return false;

        if (_battlestage.field_card_before_summon == 0)
            return false;
        else
            return true;
    }

    /// <summary>
    /// 对方召唤师的延迟出身时间
    /// 这个是因为场景刚进来时，PlayBornManager中，对方召唤师的模型数据没有初始化完成
    /// </summary>
    /// <returns></returns>
    public override float OppoSummonerDelayTime()
    {
        if (_battlestage == null) return 0;

        return _battlestage.oppo_summoner_born_delay_time;
    }

    public override bool CanRecommendedOperate()
    {
        if (_battlestage == null) return false;
        // Recommended operations are off when there is no stage config or recommend_operate is 0.
        return _battlestage.recommend_operate == 0 ? false : true;
    }
}

/// <summary>
/// 切磋战斗行为
/// </summary>
public class BattleTypeStudy : BattleTypeBehaviour
{
    public BattleTypeStudy() : base()
    {

    }

    public override void Init()
    {
        base.Init();

        _battleType = MSG.BATTLE_TYPE.BattleType_Study;
    }

    public override void OnCloseBattleResultUI()
    {
        base.OnCloseBattleResultUI();

        Singleton<UIManager>.Instance.OpenUI(UIType.CounterpartResultUI);
    }

    public override void OnCloseCounterpartResultUI()
    {
        Messenger.Broadcast<Action>(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_POP.ToString(),
            Singleton<BattleManager>.Instance.RemoveBattle);
    }

    public override void OnRemoveBattle()
    {
        base.OnRemoveBattle();
        // No return screen is opened here; ProxyStudy is only reopened and asked for its compare
        // tip.
        if (!Singleton<BattleManager>.Instance.RemoveBattleToLogin)
        {
            Singleton<ProxyStudy>.Instance.isOpen = true;
            Singleton<ProxyStudy>.Instance.OpenCompareTipUI();
        }
    }

    public override void OnPreLoadOver()
    {
        base.OnPreLoadOver();
    }

    public override void OnSummonerEnterOver()
    {
        base.OnSummonerEnterOver();
    }

    public override void OnBattleEnd3()
    {
        base.OnBattleEnd3();
        OpenBattleResultUI();
    }

    public override void OnBattleEnd(MSG.NotifyBattleEndMsg msg)
    {
        base.OnBattleEnd(msg);

        // Same statistics as the ranked type, sent under the 切磋 title and only for live battles.
        if (!Singleton<BattlePlaybackManager>.Instance.BattlePlayback)
        {
            var vsData = Singleton<ProxyRoom>.Instance.GetVsData(Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
            _talkingData("切磋", Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id == msg.win_id ? true : false, BattleUtil.IsGoldRank((int)vsData.match_group) ? "高段位" : "低段位", vsData.cards_colour, Singleton<ProxyRoom>.Instance.XianShou);
        }
    }

    public override void OpenBattleResultUI()
    {
        base.OpenBattleResultUI();
    }
}

/// <summary>
/// 训练战斗行为
/// </summary>
public class BattleTypeTrain : BattleTypeBehaviour
{

    public BattleTypeTrain() : base()
    {

    }

    public override void Init()
    {
        base.Init();

        _battleType = MSG.BATTLE_TYPE.BattleType_Training;
    }

    public override void OnCloseBattleResultUI()
    {
        base.OnCloseBattleResultUI();

        // Skips the second result screen and goes straight to the achievement popup, with
        // RemoveBattle as its callback.
        Messenger.Broadcast<Action>(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_POP.ToString(), Singleton<BattleManager>.Instance.RemoveBattle);
    }

    public override void OnRemoveBattle()
    {
        base.OnRemoveBattle();

        if (!Singleton<BattleManager>.Instance.RemoveBattleToLogin)
        {
            // Returns to TournamentUI, the same screen a live ranked battle returns to.
            TournamentUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.TournamentUI) as TournamentUI;
            Singleton<ProxyStudy>.Instance.isOpen = true;
            Singleton<ProxyStudy>.Instance.OpenCompareTipUI();
        }
    }

    public override void OnPreLoadOver()
    {
        base.OnPreLoadOver();
    }

    public override void OnSummonerEnterOver()
    {
        base.OnSummonerEnterOver();
    }

    public override void OnBattleEnd3()
    {
        base.OnBattleEnd3();
        OpenBattleResultUI();
    }

    public override void OpenBattleResultUI()
    {
        base.OpenBattleResultUI();
    }
}
