/*
 * Base behaviour that FxBase creates on each OnInit. Init stores the effect, the move type and the
 * optional move parameters; Trigger resets the timer; Update adds frame time to _timing.
 */
using UnityEngine;

public class FxBehaviourBase
{
    protected bool _trigger;
    protected FxBase _fx;
    protected float _timing;
    protected MoveBehaviorType _moveBehaviorType;
    protected MoveParamMono _moveParamMono;

    public virtual void Init(FxBase fx, MoveBehaviorType moveBehaviorType, MoveParamMono moveParamMono)
    {
        _fx = fx;
        _trigger = false;
        _timing = 0;
        _moveBehaviorType = moveBehaviorType;
        _moveParamMono = moveParamMono;
    }

    /// <summary>
    /// 触发
    /// </summary>
    public virtual void Trigger()
    {
        _timing = 0;
    }

    /// <summary>
    /// 结束
    /// </summary>
    public virtual void End()
    {
    }

    public virtual void Update()
    {
        // While _trigger is true the timer stops. Init sets it back to false.
        if (_trigger)
        {
            return;
        }

        _timing += Time.deltaTime;
    }

    /// <summary>
    /// 预攻击T时机
    /// </summary>
    public virtual void OnPreAttack()
    {

    }

    /// <summary>
    /// 攻击逻辑
    /// </summary>
    public virtual void OnAttack()
    {

    }
}
