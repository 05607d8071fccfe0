/*
 * Drives a countdown effect for the local player's round from the remaining round time in
 * ProxyBattle.HuiHeDaoJiShiTiming. Init turns two RoundCountDownData keyframes into linear
 * mappings. Update starts the effect once the time reaches the first keyframe during the own round
 * and stops it otherwise. While the display object is active, each frame maps the time to scale,
 * animation speed, alpha and a shake handed to the owning MyRoundOperatePanel. SetData must supply
 * that manager before an active frame or an EndDisplay call reaches it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;

public class CountDownDisplayPanel : UISinglePanel {
    private MyRoundOperatePanel _manager;

    /// <summary>
    /// Two keyframes: at RoundCountDownData1.Time each effect takes that entry's values, at
    /// RoundCountDownData2.Time the second entry's, interpolated and extrapolated linearly between
    /// and beyond them.
    /// </summary>
    public RoundCountDownData RoundCountDownData1;
    public RoundCountDownData RoundCountDownData2;

    public Image DisplayObj;
    public CanvasGroup CanvasGroup;
    public Animator Animator;
    public Animation Animation;


    private AnimatorStateInfo _animatorStateInfo;

    private float _paramA1;
    private float _paramB1;

    private float _paramA2;
    private float _paramB2;

    private float _paramA3;
    private float _paramB3;

    private float _paramA4;
    private float _paramB4;

    private float _paramA5;
    private float _paramB5;

    private bool _displaying = false;

    private float _temp;

    private int _temp2;

    public override void Init() {
        base.Init();

        // Each pair solves Time = A * value + B through both keyframes so Update can recover value
        // = (time - B) / A. Example: Times 5 and 0 with DisplayValue 1 and 2 give A = -5 and B =
        // 10, so a time of 2.5 yields scale 1.5. For A to be finite, the two entries need
        // different values in every field.
        _paramA1 = (RoundCountDownData1.Time - RoundCountDownData2.Time) / (RoundCountDownData1.DisplayValue - RoundCountDownData2.DisplayValue);
        _paramB1 = RoundCountDownData1.Time - RoundCountDownData1.DisplayValue * _paramA1;

        _paramA2 = (RoundCountDownData1.Time - RoundCountDownData2.Time) / (RoundCountDownData1.DisplaySpeed - RoundCountDownData2.DisplaySpeed);
        _paramB2 = RoundCountDownData1.Time - RoundCountDownData1.DisplaySpeed * _paramA2;

        _paramA3 = (RoundCountDownData1.Time - RoundCountDownData2.Time) / (RoundCountDownData1.Alpha - RoundCountDownData2.Alpha);
        _paramB3 = RoundCountDownData1.Time - RoundCountDownData1.Alpha * _paramA3;

        _paramA4 = (RoundCountDownData1.Time - RoundCountDownData2.Time) / (RoundCountDownData1.ShakeLength - RoundCountDownData2.ShakeLength);
        _paramB4 = RoundCountDownData1.Time - RoundCountDownData1.ShakeLength * _paramA4;


        _paramA5 = (RoundCountDownData1.Time - RoundCountDownData2.Time) / (RoundCountDownData1.ShakeVibrato - RoundCountDownData2.ShakeVibrato);
        _paramB5 = RoundCountDownData1.Time - RoundCountDownData1.ShakeVibrato * _paramA5;


        DisplayObj.gameObject.SetActive(false);
        _displaying = false;
    }

    public void SetData(MyRoundOperatePanel manager) {
        _manager = manager;
    }

    public override void Update() {
        base.Update();

        // Starts only in the own round once the time is at or below the first keyframe. The
        // at-or-above branch stops it when the time is back at that point or higher, and leaving
        // the own round stops it regardless.
        if (!_displaying && (Singleton<ProxyBattle>.Instance.HuiHeDaoJiShiTiming <= RoundCountDownData1.Time)
                && Singleton<BattleManager>.Instance.BattleMode.IsSelfRound) {
            StartDisplay();
        } else if (_displaying && (Singleton<ProxyBattle>.Instance.HuiHeDaoJiShiTiming >= RoundCountDownData1.Time)
                && Singleton<BattleManager>.Instance.BattleMode.IsSelfRound) {
            EndDisplay();
        } else if (_displaying && !Singleton<BattleManager>.Instance.BattleMode.IsSelfRound) {
            EndDisplay();
        }

        if (DisplayObj.gameObject.activeSelf) {
            // scale
            _temp = (Singleton<ProxyBattle>.Instance.HuiHeDaoJiShiTiming - _paramB1) / _paramA1;
            DisplayObj.transform.localScale = new Vector3(_temp, _temp, _temp);

            // speed
            _temp = (Singleton<ProxyBattle>.Instance.HuiHeDaoJiShiTiming - _paramB2) / _paramA2;
            foreach (AnimationState state in Animation) {
                state.speed = _temp;
            }

            // alpha
            _temp = (Singleton<ProxyBattle>.Instance.HuiHeDaoJiShiTiming - _paramB3) / _paramA3;
            CanvasGroup.alpha = _temp;

            // shake
            _temp = (Singleton<ProxyBattle>.Instance.HuiHeDaoJiShiTiming - _paramB4) / _paramA4;
            // Vibrato is truncated toward zero before being passed on, and SelfBtnShake ignores
            // both values while an earlier shake still plays.
            _temp2 = (int)((Singleton<ProxyBattle>.Instance.HuiHeDaoJiShiTiming - _paramB5) / _paramA5);
            _manager.SelfBtnShake(_temp, _temp2);
        }
    }

    public void StartDisplay() {
        DisplayObj.gameObject.SetActive(true);

        Animation.Play();

        _displaying = true;
    }

    /// <summary>
    /// MyRoundOperatePanel also calls this at round begin, so the button shake is cleared even when
    /// no display was running.
    /// </summary>
    public void EndDisplay() {
        _displaying = false;
        DisplayObj.gameObject.SetActive(false);

        _manager.StopSelfBtnShake();
    }
}

[Serializable]
public class RoundCountDownData {
    public float Time;
    public float DisplayValue;
    public float DisplaySpeed;
    public float Alpha;
    public float ShakeLength;
    public float ShakeVibrato;
}
