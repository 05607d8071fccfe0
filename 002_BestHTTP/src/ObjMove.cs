/*
 * Moves a GameObject's local position with DOTween tweens whose duration is distance divided by a
 * speed, killing any tween already on the transform first so a new move replaces the old one.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class ObjMove:IObjMove
{
    protected float _moveSpeed;
    protected GameObject _obj;
    private TweenCallback _callback;

    public ObjMove(float moveSpeed, GameObject obj)
    {
        _moveSpeed = moveSpeed;
        _obj = obj;
    }

    public GameObject Obj
    {
        get { return _obj; }
    }

    public void MoveToCallback()
    {
        if (_callback != null)
        {
            _callback();
        }
    }

    /// <summary>
    /// Duration uses the given moveStart, not the current position: from (0,0,0) to (10,0,0) at
    /// speed 5 takes 2 seconds. The callback is also stored so MoveToCallback can fire it later.
    /// </summary>
    public virtual void MoveTo(Vector3 moveStart, Vector3 moveEnd, TweenCallback t)
    {
        _callback = t;
        _obj.transform.DOKill();
        _obj.transform.DOLocalMove(moveEnd, Vector3.Distance(moveEnd, moveStart) / _moveSpeed, false).OnComplete(t)
          .SetEase(Ease.Linear);
        
    }

    /// <summary>
    /// 移动一个节点
    /// </summary>
    public virtual void DOLocalMove(Vector3 moveEnd, float speed, Ease ease = Ease.Linear, Action callback = null)
    {
        // An exact match with the target skips tweening and runs the callback at once.
        if (_obj.transform.localPosition.Equals(moveEnd)) {
            if (callback != null)
            {
                callback();
            }
            return;
        }
        _obj.transform.DOKill();
        // The speed argument sets the duration.
        _obj.transform.DOLocalMove(moveEnd, Vector3.Distance(moveEnd, _obj.transform.localPosition) / speed, false)
            .SetEase(ease).OnComplete(() => {
            if (callback != null)
            {
                callback();
            }
        }
            );
    }
}
