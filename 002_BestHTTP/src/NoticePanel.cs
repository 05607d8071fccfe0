/*
 * Shows the scrolling announcement (marquee) line. A PLAY_ROLL event hands over a RollLamp;
 * RollMessage cancels any running scroll and starts the Roll coroutine. Roll scrolls the text Num
 * times, then Close waits SpacingTime, hides the background and broadcasts START_PLAY to ask the
 * controller for the next entry. STOP_PLAY cancels the current scroll and asks for the next entry
 * at once. DISSEMINATION_DATA asks only while the background is hidden, meaning nothing is
 * playing. Init hides the background and sends the first request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class NoticePanel : UISinglePanel {

    /// <summary>
    /// 跑马灯字面
    /// </summary>
    public Text RollContent;

    /// <summary>
    /// 单位移动的速度
    /// </summary>
    [Header("单位移动的速度")]
    public float Speed = 120;

    /// <summary>
    ///  间隔时间广播
    /// </summary>
    [Header("间隔时间广播")]
    public float SpacingTime;

    private RollLamp _rollLamp;
    private Coroutine _rollCoroutine;
    public GameObject Bgobj;

    public override void AddListener() {
        base.AddListener();
        Messenger.AddListener<RollLamp>(MSG_LIGHTS.PLAY_ROLL.ToString(), RollMessage);
        Messenger.AddListener(MSG_LIGHTS.STOP_PLAY.ToString(), StopRoll);
        Messenger.AddListener(MSG_LIGHTS.DISSEMINATION_DATA.ToString(), DisseminationData);
    }

    public override void ReleaseListener() {
        base.ReleaseListener();
        Messenger.RemoveListener<RollLamp>(MSG_LIGHTS.PLAY_ROLL.ToString(), RollMessage);
        Messenger.RemoveListener(MSG_LIGHTS.STOP_PLAY.ToString(), StopRoll);
        Messenger.RemoveListener(MSG_LIGHTS.DISSEMINATION_DATA.ToString(), DisseminationData);
    }

    public override void Init() {
        base.Init();
        Bgobj.SetActive(false);
        StarRoll();
    }

    public void RollMessage(RollLamp rollLamp) {
        // Only one scroll coroutine runs at a time; a new message replaces the current one, and
        // the replaced coroutine's Close never runs.
        if (_rollCoroutine != null) {
            StopCoroutine(_rollCoroutine);
            _rollCoroutine = null;
        }
        _rollLamp = rollLamp;
        Bgobj.SetActive(true);
        if (_rollLamp != null) {
            _rollCoroutine = StartCoroutine(Roll());
        }
    }

    private IEnumerator Roll() {
        float begeinX = 600;
        float duration = 0;
        int loop = 0;
        RollContent.text = _rollLamp.Content;
        loop = _rollLamp.Num;

        // 获取文字长度
        float txtWidth = RollContent.preferredWidth;
        Vector3 pos = RollContent.rectTransform.localPosition;

        // The travel distance is half of begeinX plus the text width, and the duration follows
        // from Speed. For example, width 300 gives 600 units, which at Speed 120 takes 5 s.
        float distance = begeinX / 2 + txtWidth;
        duration = distance / Speed;

        // A Num of 0 or less skips scrolling entirely and goes straight to Close.
        while (loop-- > 0) {
            // Kills any leftover tween before the text is reset, so two moves never fight over the
            // position.
            RollContent.rectTransform.DOKill(false);
            RollContent.rectTransform.localPosition = new Vector3(txtWidth / 2, 0, 0);
            RollContent.rectTransform.DOLocalMoveX(-distance, duration).SetEase(Ease.Linear);
            // Each pass waits 0.5 s longer than the tween, which leaves a short gap between
            // repeats.
            yield return new WaitForSeconds(duration + 0.5f);
        }

        // 文本关闭
        Close();
    }

    public void Close() {
        Action action = () => {
            Bgobj.SetActive(false);
            StarRoll();
        };
        // The next request is delayed by SpacingTime; the background stays visible until the timer
        // fires.
        TimerManager.Instance.Excute(SpacingTime, action);
    }

    /// <summary>
    /// 开始播放
    /// </summary>
    private void StarRoll() {
        Messenger.Broadcast(MSG_LIGHTS.START_PLAY.ToString());
    }

    /// <summary>
    /// 关闭当前的播放
    /// </summary>
    private void StopRoll() {
        // Stopping the coroutine also skips its Close, so the next entry is requested immediately
        // rather than after SpacingTime.
        if (_rollCoroutine != null) {
            StopCoroutine(_rollCoroutine);
            _rollCoroutine = null;
        }
        StarRoll();
    }

    /// <summary>
    /// 发送
    /// </summary>
    void DisseminationData() {
        // An active background means a scroll is in progress; that scroll asks for more by itself
        // when it finishes.
        if (!Bgobj.activeInHierarchy) {
            StarRoll();
        }
    }

}
