using UnityEngine;

/// <summary>
/// Base state with a timer, sg, in seconds since entry, driven by Time.deltaTime.
/// </summary>
public class StateBase<T> : IState<T>
{
    protected T m_Owner;

    //状态计时器，进入和退出状态时清零
    protected float sg;

    public virtual void OnEnter(T t)//进入状态事件
    {
        m_Owner = t;
        sg = 0;
    }

    public virtual void OnExit()  //退出状态事件
    {
        sg = 0;
    }

    public virtual void OnMessage(object objVal)
    {

    }

    public virtual void OnUpdate()
    {
        sg += Time.deltaTime;    
    }

    public virtual void OnLateUpdate()
    {
    }
}
