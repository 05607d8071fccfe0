/*
 * Drop state for an opponent card: entering it stops any tweens on the card. OnDropEnd is
 * forwarded by the item when its reveal effect ends, and it calls DropOverCallback once and clears
 * it.
 */
using DG.Tweening;
using System;

public class BattleOppoCardDropCardState : BattleOppoCardStateBase
{
    public Action<BattleOppoCardItem> DropOverCallback;

    public override BattleOppoCardStateType StateType
    {
        get
        {
            return BattleOppoCardStateType.DropCard;
        }
    }

    public override void OnEnter(BattleOppoCardItem t)
    {
        base.OnEnter(t);

        m_Owner.transform.DOKill(false);
    }

    public void OnDropEnd()
    {
        if (DropOverCallback != null)
        {
            DropOverCallback(m_Owner);
            DropOverCallback = null;
        }
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
