/*
 * Runs one current state plus an optional global state for an owner of type T. OnUpdate and
 * OnLateUpdate tick the global state first, then the current one. ChangeState does the
 * exit-then-enter handoff and records the previous state, and OnMessage reaches only the current
 * state.
 */
using UnityEngine;

public class StateMachine<T>
{
    //持有状态机的引用
    private T m_Owner;

    /// <summary>
    /// 全局状态
    /// </summary>
    private IState<T> m_GlobalState;
    /// <summary>
    /// 当前状态
    /// </summary>
    private IState<T> m_CurrentState;
    /// <summary>
    /// 前一个状态
    /// </summary>
    private IState<T> m_PreviousState;
    /// <summary>
    /// 将要切换的状态
    /// </summary>
    private IState<T> m_WillState;

    public StateMachine(T t)
    {
        m_Owner = t;
    }

    public IState<T> GlobalState
    {
        get
        {
            return m_GlobalState;
        }
        set
        {
            m_GlobalState = value;
        }
    }

    public IState<T> CurrentState
    {
        get
        {
            return m_CurrentState;
        }
        // Setting CurrentState directly skips OnExit and OnEnter; only ChangeState runs them.
        set
        {
            m_CurrentState = value;
        }
    }

    public IState<T> PreviousState
    {
        get
        {
            return m_PreviousState;
        }
        set {
            m_PreviousState = value;
        }
    }

    public IState<T> WillState
    {
        get
        {
            return m_WillState;
        }
        set
        {
            m_WillState = value;
        }
    }

    /// <summary>
    /// 状态机的执行
    /// </summary>
    public void OnUpdate()
    {
        if (m_GlobalState != null)
            m_GlobalState.OnUpdate();
        if (m_CurrentState != null)
            m_CurrentState.OnUpdate();
    }

    public void OnLateUpdate()
    {
        if (m_GlobalState != null)
            m_GlobalState.OnLateUpdate();
        if (m_CurrentState != null)
            m_CurrentState.OnLateUpdate();
    }

    /// <summary>
    /// 状态切换时执行
    /// </summary>
    public void ChangeState(IState<T> newState)
    {
        // A null target is logged and ignored, and the current state keeps running.
        if (newState == null)
        {
            RENMERIODebuger.LogError("newState为空");
            return;
        }
        // PreviousState and WillState are set before OnExit, so the leaving state can read both,
        // and WillState is cleared once the new state has entered. Passing the current state again
        // exits and re-enters it.
        PreviousState = CurrentState;
        WillState = newState;
        if (CurrentState != null)
            CurrentState.OnExit();
        CurrentState = newState;
        CurrentState.OnEnter(m_Owner);
        WillState = null;
    }

    /// <summary>
    /// 发送带参数的消息
    /// </summary>
    public void OnMessage(object msg)
    {
        if (CurrentState != null)
            CurrentState.OnMessage(msg);
    }

}
