/*
 * Hides the inner card while it waits before battle. ClickNoPoolObject reports failure to the
 * owner, and ClickErrorArea does nothing.
 */
using UnityEngine;

public class BattleCardPreBattleState : BattleCardStateBase
{
    public BattleCardPreBattleState()
    {

    }

    public override BattleCardStateType StateType
    {
        get { return BattleCardStateType.PreBattle; }
    }

    public override void OnEnter(BattleCardItem t)
    {
        base.OnEnter(t);
        m_Owner.OneCardItem.gameObject.SetActive(false);
       
    }


    protected override void OnExecute()
    {
        base.OnExecute();
     
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public void ClickNoPoolObject()
    {
        m_Owner.PreBattleFailed();
    }

    public void ClickErrorArea()
    {
    }
}
