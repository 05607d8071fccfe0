/*
 * Base for states whose exits come from a transition table held by the owner. OnUpdate and
 * OnLateUpdate forward to the overridable OnExecute and OnLateExecute hooks. CheckTransition,
 * which the base update does not call, asks the owner for the transitions of this StateType and
 * switches to the first whose predicate holds.
 */
using System.Collections.Generic;

public class StateCheckBase<T, TEnum> : IState<T> where T : IStateCheck<T, TEnum>
{
    protected T m_Owner;

    /// <summary>
    /// 状态类型
    /// </summary>
    public virtual TEnum StateType
    {
        get;
        set;
    }



    public virtual void OnEnter(T t)//进入状态事件
    {
        m_Owner = t;
    }

    public virtual void OnUpdate()
    {
        OnExecute();
    }

    public virtual void OnLateUpdate()
    {
        OnLateExecute();
    }

    protected virtual void OnExecute()
    {

    }

    protected virtual void OnLateExecute()
    {

    }

    protected virtual bool CheckTransition()
    {
        // Needs OnEnter to have set m_Owner. List order is priority, and a null list or no match
        // leaves the state unchanged.
        List<Transition<T>> transList = m_Owner.GetTransList(StateType);
        if(transList == null)
        {
            return false;   
        }
        for (int i = 0,len = transList.Count; i < len; i++)
        {
            Transition<T> trans = transList[i];
            if (trans.Check(m_Owner))
            {
                m_Owner.ChangeState(trans.TargetState);
                return true;
            }
        }
        return false;
    }

    public virtual void OnExit()  //退出状态事件
    {

    }

    public virtual void OnMessage(object objVal)
    {

    }

}
