/*
 * Moves an object along a quadratic Bézier curve from StartPoint to EndPoint. The control point is
 * placed along the line, raised by Height and pushed sideways by WanDe. A DOTween tween drives _t
 * from 0 to 1 over distance divided by Speed seconds.
 */
using UnityEngine;
using DG.Tweening;

public class MoveBezierBehavior : MoveBehaviorBase
{
    private Vector3 _middlePoint;
    private MoveParam_Bezier _moveParamBezier;
    private float _t;
    private float _paramA;
    private float _paramB;
    private float _paramC;
    
    public override bool StartMove()
    {
        if (!base.StartMove())
        {
            return false;
        }

        _moveParamBezier = _param as MoveParam_Bezier;

        // With start (0,0,0), end (10,0,0), OffsetRate 0.5 and Height 10, the control point is
        // (5,10,0) before the sideways push along (0,0,-1).
        _middlePoint = (_moveParamBezier.EndPoint - _moveParamBezier.StartPoint) * _moveParamBezier.OffsetRate +
                         _moveParamBezier.StartPoint;
            
        _middlePoint.y += _moveParamBezier.Height;
        // 垂直方向
        _middlePoint = GetVerticalDir(_moveParamBezier.EndPoint - _moveParamBezier.StartPoint) * _moveParamBezier.WanDe + _middlePoint;
        _t = 0;
        DOTween.To(() => _t, x => _t = x, 1, _s / _moveParamBezier.Speed).SetEase(_moveParamBezier.Ease).OnUpdate(_update)
            .OnComplete(OnComplete);

        return true;
    }

    /// <summary>
    /// Returns a horizontal direction at right angles to _dir. Inputs with z or x equal to zero get
    /// fixed unit vectors; any other input gets (-z/x, 0, 1) normalized, whose dot product with
    /// _dir is zero.
    /// </summary>
    public static Vector3 GetVerticalDir(Vector3 _dir)
    {
        if (_dir.z == 0)
        {
            return new Vector3(0, 0, -1);
        }
        if (_dir.x == 0)
        {
            return new Vector3(-1, 0, 0);
        }
        return new Vector3(-_dir.z / _dir.x, 0, 1).normalized;
    }

    private void _update()
    {
        _moveParamBezier.MoveObject.transform.position = GetResult(_t);
    }

    // 贝塞尔点
    private Vector3 GetResult(float t)
    {
        _paramA = (1 - t) * (1 - t);
        _paramB = 2 * t * (1 - t);
        _paramC = t * t;

        return _paramA * _moveParamBezier.StartPoint + _paramB * _middlePoint + _paramC * _moveParamBezier.EndPoint;
    }
}
