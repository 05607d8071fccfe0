/*
 * Drives the matchmaking panel: one button starts or cancels a match, and while matching it counts
 * elapsed seconds, cycles the loading dots and shows an estimated wait. Server replies arrive as
 * Messenger events. A start success, or a start notify, calls OnStartMatchSuccess, which sets
 * _matching and resets the timer; a cancel success clears _matching and closes the panel. While
 * _matching is set, Update advances _matchingTime every frame and refreshes the estimate.
 * DisplayplayerInformation uses selfheadframeItem, which OnLoad creates, so OnLoad has to have run
 * before Init.
 */
using System;
using DG.Tweening;
using MSG;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class MatchUI : BaseUI {

    public GameObject MatchDesObj;
    public Text TimingTxt;

    private bool _matching;
    private float _matchingTime = 0f;
    public TMPro.TextMeshProUGUI BtnTxt;
    public GameObject[] _loadings;

    [Header("预估时间相关")]
    public GameObject EstimateObj;
    public Text TextWaitTime;

    [Header("自己的头像框对象")]
    public GameObject SelfParent;

    [Header("确定进入VS界面按钮")]
    public GameObject EnterVsUIObj;

    HeadAndFrameItem selfheadframeItem;
    StartMatchReqMsg _StartMatchReqMsg;
    ParameterConfig.parameter parameter1;
    ParameterConfig.parameter parameter2;
    float waitTimer;

    public override void AddListener() {
        base.AddListener();
        Messenger.AddListener(MSG_UI.MSG_UI_START_MATCH_SUCCESS.ToString(), OnStartMatchSuccess);
        Messenger.AddListener(MSG_UI.MSG_UI_CANCLE_MATCH_SUCCESS.ToString(), OnCancleMatchSuccess);

        // The notify goes to the same handler, so a match the server starts on its own enters the
        // same matching state as one the player requested.
        Messenger.AddListener(Define.StartEnterMatch_Notify, OnStartMatchSuccess);
    }

    public override void ReleaseListner() {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_UI.MSG_UI_START_MATCH_SUCCESS.ToString(), OnStartMatchSuccess);
        Messenger.RemoveListener(MSG_UI.MSG_UI_CANCLE_MATCH_SUCCESS.ToString(), OnCancleMatchSuccess);

        Messenger.RemoveListener(Define.StartEnterMatch_Notify, OnStartMatchSuccess);
    }

    public override void Init() {
        base.Init();
        DisplayplayerInformation();
        EnterVsUIObj.SetActive(false);
        _matching = false;
        TextWaitTime.text = "0";

        // Both values are read by OnComputationTriggerTime as ratios in ten-thousandths. If
        // parameter1 is missing, no estimate is computed.
        parameter1 = ParameterConfig.FindparameterById(301);
        parameter2 = ParameterConfig.FindparameterById(302);

        UpdateUI();
    }

    private void DisplayplayerInformation() {
        selfheadframeItem.SetData(ProxyUser.Instance.SyncCharMsg.icon, ProxyUser.Instance.SyncCharMsg.head_frame, ProxyLogin.Instance.GetDbPlayerData().player_id);
    }

    public override void OnLoad() {
        base.OnLoad();
        if (selfheadframeItem == null) {
            // Created only once, so later OnLoad calls reuse the same head frame item.
            selfheadframeItem = ToolUtils.CreateItem<HeadAndFrameItem>(SelfParent);
        }
    }

    public override void UpdateUI() {
        base.UpdateUI();
        if (_matching) {
            //开始匹配   
            MatchDesObj.gameObject.SetActive(true);
            TimingTxt.text = (int)_matchingTime + TextUtil.Second;
            BtnTxt.text = TextUtil.CancelMatch;
            // All dots are hidden here; the next Update turns them back on through
            // LoadingAnimation.
            for (int i = 0; i < _loadings.Length; i++) {
                _loadings[i].gameObject.SetActive(false);
            }
        }
        else {
            MatchDesObj.gameObject.SetActive(false);
            BtnTxt.text = TextUtil.StartMatch;
        }
    }

    public override void Update() {
        base.Update();
        if (_matching) {
            _matchingTime += Time.deltaTime;
            TimingTxt.text = (int)_matchingTime + TextUtil.Second;
            // The index cycles 0, 1, 2 once per whole second. For example, at 4.3 s the index is
            // 1, so the first two dots show.
            LoadingAnimation((int)_matchingTime % 3);
            OnComputationTriggerTime();
        }
    }

    public void Invoke_Match() {
        if (_matching) {
            ProxyRoom.Instance.MSG_CANCEL_MATCH_REQ();
        }
        else {
            // Whether this sends a start or a cancel depends only on _matching, which changes when
            // the server reply arrives, not when the button is pressed.
            ProxyRoom.Instance.MSG_START_MATCH_REQ((uint)ProxyRank.Instance.SyncRankMsg.card_group, ProxyRoom.Instance.MatchBattleType);
        }
    }

    private void LoadingAnimation(int index) {
        for (int i = 0; i < _loadings.Length; i++) {
            // Dots up to and including index are shown. With three dots and index 2, all three are
            // visible.
            _loadings[i].gameObject.SetActive(i <= index);
        }
    }

    /// <summary>
    /// 开始匹配返回 
    /// </summary>
    void OnStartMatchSuccess() {
        // If this is null, waitTimer keeps the value it already had and no estimate is computed
        // here.
        _StartMatchReqMsg = ProxyRoom.Instance.GetNotifyStartMatchData();
        _matching = true;
        _matchingTime = 0f;
        UpdateUI();
        //显示预估时间
        EstimateObj.SetActive(ProxyRoom.Instance.MatchBattleType == BATTLE_TYPE.BattleType_Match);
        if (_StartMatchReqMsg != null) {
            waitTimer = _StartMatchReqMsg.match_time;
            OnComputationTriggerTime();
        }
    }

    /// <summary>
    /// 取消匹配返回
    /// </summary>
    void OnCancleMatchSuccess() {
        _matching = false;
        UpdateUI();
        UIManager.Instance.CloseUI(UIType.MatchUI, false);
    }

    public override void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false) {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
    }

    /// <summary>
    /// 触发预估时间计算
    /// </summary>
    private void OnComputationTriggerTime() {
        // It runs every frame, so the extension below can repeat. Example: waitTimer 60 and
        // parameter1 2000 give a threshold of 12, so once elapsed time reaches 48, waitTimer
        // becomes 90 with parameter2 15000. The new threshold is 18 and the remaining time is 42,
        // so the next extension waits until 72 s.
        if (EstimateObj.activeInHierarchy && waitTimer > 0 && parameter1 != null) {
            float time = waitTimer - _matchingTime;
            float t = waitTimer * parameter1.value / 10000f;
            if (time <= t) {
                if (parameter2 != null) {
                    waitTimer = waitTimer * parameter2.value / 10000f;
                }
            }
            // Whole minutes and seconds come from the truncated waitTimer, so 90 shows as 1 min 30
            // s.
            int s_minute = (int)waitTimer / 60;
            int s_secound = (int)waitTimer % 60;
            // The minute format is used only once the estimate reaches 60 s; below that only
            // seconds are shown.
            if (s_minute > 0) {
                TextWaitTime.text = string.Format(TextUtil.Time_Tormat_Min, s_minute, s_secound);
            }
            else {
                TextWaitTime.text = string.Format(TextUtil.Time_Tormat_Second, s_secound);
            }
        }
    }

}
