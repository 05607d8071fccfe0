/*
 * In the deploy state the inner card's box collider is turned off, and it is turned back on when
 * the state is left. Both steps are skipped when no collider is set.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


//卡牌部署状态
public class BattleCardAssignState : BattleCardStateBase
{
    public BattleCardAssignState()
    {

    }

    public override BattleCardStateType StateType
    {
        get { return BattleCardStateType.Assign; }
    }

    public override void OnEnter(BattleCardItem t)
    {
        base.OnEnter(t);

        if (m_Owner.OneCardItem.BoxCollider != null)
            {
            m_Owner.OneCardItem.BoxCollider.enabled = false;
            }
    }

    public override void OnExit()
    {
        base.OnExit();
        if (m_Owner.OneCardItem.BoxCollider != null)
            {
                m_Owner.OneCardItem.BoxCollider.enabled = true;
            }
    }
}
