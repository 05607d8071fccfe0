/*
 * Shared base for the card states. Each update first runs the base state update, then the state's
 * own OnExecute hook.
 */
using System;
using UnityEngine;

public class BattleCardStateBase : StateBase<BattleCardItem>
{
    public Action<BattleCardItem> OverCallback;
    public object ExtParam;
    public BattleCardStateBase()
    {

    }
    public virtual BattleCardStateType StateType
    {
        get { return BattleCardStateType.None; }
    }


    public override void OnUpdate()
    {
        base.OnUpdate();
        OnExecute();
    }
    /// <summary>
    /// 状态执行
    /// </summary>
    protected virtual void OnExecute()
    {
     
    }
}
