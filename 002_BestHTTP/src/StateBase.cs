using UnityEngine;

/// <summary>
/// Base state with a timer, m_Timer, in seconds since entry, driven by Time.deltaTime.
/// </summary>
public class StateBase<T> : IState<T>
{
    protected T m_Owner;

    //状态计时器，进入和退出状态时清零
    protected float m_Timer;

    public virtual void OnEnter(T t)//进入状态事件
    {
        m_Owner = t;
        m_Timer = 0;
    }

    public virtual void OnExit()  //退出状态事件
    {
        m_Timer = 0;
    }

    public virtual void OnMessage(object objVal)
    {

    }

    public virtual void OnUpdate()
    {
        m_Timer += Time.deltaTime;    
    }

    public virtual void OnLateUpdate()
    {
    }
}
