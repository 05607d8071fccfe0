/// <summary>
/// A state machine state: entered with a T value, ticked on update and late update, sent messages,
/// and exited.
/// </summary>
public interface IState<T>
{
    void OnEnter(T t);

    void OnUpdate();

    void OnExit();

    void OnMessage(object objVal);

    void OnLateUpdate();
}
