/*
 * Pairs a predicate over the owner with the state to enter when it is true;
 * StateCheckBase.CheckTransition calls Check and, on true, passes TargetState to the owner.
 */
using System;  
  
/// <summary>  
/// 状态跳转类   
/// </summary>  
public class Transition<T>
{  
    //触发跳转的目标状态   
    private IState<T> m_TargetState;
    private Predicate<T> m_CheckCondition;
    /// <summary>  
    /// 构造判断是否跳转函数和目标状态函数  
    /// </summary>  
    /// <param name="condition">是否进行跳转的委托</param>  
    /// <param name="targetState">目标状态值</param>  
    public Transition (Predicate<T> condition,IState <T> targetState){
        m_CheckCondition = condition;
        m_TargetState = targetState;
    }

    public IState<T> TargetState{
        get{
            return m_TargetState;
        }
    }

    public bool Check(T  t){
        return m_CheckCondition(t);
    }
}
