/*
 * Places a card at its appear slot when it enters the appear state. The holder moves to the panel
 * position picked by the card's slot index, the inner card's tweens, offset, scale and rotation
 * are reset, and then a flip starts. Exit only defers to the base state.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


//卡牌出场状态
public class BattleCardAppearState : BattleCardStateBase
{
    public BattleCardAppearState()
    {
    }

    public override BattleCardStateType StateType
    {
        get { return BattleCardStateType.Appear; }
    }

    public override void OnEnter(BattleCardItem t)
    {
        base.OnEnter(t);
        Transform cardRootTrans = m_Owner.RootTrans.transform.parent;

        Transform appearPosTrans = m_Owner.Manager.Manager.BattleChangePanel.GetPosTrans(m_Owner.CardPos);
        m_Owner.transform.position = appearPosTrans.position;
        // Running tweens on the inner card are killed first so they cannot overwrite the values
        // set below.
        m_Owner.OneCardItem.transform.DOKill();
        m_Owner.OneCardItem.transform.localPosition = Vector3.zero;
        m_Owner.OneCardItem.transform.localScale = new Vector3(GameConfig.Instance.BattleCardOperateDisplayData.Appear_Scale, GameConfig.Instance.BattleCardOperateDisplayData.Appear_Scale, GameConfig.Instance.BattleCardOperateDisplayData.Appear_Scale);
        m_Owner.OneCardItem.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        m_Owner.FlipCard(new Vector3(0, 0, -15), true, null, null);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
