/*
 * Base movement driver that works on a MoveParamBase. StartMove records the distance from
 * StartPoint to EndPoint, which subclasses divide by Speed to get the tween duration. OnComplete
 * stops the movement and fires the completion callback.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class MoveBehaviorBase
{
    protected float _timing;
    protected bool _moving;
    protected MoveParamBase _param;
    protected float _s;

    public virtual void Init(MoveParamBase param)
    {
        _param = param;
    }
    
    public virtual bool StartMove()
    {
        _timing = 0;
        _moving = true;

        _s = Vector3.Distance(_param.EndPoint, _param.StartPoint);
        
        // Subclasses stop before starting a tween when this returns false.
        return _param.GetEndPointSuccess;
    }
    
    public virtual void Update()
    {
        _timing += Time.deltaTime;
        // Without a valid end point, Update completes at once. The callback is cleared after its
        // first call, so it runs only once.
        if (!_param.GetEndPointSuccess)
        {
            OnComplete();
        }
    }

    public virtual void OnComplete()
    {
        _moving = false;
        _timing = 0;
        if (_param.CompleteCallback != null)
        {
            _param.CompleteCallback.Invoke();
            _param.CompleteCallback = null;
        }
    }
}

public class MoveParamBase
{
    [HideInInspector]

    public GameObject MoveObject;
    
    [HideInInspector]
    public Vector3 EndPoint;

    [HideInInspector]
    public Vector3 StartPoint;

    [HideInInspector]
    public Action CompleteCallback;

    public bool GetEndPointSuccess;

    [SerializeField]
    [Header("速度，优先取表值")]
    public float Speed = 10;
    
    [SerializeField]
    [Header("速度，优先使用这里的值")]
    public MoveBehaviorType MoveBehaviorType = MoveBehaviorType.MoveStraight;
}
