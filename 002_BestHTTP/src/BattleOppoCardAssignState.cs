/*
 * Assign and Use states for an opponent card. Each one reports its state type and passes enter and
 * exit to the base state. They add no animation and start no transitions, so the card stays in
 * them until something calls ChangeState.
 */
using DG.Tweening;
using UnityEngine;

public class BattleOppoCardAssignState : BattleOppoCardStateBase
{
    public override BattleOppoCardStateType StateType
    {
        get
        {
            return BattleOppoCardStateType.Assign;
        }
    }

    public override void OnEnter(BattleOppoCardItem t)
    {
        base.OnEnter(t);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}

/// <summary>
/// Use state: like Assign, it adds nothing beyond the base enter and exit.
/// </summary>
public class BattleOppoCardUseState : BattleOppoCardStateBase
{
    public override BattleOppoCardStateType StateType
    {
        get
        {
            return BattleOppoCardStateType.Use;
        }
    }

    public override void OnEnter(BattleOppoCardItem t)
    {
        base.OnEnter(t);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
