/*
 * Serializable Bézier settings: sideways bend, easing, control-point position along the line (0 to
 * 1), and control-point height.
 */
using System;
using UnityEngine;
using DG.Tweening;

[Serializable]
public class MoveParam_Bezier : MoveParamBase
{
    [SerializeField]
    [Header("中间值左右弯度")]
    public float WanDe;
    
    [SerializeField]
    [Header("插值类型")]
    public Ease Ease = Ease.Linear;
    
    [SerializeField]
    [Header("中间值偏移 0~1")]
    public float OffsetRate = 0.5f;

    [SerializeField]
    [Header("高度")]
    public float Height = 10f;
}
