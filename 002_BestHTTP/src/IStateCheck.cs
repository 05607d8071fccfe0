/*
 * Looks up the transitions for a state kind and switches to a new state.
 */
using System.Collections.Generic;

public interface IStateCheck<T, TEnum>
{
    List<Transition<T>> GetTransList(TEnum stateType);

    void ChangeState(IState<T> newState);
}
