/*
 * Serializable settings for animating one Transform with DOTween: position (anchored for
 * RectTransforms), scale and CanvasGroup alpha, each enabled only by a positive duration. Do plays
 * the enabled channels forward from their start values or, with rewind, back toward them, all with
 * the same delay. The caller's callback is attached only to the tween with the longest duration,
 * chosen by CalMaxDurationType, or runs at once when no channel is enabled. Init snaps to the
 * start or end state without animating, and Clone makes a shallow copy.
 */
using UnityEngine;
using System;
using DG.Tweening;

[Serializable]
public class PanelEffect : ICloneable
{
    public enum PanelEffectType
    {
        None = 0,
        PositionChange = 1,
        ScaleChange = 2,
        AlphaChange = 3,
    }

    public Transform Trans;
    public Vector3 StartPosition;
    public Vector3 EndPosition;
    public Vector3 StartScale;
    public Vector3 EndScale;

    /// <summary>
    /// A duration of zero or less, including the default -1, disables that channel in both Do and
    /// Init.
    /// </summary>
    public float PositionDuration = -1;
    public Ease PositionEaseType = Ease.Linear;
    public float ScaleDuration = -1;
    public Ease ScaleEaseType = Ease.Linear;

    /// <summary>
    /// Color driven by the alpha tween; only its alpha reaches the CanvasGroup, through ColorUpdate
    /// and SetColor.
    /// </summary>
    Color mColor = Color.white;

    public float StartAlpha = 1;
    public float EndAlpha = 1;
    public float AlphaDuration = -1;
    public Ease AlphaEaseType = Ease.Linear;

    /// <summary>
    /// Looked up on Trans each time Do or Init handles alpha; without a CanvasGroup the alpha tween
    /// still runs but changes nothing visible.
    /// </summary>
    CanvasGroup _canvasGroup;

    //播放动效延时
    float _panelEffectDelay;

    //动效类型最大间隔,对应，那一段时间会设置动效结束后的回调函数
    public PanelEffectType MaxDurationType;

    /// <summary>
    /// Set by each Do and read by DoTweenCallback, so it is always the callback passed to the most
    /// recent Do.
    /// </summary>
    Action _callback;


    string _hudOpenSoundPath = "Sounds/UI/Hud/";


    /// <summary>
    /// panelEffectDelay applies equally to every tween started here; with doKill false, tweens
    /// already running on Trans keep going alongside the new ones.
    /// </summary>
    public void Do(float panelEffectDelay,bool rewind = false, Action callback = null,bool doKill=true)
    {
        _panelEffectDelay = panelEffectDelay;
        _callback = callback;

        // With no target nothing animates, but the callback still runs immediately.
        if (Trans == null)
        {
            if (_callback != null)
            {
                _callback();
            }
            return;
        }

        // DOKill stops every tween whose target is Trans. The getter/setter alpha tweens use Trans
        // as their target too, so they are stopped as well.
        if (doKill)
        {
            Trans.DOKill();
        }

        //计算最大动效类型，以便处理动效回调
        CalMaxDurationType();
        //如果回调要在其他动效之前,直接回调
        if (MaxDurationType == PanelEffectType.None)
        {
            // None means no channel has a positive duration, so no tween would carry the callback;
            // it runs now instead.
            DoTweenCallback();
        }

        //位置动画
        if (PositionDuration > 0)
        {
            // Forward play snaps to StartPosition first; rewind tweens from wherever the Transform
            // currently is.
            if (!rewind)
            {
                // RectTransforms move by anchoredPosition3D and other Transforms by localPosition,
                // both in the snap and in the tween.
                if ((Trans as RectTransform) != null)
                {
                    (Trans as RectTransform).anchoredPosition3D = StartPosition;
                }
                else
                {
                    Trans.localPosition = StartPosition;
                }
            }

            if (!rewind)
            {
                // Only the longest channel gets OnComplete. Because all channels share one delay,
                // the callback fires once, when the last of them finishes.
                if (MaxDurationType == PanelEffectType.PositionChange)
                {
                    if ((Trans as RectTransform) != null)
                    {
                        (Trans as RectTransform).DOAnchorPos3D(EndPosition, PositionDuration)
                            .SetEase(PositionEaseType)
                            .SetDelay(_panelEffectDelay)
                            .OnComplete(DoTweenCallback);
                    }
                    else
                    {
                        Trans.DOLocalMove(EndPosition, PositionDuration)
                            .SetEase(PositionEaseType)
                            .SetDelay(_panelEffectDelay)
                            .OnComplete(DoTweenCallback);
                    }
                }
                else
                {
                    if ((Trans as RectTransform) != null)
                    {
                        (Trans as RectTransform).DOAnchorPos3D(EndPosition, PositionDuration)
                            .SetEase(PositionEaseType).SetDelay(_panelEffectDelay);
                    }
                    else
                    {
                        Trans.DOLocalMove(EndPosition, PositionDuration)
                            .SetEase(PositionEaseType).SetDelay(_panelEffectDelay);
                    }
                }

            }
            else
            {
                if (MaxDurationType == PanelEffectType.PositionChange)
                {
                    if ((Trans as RectTransform) != null)
                    {
                        (Trans as RectTransform).DOAnchorPos3D(StartPosition, PositionDuration)
                            .SetEase(PositionEaseType)
                            .SetDelay(_panelEffectDelay)
                            .OnComplete(DoTweenCallback);
                    }
                    else
                    {
                        Trans.DOLocalMove(StartPosition, PositionDuration)
                            .SetEase(PositionEaseType)
                            .SetDelay(_panelEffectDelay)
                            .OnComplete(DoTweenCallback);
                    }
                }
                else
                {
                    if ((Trans as RectTransform) != null)
                    {
                        (Trans as RectTransform).DOAnchorPos3D(StartPosition, PositionDuration)
                            .SetEase(PositionEaseType).SetDelay(_panelEffectDelay);
                    }
                    else
                    {
                        Trans.DOLocalMove(StartPosition, PositionDuration)
                            .SetEase(PositionEaseType).SetDelay(_panelEffectDelay);
                    }
                }
            }
        }

        //大小或缩放动画
        if (ScaleDuration > 0)
        {
            if (!rewind)
            {
                // As with position, scale snaps to StartScale only on forward play.
                Trans.localScale = StartScale;
            }

            if (!rewind)
            {
                if (MaxDurationType == PanelEffectType.ScaleChange)
                {
                    Trans.DOScale(EndScale, ScaleDuration)
                        .SetEase(ScaleEaseType)
                        .SetDelay(_panelEffectDelay)
                        .OnComplete(DoTweenCallback);
                }
                else
                {
                    Trans.DOScale(EndScale, ScaleDuration)
                        .SetEase(ScaleEaseType).SetDelay(_panelEffectDelay);
                }
            }
            else
            {
                if (MaxDurationType == PanelEffectType.ScaleChange)
                {
                    Trans.DOScale(StartScale, ScaleDuration)
                        .SetEase(ScaleEaseType)
                        .SetDelay(_panelEffectDelay)
                        .OnComplete(DoTweenCallback);
                }
                else
                {
                    Trans.DOScale(StartScale, ScaleDuration)
                        .SetEase(ScaleEaseType).SetDelay(_panelEffectDelay);
                }
            }
        }

        //调整透明度
        if (AlphaDuration > 0)
        {
            // Only the alpha component matters; the white RGB just carries it through ToAlpha.
            Color origColor = Color.white;
            _canvasGroup = Trans.GetComponent<CanvasGroup>();
            if (!rewind)
            {
                // Forward play sets both the CanvasGroup and mColor to StartAlpha before tweening
                // toward EndAlpha.
                SetColor(new Color(origColor.r, origColor.g, origColor.b, StartAlpha));
                mColor = new Color(origColor.r, origColor.g, origColor.b, StartAlpha);

                if (MaxDurationType == PanelEffectType.AlphaChange)
                {
                    // The tween reads and writes mColor through the lambdas, and each update
                    // copies its alpha to the CanvasGroup through ColorUpdate.
                    DOTween.ToAlpha(() => mColor,
                        (x) => mColor = x,
                        EndAlpha, AlphaDuration).OnUpdate(ColorUpdate).SetTarget(Trans)
                        .SetEase(AlphaEaseType)
                        .SetDelay(_panelEffectDelay)
                        .OnComplete(DoTweenCallback);
                }
                else
                {
                    DOTween.ToAlpha(() => mColor,
                        (x) => mColor = x,
                        EndAlpha, AlphaDuration).OnUpdate(ColorUpdate).SetTarget(Trans)
                        .SetEase(AlphaEaseType).SetDelay(_panelEffectDelay);
                }

            }
            else
            {
                // Unlike position and scale, rewind snaps alpha to EndAlpha first and then tweens
                // back to StartAlpha.
                SetColor(new Color(origColor.r, origColor.g, origColor.b, EndAlpha));
                mColor = new Color(origColor.r, origColor.g, origColor.b, EndAlpha);

                if (MaxDurationType == PanelEffectType.AlphaChange)
                {
                    DOTween.ToAlpha(() => mColor,
                        (x) => mColor = x,
                        StartAlpha, AlphaDuration).OnUpdate(ColorUpdate).SetTarget(Trans)
                        .SetEase(AlphaEaseType)
                        .SetDelay(_panelEffectDelay)
                        .OnComplete(DoTweenCallback);
                }

                DOTween.ToAlpha(() => mColor,
                    (x) => mColor = x,
                    StartAlpha, AlphaDuration).OnUpdate(ColorUpdate).SetTarget(Trans)
                    .SetEase(AlphaEaseType).SetDelay(_panelEffectDelay);

            }


        }
    }

    /// <summary>
    /// Places the Transform at the start (true) or end (false) values of every enabled channel,
    /// with no tween and no callback.
    /// </summary>
    public void Init(bool startPos)
    {
        if (Trans == null)
        {
            return;
        }

        //位置
        if (PositionDuration > 0)
        {
            if (startPos)
            {
                if ((Trans as RectTransform) != null)
                {
                    (Trans as RectTransform).anchoredPosition3D = StartPosition;
                }
                else
                {
                    Trans.localPosition = StartPosition;
                }
            }
            else
            {
                if ((Trans as RectTransform) != null)
                {
                    (Trans as RectTransform).anchoredPosition3D = EndPosition;
                }
                else
                {
                    Trans.localPosition = EndPosition;
                }
            }
        }

        //大小或缩放
        if (ScaleDuration > 0)
        {
            if (startPos)
            {
                Trans.localScale = StartScale;
            }
            else
            {
                Trans.localScale = EndScale;
            }
        }

        //透明度
        if (AlphaDuration > 0)
        {
            // Same alpha handling as in Do: the CanvasGroup is looked up, then both it and mColor
            // are set, so a later tween starts from this value.
            Color origColor = Color.white;
            _canvasGroup = Trans.GetComponent<CanvasGroup>();
            if (startPos)
            {
                SetColor(new Color(origColor.r, origColor.g, origColor.b, StartAlpha));
                mColor = new Color(origColor.r, origColor.g, origColor.b, StartAlpha);
            }
            else
            {
                SetColor(new Color(origColor.r, origColor.g, origColor.b, EndAlpha));
                mColor = new Color(origColor.r, origColor.g, origColor.b, EndAlpha);
            }


        }
    }


    #region DoTween回调函数，或者自行实现TWeen回调,最大时间间隔回调方法

    /// <summary>
    /// DOTween回调函数
    /// </summary>
    public void DoTweenCallback()
    {
        // Runs the callback stored by the latest Do; does nothing when none was given.
        if (_callback != null)
        {
            _callback();
        }
    }


    /// <summary>
    /// 颜色变化
    /// </summary>
    void ColorUpdate()
    {
        SetColor(mColor);
    }

    /// <summary>
    /// 设置颜色
    /// </summary>
    /// <param name="color"></param>
    void SetColor(Color color)
    {
        if (_canvasGroup != null)
        {
            // Writes only when the alpha differs; without a CanvasGroup nothing is written.
            if (_canvasGroup.alpha != color.a)
            {
                _canvasGroup.alpha = color.a;
            }
        }
    }

    #endregion


    /// <summary>
    /// 计算最大动效类型，以便处理动效回调
    /// </summary>
    void CalMaxDurationType()
    {
        // Strict comparisons send ties to the earlier channel: position 0.3 and scale 0.3 give
        // PositionChange, while scale 0.5 with alpha 0.4 gives ScaleChange. If every duration is
        // zero or less, the result stays None.
        float maxDuration = 0;
        MaxDurationType = PanelEffectType.None;


        if (PositionDuration > maxDuration)
        {
            MaxDurationType = PanelEffectType.PositionChange;
            maxDuration = PositionDuration;
        }

        if (ScaleDuration > maxDuration)
        {
            MaxDurationType = PanelEffectType.ScaleChange;
            maxDuration = ScaleDuration;
        }

        if (AlphaDuration > maxDuration)
        {
            MaxDurationType = PanelEffectType.AlphaChange;
            maxDuration = AlphaDuration;
        }
    }

    /// <summary>
    /// 停止动效
    /// </summary>
    public void Stop()
    {
        // Throws if Trans is null. Like DOKill above, it also stops the alpha tweens, which use
        // Trans as their target.
        Trans.DOKill();
    }

    #region 克隆
    object ICloneable.Clone()
    {
        return Clone();
    }

    public PanelEffect Clone()
    {
        // MemberwiseClone is shallow: the copy shares Trans, the stored callback and the cached
        // CanvasGroup with the original, while durations, vectors and eases are independent
        // values.
        return (PanelEffect)MemberwiseClone();
    }
    #endregion
}
