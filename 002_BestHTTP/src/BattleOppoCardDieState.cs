/*
 * Die state for an opponent card; it reports its type and adds nothing to the base state's enter
 * and exit handling.
 */
using DG.Tweening;

public class BattleOppoCardDieState : BattleOppoCardStateBase
{
    public override BattleOppoCardStateType StateType
    {
        get
        {
            return BattleOppoCardStateType.Die;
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
