/// <summary>
/// Appear state for an opponent card that does no work of its own: entering it switches the owner
/// straight to the Idle state.
/// </summary>
public class BattleOppoCardAppearState : BattleOppoCardStateBase
{
    public override BattleOppoCardStateType StateType
    {
        get
        {
            return BattleOppoCardStateType.Appear;
        }
    }

    public override void OnEnter(BattleOppoCardItem t)
    {
        base.OnEnter(t);
        this.m_Owner.ChangeState(BattleOppoCardStateType.Idle);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
