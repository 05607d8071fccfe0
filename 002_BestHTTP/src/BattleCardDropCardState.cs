/*
 * Discards a card. On entry it clears the drawing flag, stops the card's tweens, disables its
 * collider and plays the burst effect. When that effect calls back, the card is hidden and
 * DropOverCallback fires once. Exit restores the collider.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 丢卡状态
/// </summary>

public class BattleCardDropCardState : BattleCardStateBase
{
    public Action<BattleCardItem> DropOverCallback;
    public BattleCardDropCardState()
    {

    }
    /// <summary>
    /// 状态类型
    /// </summary>
    public override BattleCardStateType StateType
    {
        get { return BattleCardStateType.DropCard; }
    }
    /// <summary>
    /// 进入状态的回调
    /// </summary>
    /// <param name="t"></param>
    public override void OnEnter(BattleCardItem t)
    {
        base.OnEnter(t);
        m_Owner.DrawingCard = false;
        m_Owner.OneCardItem.transform.DOKill();
        m_Owner.SetBoxColliderEnable(false);
        m_Owner.OneCardItem.ShowBaoPai(() =>
        {
            m_Owner.OneCardItem.gameObject.SetActive(false);
            if (DropOverCallback != null)
            {
                DropOverCallback(m_Owner);
                // Cleared after the call so a later completion does not repeat it.
                DropOverCallback = null;
            }
        }, m_Owner.Manager.transform);
    }

    /// <summary>
    /// 退出状态的回调
    /// </summary>
    public override void OnExit()
    {
        base.OnExit();
        m_Owner.SetBoxColliderEnable(true);
    }
}
