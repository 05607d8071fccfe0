/*
 * Drives a loading screen with a progress bar, a moving particle and a fade effect, then calls a
 * finish callback once loading reports completion. StartLoading resets all state and starts the
 * bar and particle tweens. Callers then report progress through SetCurValue, which only flags that
 * the finish check should run. Each frame, Update fires and removes trigger points whose threshold
 * has been reached, and runs HandleOver unless a request hold is still set; OnReqSuccess clears
 * that hold. OnLoad must back up the fade settings before any StartLoading restores them.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// 加载ui
/// </summary>
public class LoadingUI : BaseUI
{
    /// <summary>
    /// 遮罩
    /// </summary>
    public GameObject ShowPanel;
    /// <summary>
    /// 进度条
    /// </summary>
    public Image ProgressObj;
    /// <summary>
    /// 柔和的动画效果
    /// </summary>
    public ChangeColor ChangeSceneEffect;
    /// <summary>
    /// 锋电
    /// </summary>
    public Transform ParctileObj;
    /// <summary>
    /// 进度值
    /// </summary>
    private float _curValue;
    /// <summary>
    /// 进度点
    /// </summary>
    private List<LoadingTriggerPoint> _loadingTriggerPoints;
    /// <summary>
    /// 到达指定进度时 的回调
    /// </summary>
    private Action _overCallback;
    /// <summary>
    /// 处理完成逻辑
    /// </summary>
    private bool _handleOverLogic;
    /// <summary>
    /// 是否使用loadingUI
    /// </summary>
    private bool _using;
    /// <summary>
    /// 是否显示遮罩面板
    /// </summary>
    private bool _showPanel;
    /// <summary>
    /// 是否显示渐变效果
    /// </summary>
    private bool _showJianBian;
    /// <summary>
    /// 显示二次渐变效果
    /// </summary>
    private bool _doubleJianBian;
    /// <summary>
    /// 达到加载条件
    /// </summary>
    private bool _reqCondition;

    /// <summary>
    /// Obj   结束位置
    /// </summary>
    public float EndPos = 0;

    /// <summary>
    /// 触发了触发点
    /// </summary>
    private bool _triggerPoint;

    private float _timing;

    /// <summary>
    /// Particle target x, set in Update to EndPos * CurValue in frames where no trigger point
    /// fired, and reset to -1 by StartLoading. Example: with EndPos 560 and progress 0.5 the target
    /// is 280.
    /// </summary>
    private float _nextPos = -1;

    #region 遮罩参数备份
    /// <summary>
    /// These hold copies of the fade effect's settings taken in OnLoad, so each StartLoading can
    /// undo the Delay change made by _jianbianMiddleCallback.
    /// </summary>
    private Color _defaultStartColor;

    private Color _defaultEndColor;

    private float _defaultDelay;

    private float _defaultDuration;

    private int _defaultLoop;

    #endregion

    /// <summary>
    /// 当前进度值
    /// </summary>
    public float CurValue
    {
        get { return _curValue; }
        // No clamping is done; any value of 1 or more counts as finished in HandleOver.
        set
        {
            _curValue = value;
        }
    }

    public float ProssSpeed = 500;

    /// <summary>
    /// A scratch list reused every frame, so that fired points are removed only after the loop over
    /// _loadingTriggerPoints ends.
    /// </summary>
    private List<LoadingTriggerPoint> _removes = new List<LoadingTriggerPoint>();

    /// <summary>
    /// 用静态方法打开 自动初始化一些参数
    /// </summary>
    public static LoadingUI Instance
    {
        get
        {
            // If the loading UI is not the current one, it is opened and looked up again. After
            // logging, null is returned if opening still failed.
            LoadingUI ui = Singleton<UIManager>.Instance.GetCurUI(UIType.LoadingUI) as LoadingUI;
            if (ui == null)
            {
                Singleton<UIManager>.Instance.OpenUI(UIType.LoadingUI);
            }
            ui = Singleton<UIManager>.Instance.GetCurUI(UIType.LoadingUI) as LoadingUI;


            if (ui == null)
            {
                RENMERIODebuger.LogError("代码错误，界面没有正常打开");
            }
            return ui;
        }
    }
    /// <summary>
    /// 加载Ui的回调
    /// </summary>
    public override void AddListener()
    {
        base.AddListener();
    }
    /// <summary>
    /// 卸载ui的回调
    /// </summary>
    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }
    public override void Init()
    {
        base.Init();
        //隐藏遮罩效果
        ChangeSceneEffect.gameObject.SetActive(false);
        _timing = 0;
    }
    public override void OnLoad()
    {
        base.OnLoad();
        //备份遮罩效果
        _onloadJianBian();
    }
    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    /// <summary>
    /// 加载界面开始
    /// </summary>
    /// <param name="loadingTriggerPoints">进度点</param>
    /// <param name="overCallback">结束的回调</param>
    /// <param name="showPanel">是否显示面板</param>
    public void StartLoading(List<LoadingTriggerPoint> loadingTriggerPoints, Action overCallback, bool showPanel = true, bool reqCondition = false, bool showJianBian = true, bool doubleJianBian = false)
    {
        // Every field is reset here because one instance serves many loads. A null trigger list is
        // allowed, and Update then skips trigger handling.
        _overCallback = overCallback;
        CurValue = 0;
        _loadingTriggerPoints = loadingTriggerPoints;
        _showPanel = showPanel;
        _showJianBian = showJianBian;
        _doubleJianBian = doubleJianBian;
        _reqCondition = reqCondition;
        ShowPanel.gameObject.SetActive(_showPanel);
        _using = true;
        _handleOverLogic = false;
        _nextPos = -1;
        // Restores the backed-up fade values, undoing a Delay left by an earlier double fade.
        // Custom values from ChangeJianBianValue must therefore be set after this call.
        ChangeJianBianValue(_defaultStartColor, _defaultEndColor, _defaultDelay, _defaultDuration, _defaultLoop);
        // Old tweens are killed first so a leftover animation does not fight the new one. The bar
        // then fills from 0 to 1 and the particle moves from x -560 to 560, both over 0.5 s
        // regardless of actual progress.
        ProgressObj.DOKill();
        ProgressObj.fillAmount = 0;
        ProgressObj.DOFillAmount(1, 0.5f);
        ParctileObj.DOKill();
        ParctileObj.localPosition = new Vector3(-560, 0, 0);
        ParctileObj.DOLocalMoveX(560, 0.5f);
    }
    /// <summary>
    ///设置进度值 
    /// </summary>
    /// <param name="curValue"></param>
    public void SetCurValue(float curValue)
    {
        // Reports are ignored before StartLoading and after _handleOver, so a late report cannot
        // trigger a second finish.
        if (!_using)
        {
            return;
        }
        CurValue = curValue;
        // This only flags the check. The finish runs in the next Update, where it can still wait
        // for _reqCondition.
        _handleOverLogic = true;
    }
    /// <summary>
    /// 处理    结束逻辑
    /// </summary>
    private void HandleOver()
    {
        // Below 1 nothing happens, and Update then clears the flag, so another SetCurValue call is
        // needed to try again.
        if (CurValue >= 1)
        {
            //打开遮罩 结束效果
            ChangeSceneEffect.gameObject.SetActive(_showJianBian);
            //加载中 需要有渐变遮罩过渡的场景
            if (_showJianBian && _doubleJianBian)
            {
                // With both flags set, the fade plays in two halves and the finish waits for the
                // second half. Otherwise _handleOver runs right away while any fade is still
                // playing.
                ChangeSceneEffect.Play(_jianbianMiddleCallback);
            }
            else
            {
                ChangeSceneEffect.Play();
                _handleOver();
            }
        }
    }

    /// <summary>
    ///  遮罩中间回调
    /// </summary>
    private void _jianbianMiddleCallback()
    {
        // Schedules _handleOver after BattleEnter_JianBianLastTime and uses the same value as the
        // fade's Delay before replaying it with true. The changed Delay stays until the next
        // StartLoading.
        TimerManager.Instance.Excute(GameConfig.Instance.BattleEnter_JianBianLastTime, _handleOver);
        ChangeSceneEffect.Delay = GameConfig.Instance.BattleEnter_JianBianLastTime;
        ChangeSceneEffect.Play(null, true);
    }

    /// <summary>
    /// 加载结束
    /// </summary>
    private void _handleOver()
    {
        // All cleanup happens before the callback, so a callback that calls StartLoading again
        // keeps its new state and panel.
        Action callback = _overCallback;
        // Cleared before calling so the finish callback runs at most once per load.
        _overCallback = null;
        _using = false;
        ShowPanel.gameObject.SetActive(false);
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// 加载成功
    /// </summary>
    public void OnReqSuccess()
    {
        // Releases the hold set by reqCondition. If SetCurValue has already flagged completion,
        // the next Update finishes.
        _reqCondition = false;
    }

    private void Update()
    {
        _triggerPoint = false;
        // A point fires in any frame where its threshold is at or below progress, and fired points
        // are removed after the loop, so each fires once. Example: with points at 0.3 and 0.8 and
        // progress 0.5, only the first fires.
        if (_loadingTriggerPoints != null && _loadingTriggerPoints.Count > 0)
        {
            #region 触点判断

            _removes.Clear();
            for (int i = 0; i < _loadingTriggerPoints.Count; i++)
            {
                if (_loadingTriggerPoints[i].ProgressToTrigger <= CurValue)
                {
                    if (_loadingTriggerPoints[i].ProgressToCallback != null)
                    {
                        _loadingTriggerPoints[i].ProgressToCallback();
                    }
                    // The Contains check keeps one entry per point object, even if the same object
                    // sits in the list twice.
                    if (!_removes.Contains(_loadingTriggerPoints[i]))
                    {
                        _removes.Add(_loadingTriggerPoints[i]);
                    }

                    _triggerPoint = true;
                }

            }
            for (int i = 0; i < _removes.Count; i++)
            {
                _loadingTriggerPoints.Remove(_removes[i]);
            }
            #endregion
        }
        if (!_triggerPoint)
        {
            _nextPos = EndPos * CurValue;
        }
        // Completion must have been reported, and any required request must have succeeded, in
        // whichever order these happen.
        if (_handleOverLogic && !_reqCondition)
        {
            HandleOver();
            _handleOverLogic = false;
        }

    }

    /// <summary>
    /// 备份遮罩参数
    /// </summary>
    private void _onloadJianBian()
    {
        // Called from OnLoad, so the backups come from the effect's settings as loaded, before any
        // load changes them.
        _defaultStartColor = ChangeSceneEffect.StartColor;

        _defaultEndColor = ChangeSceneEffect.EndColor;

        _defaultDelay = ChangeSceneEffect.Delay;

        _defaultDuration = ChangeSceneEffect.Duration;

        _defaultLoop = ChangeSceneEffect.loop;
    }

    /// <summary>
    /// 修改遮罩动画参数
    /// </summary>
    /// <param name="startColor"></param>
    /// <param name="endColor"></param>
    /// <param name="delay"></param>
    /// <param name="duration"></param>
    /// <param name="loop"></param>
    public void ChangeJianBianValue(Color startColor, Color endColor, float delay, float duration, int loop)
    {
        ChangeSceneEffect.StartColor = startColor;

        ChangeSceneEffect.EndColor = endColor;

        ChangeSceneEffect.Delay = delay;

        ChangeSceneEffect.Duration = duration;

        ChangeSceneEffect.loop = loop;
    }
}



/// <summary>
/// 加载条件触发点
/// </summary>
public class LoadingTriggerPoint
{
    /// <summary>
    /// 触发位置
    /// </summary>
    public float ProgressToTrigger;
    /// <summary>
    /// 回调
    /// </summary>
    public Action ProgressToCallback;
}
