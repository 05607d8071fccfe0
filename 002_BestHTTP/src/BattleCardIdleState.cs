/*
 * Returns a card to its slot in the hand. On entry the holder tweens to its slot x, and an idle
 * marker is placed at that slot. _onParentMove then tweens the inner card's scale, position and
 * rotation back, taking distance divided by speed. When the move ends, the card is marked complete
 * and re-enabled, and a message is broadcast. If the curl-up flag changes before then, the return
 * restarts with the new scale.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


//卡牌站立状态
/// <summary>
/// 站立状态
/// </summary>
public class BattleCardIdleState : BattleCardStateBase
{
    /// <summary>
    /// Set only by the return tween's completion; cleared on entry and exit.
    /// </summary>
    public bool IdleComplete;
    private float _time;
    /// <summary>
    /// Curl-up value used by the last return tween; compared each update to detect a change.
    /// </summary>
    bool _excuteCurlUp;
    public BattleCardIdleState()
    {

    }
    /// <summary>
    /// 状态类型
    /// </summary>
    public override BattleCardStateType StateType
    {
        get { return BattleCardStateType.Idle; }
    }
    /// <summary>
    /// 进入状态的回调
    /// </summary>
    /// <param name="t"></param>
    public override void OnEnter(BattleCardItem t)
    {
        base.OnEnter(t);
        IdleComplete = false;
        m_Owner.Manager.ResetCardPosX();
        m_Owner.OneCardItem.gameObject.SetActive(true);
        m_Owner.UpdateCanUseCardFxDisplay();
        TimerManager.Instance.Stop(m_Owner.DestShowTimeIndex);
        m_Owner.OneCardItem.ShowSkillsDesc(false, true, null);
        for (int i = 0; i < m_Owner.DragAreas.Count; i++)
        {
            m_Owner.DragAreas[i].gameObject.SetActive(false);
        }
        m_Owner.transform.DOKill();
        m_Owner.transform.DOLocalMove(new Vector3(m_Owner.Manager.DstPoss[m_Owner.CardPos], 0, 0), 0.2f);
        // The marker is placed beside the holder so its world position can be the target for a
        // card not yet under RootTrans.
        m_Owner.IdlePosTrans.transform.SetParent(m_Owner.transform.parent);
        m_Owner.IdlePosTrans.transform.localPosition = new Vector3(m_Owner.Manager.DstPoss[m_Owner.CardPos], 0, 0);
		_onParentMove();
    }
    public void _onParentMove()
	{
        if (m_Owner.OneCardItem.transform.parent != m_Owner.RootTrans)
        {
            // Duration is distance over speed: a card 300 units away at speed 1500 takes 0.2
            // seconds. Under another parent, world positions are compared; otherwise the local
            // offset is used.
            _time = Vector2.Distance(m_Owner.transform.position, m_Owner.OneCardItem.transform.position) / GameConfig.Instance.BattleCardOperateDisplayData.CardToIdleSpeed;
        }
        else
        {
            _time = Vector2.Distance(m_Owner.OneCardItem.transform.localPosition, Vector3.zero) / GameConfig.Instance.BattleCardOperateDisplayData.CardToIdleSpeed;
        }

        m_Owner.OneCardItem.transform.DOKill();
        float sacle = 1.0f;
        _excuteCurlUp = m_Owner.CurlUp;
        // When curled up, a card not yet under RootTrans gets both factors multiplied, such as 0.8
        // * 0.5 = 0.4, while a card already under it gets only the idle curl-up factor.
        if (m_Owner.CurlUp)
        {
            if (m_Owner.OneCardItem.transform.parent != m_Owner.RootTrans)
            {
                sacle = GameConfig.Instance.BattleCardOperateDisplayData.Idle_CurlUp_Scale * GameConfig.Instance.BattleCardOperateDisplayData.CurlUp_Scale;
            }
            else
            {
                sacle = GameConfig.Instance.BattleCardOperateDisplayData.Idle_CurlUp_Scale;
            }
        }
        else
        {   
            sacle = GameConfig.Instance.BattleCardOperateDisplayData.Idle_Scale;
        }
        m_Owner.OneCardItem.transform.DOScale(new Vector3(sacle, sacle, sacle), _time);

        if (m_Owner.OneCardItem.transform.parent == m_Owner.RootTrans)
        {
            m_Owner.OneCardItem.transform.DOLocalMove(Vector3.zero, _time).OnComplete(() =>
            {
                m_Owner.SetPropertyDisplay(true);
                IdleComplete = true;
                m_Owner.DrawingCard = false;
                m_Owner.SetCanUseCardFxActive(true);
                Messenger.Broadcast<BattleCard>(MSG_UI.BATTLE_CARD_IDLE_COMPLETE.ToString(), m_Owner.BattleCard);
            });
        }
        else
        {
            // The card flies to the marker's world position and is only moved under RootTrans when
            // it arrives.
            m_Owner.OneCardItem.transform.DOMove(m_Owner.IdlePosTrans.transform.position, _time).OnComplete(() =>
            {
                m_Owner.SetPropertyDisplay(true);
                IdleComplete = true;
                m_Owner.DrawingCard = false;
                m_Owner.OneCardItem.transform.SetParent(m_Owner.RootTrans);
                m_Owner.SetCanUseCardFxActive(true);
                Messenger.Broadcast<BattleCard>(MSG_UI.BATTLE_CARD_IDLE_COMPLETE.ToString(), m_Owner.BattleCard);
            });
        }

        m_Owner.OneCardItem.transform.DORotate(Vector3.zero, _time);
	}
    /// <summary>
    /// 状态执行回调
    /// </summary>
    protected override void OnExecute()
    {
        base.OnExecute();

        // Restarting kills the running tweens and recomputes the duration from the card's current
        // distance.
        if (!IdleComplete && _excuteCurlUp != m_Owner.CurlUp)
        {
            _onParentMove();   
        }
    }
    /// <summary>
    /// 退出状态的回调
    /// </summary>
    public override void OnExit()
    {
        // Re-entering this same state keeps the property display on.
        if (m_Owner.m_StateMachine.WillState != this)
        {
            m_Owner.SetPropertyDisplay(false);
        }
        base.OnExit();
        IdleComplete = false;
        m_Owner.IdlePosTrans.transform.SetParent(m_Owner.transform);
    }

    public void OnCurlUp()
    {
    }
}
