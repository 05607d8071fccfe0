/// <summary>
/// Base for opponent card states: each state update calls OnExecute for subclasses to override, and
/// StateType defaults to None.
/// </summary>
public class BattleOppoCardStateBase : StateBase<BattleOppoCardItem>
{
    public virtual BattleOppoCardStateType StateType
    {
        get
        {
            return BattleOppoCardStateType.None;
        }
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        this.OnExecute();
    }

    protected virtual void OnExecute()
    {

    }
}
