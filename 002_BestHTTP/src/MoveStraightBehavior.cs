/*
 * Tweens the object linearly to EndPoint over distance divided by Speed seconds, while turning it
 * to face EndPoint over 0.08 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class MoveStraightBehavior : MoveBehaviorBase
{
    public override bool StartMove()
    {
        if (!base.StartMove())
        {
            return false;
        }
        _param.MoveObject.transform.DOMove(_param.EndPoint, _s / _param.Speed).SetEase(Ease.Linear).OnComplete(OnComplete);
        _param.MoveObject.transform.DOLookAt(_param.EndPoint, 0.08f);
        
        return true;
    }
}
