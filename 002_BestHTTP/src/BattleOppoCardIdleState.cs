/*
 * Idle state that slides an opponent card into its hand slot. On enter it tweens scale, position
 * and rotation toward the slot the panel gives for CardPos. IdleComplete turns true when the move
 * ends or a time limit passes.
 */
using DG.Tweening;
using MSG;
using UnityEngine;

public class BattleOppoCardIdleState : BattleOppoCardStateBase
{
   
    public bool IdleComplete;
    float _t;
    Vector3 _dstPos;
    float _timing;

    public override BattleOppoCardStateType StateType
    {
        get
        {
            return BattleOppoCardStateType.Idle;
        }
    }

    public override void OnEnter(BattleOppoCardItem t)
    {
        _timing = 0;
        base.OnEnter(t);

        m_Owner.transform.DOKill(false);

        IdleComplete = false;

        // Target x is the panel's slot coordinate for CardPos, y is GetPosY of that x, and z is
        // the slot index itself.
        _dstPos = new Vector3(m_Owner.Manager.Poss[m_Owner.CardPos], m_Owner.Manager.GetPosY(m_Owner.Manager.Poss[m_Owner.CardPos]), m_Owner.CardPos);
        // Duration uses the same drag speed as the draw state, so the card keeps one speed from
        // deck to hand.
        _t = Vector2.Distance(m_Owner.transform.localPosition, _dstPos) / GameConfig.Instance.BattleCardOperateDisplayData.Draw_OppoDragSpeed;

        m_Owner.transform.DOScale(new Vector3(0.18f, 0.18f, 0.18f), _t);
        m_Owner.transform.DOLocalMove(new Vector3(m_Owner.Manager.Poss[m_Owner.CardPos], m_Owner.Manager.GetPosY(m_Owner.Manager.Poss[m_Owner.CardPos]), m_Owner.CardPos), _t, false).OnComplete(() =>
        {
            IdleComplete = true;
        });
        m_Owner.transform.DOLocalRotate(new Vector3(0, 0, 0), _t, RotateMode.Fast);
    }

    protected override void OnExecute()
    {
        base.OnExecute();

        _timing += Time.deltaTime;

        if (IdleComplete == false)
        {
            // Marks completion without waiting for the tween: after the computed duration or after
            // one second, whichever comes first. For example, a 2.5 s move counts as done at 1 s.
            if (_timing >= _t || _timing >= 1)
            {
                IdleComplete = true;
                _timing = 0;
            }
        }
    }

    public override void OnExit()
    {
        base.OnExit();

        IdleComplete = false;
    }
}
