/*
 * Shakes the camera's shake root for ShakeTime seconds after a DelayTime wait. A shake starts on
 * enable in play mode, or when ClickShakeCamera is ticked. Reset stores the tunable values and the
 * root's local position. Update counts them down and jitters the position about Fps times a
 * second. Over restores the values and the position, so the next shake starts from the inspector
 * settings again.
 */
using UnityEngine;
using System;


[ExecuteInEditMode]
public class ShakeCamera : MonoBehaviour
{
    /// <summary>
    /// 震屏延迟时间
    /// </summary>
    [SerializeField][Header("延迟时间")]
    public float DelayTime;
    /// <summary>
    /// 震屏时间
    /// </summary>
    [SerializeField][Header("震屏时间")]
    public float ShakeTime = 2f;
    /// <summary>
    /// 震屏频率
    /// </summary>
    [SerializeField][Header("震屏频率")]
    public float Fps = 20f;
    /// <summary>
    /// 震屏幅度
    /// </summary>
    [SerializeField][Header("震屏幅度")]
    public float ShakeDelta = 5f;
    /// <summary>
    /// 震屏左右震动大小
    /// </summary>
    [SerializeField][Header("左右震屏大小")]
    public float X = 5;
    /// <summary>
    /// 震屏上下震动大小
    /// </summary>
    [SerializeField][Header("上下震屏大小")]
    public float Y = 5;

    /// <summary>
    /// 点击震屏
    /// </summary>
    [SerializeField][Header("点击震屏")]
    public bool ClickShakeCamera = false;

    /// <summary>
    /// Gives the amplitude, evaluated at 1 minus the remaining ShakeTime; with ShakeTime 2 that
    /// input runs from -1 up to 1, so only the last second falls inside the curve's 0 to 1 keys.
    /// </summary>
    public AnimationCurve ShakeCurve = AnimationCurve.EaseInOut(0f, 1f, 1f, 0f);

    bool _isShakeCamera = false;

    /// <summary>
    /// Time since the last jitter step; a step fires once this passes 1/Fps, e.g. 0.05 s at Fps 20.
    /// </summary>
    float FrameTime = 0.03f;


    //要震动相机
    private Transform _camTransform;
    /// <summary>
    /// Snapshots taken by Reset and written back by Over, because Update decrements the public
    /// fields themselves.
    /// </summary>
    float _shakeTime_Old = 2f;
    float _frameTime_old = 2f;
    Vector3 _camTransform_Old;
    bool _getInitData = false;

    float _delayTime_Old;
    float _shakeDelta_Old;
    /// <summary>
    /// Must run before a shake begins: it captures the values Update will consume and the rest
    /// position the jitter is added to.
    /// </summary>
    void Reset()
    {
        _shakeTime_Old = ShakeTime;
        _frameTime_old = FrameTime;
        _shakeDelta_Old = ShakeDelta;
        _delayTime_Old = DelayTime;

        if (_camTransform != null)
        {
            _camTransform_Old = _camTransform.localPosition;
        }

    }


    void Over()
    {
        ShakeTime = _shakeTime_Old;
        FrameTime = _frameTime_old;
        ShakeDelta = _shakeDelta_Old;
        DelayTime = _delayTime_Old;

        if (_camTransform != null)
        {
            _camTransform.localPosition = _camTransform_Old;
        }
    }

    /// <summary>
    /// Disabling mid-shake restores the values and the position, so the camera is not left offset.
    /// </summary>
    void OnDisable()
    {
        if (_isShakeCamera)
        {
            _isShakeCamera = false;
            Over();
        }
    }

    void OnEnable()
    {
        if (CameraMono.Instance != null)
        {

            _camTransform = CameraMono.Instance.Camera_ShakeRoot;
        }
        Reset();

        // In edit mode, enabling only takes the snapshot; a shake there starts through
        // ClickShakeCamera.
        if (!Application.isPlaying)
            return;

        _isShakeCamera = true;
    }

    void Update()
    {
        // The toggle clears itself, so each tick starts one shake, and it is ignored while a shake
        // is running.
        if (ClickShakeCamera && !_isShakeCamera)
        {
            ClickShakeCamera = false;
            _isShakeCamera = true;
            Reset();
        }

        if (_isShakeCamera)
        {
            DelayTime -= Time.deltaTime;
            if (DelayTime <= 0)
            {
                DelayTime = 0;
                //震动相机
                if (ShakeTime > 0)
                {
                    ShakeTime -= Time.deltaTime;
                    if (ShakeTime <= 0)
                    {
                        _isShakeCamera = false;
                        Over();
                    }
                    else
                    {
                        FrameTime += Time.deltaTime;
                        if (FrameTime > 1.0f / Fps)
                        {
                            FrameTime = 0;
                            ShakeDelta = ShakeCurve.Evaluate(1 - ShakeTime);
                            // Integer Random.Range returns -10 to 9, so with ShakeDelta 1 and X 5
                            // the x offset is 0.1 × n, from -1 to 0.9 units; the z term is zero.
                            _camTransform.localPosition = _camTransform_Old + new Vector3(ShakeDelta / 10 * ((X / 5) * UnityEngine.Random.Range(-10, 10)), ShakeDelta / 10 * ((Y / 5) * UnityEngine.Random.Range(-10, 10)), ShakeDelta * UnityEngine.Random.Range(0, 0));

                        }
                    }
                }
            }
        }
    }
}
