/*
 * Plays the draw animation for a card. On entry the card is shown and marked as drawing. It is
 * placed at the recorded hand pose for the local player, or at a fixed spot if none exists. It is
 * then passed to the draw root and reset, turned about y, with its collider and use effect off.
 * When OnDrawEnd is called, the card moves under the manager, and the next update fires
 * OverCallback once and clears it. Exit turns the collider back on.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


//卡牌抽卡状态
/// <summary>
/// 抽卡状态
/// </summary>
public class BattleCardDrawCardState : BattleCardStateBase
{
    private bool _complete;
    private float _completeTiming;
    private Transform _oldParent;
    public BattleCardDrawCardState()
    {

    }
    /// <summary>
    /// 状态类型
    /// </summary>
    public override BattleCardStateType StateType
    {
        get { return BattleCardStateType.DrawCard; }
    }
    /// <summary>
    /// 进入状态的回调
    /// </summary>
    /// <param name="t"></param>
    public override void OnEnter(BattleCardItem t)
    {
        base.OnEnter(t);
        m_Owner.DrawingCard = true;
        m_Owner.OneCardItem.gameObject.SetActive(true);
        m_Owner.OneCardItem.transform.DOKill();
        _complete = false;
        _completeTiming = 0;
        _oldParent = null;
        Messenger.Broadcast<uint>(MSG_UI.NOTIFY_CARD_HERP_DRAW_CARD.ToString(), Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
        // The card takes the recorded parent's local pose and is then moved to the draw root;
        // SetParent keeps world values by default, so the card starts where that pose was.
        if (Singleton<ProxyBattle>.Instance.CardInHerpInfoWhenDraw.ContainsKey(Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id))
        {
            _oldParent = m_Owner.OneCardItem.transform.parent;
            m_Owner.OneCardItem.transform.SetParent(Singleton<ProxyBattle>.Instance.CardInHerpInfoWhenDraw[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].Parent);
            m_Owner.OneCardItem.transform.localPosition = Singleton<ProxyBattle>.Instance.CardInHerpInfoWhenDraw[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].LocalPos;
            m_Owner.OneCardItem.transform.localEulerAngles = Singleton<ProxyBattle>.Instance.CardInHerpInfoWhenDraw[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].LocalRot;
            m_Owner.OneCardItem.transform.localScale = Singleton<ProxyBattle>.Instance.CardInHerpInfoWhenDraw[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].LocalScale;
            m_Owner.OneCardItem.transform.SetParent(m_Owner.Manager.CardDrawRootRoot.transform);
        }
        else
        {
            // Without a recorded pose, the card starts at a fixed local point with zero scale.
            m_Owner.OneCardItem.transform.localPosition = new Vector3(-350, 315, 0);
            m_Owner.OneCardItem.transform.localScale = new Vector3(0, 0, 0);
            m_Owner.OneCardItem.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        }

        // These local values are applied after PlayDraw returns, so they are relative to whatever
        // parent the card has at that point.
        m_Owner.Manager.CardDrawRoot.PlayDraw(m_Owner);
        m_Owner.OneCardItem.transform.localScale = Vector3.one;
        m_Owner.OneCardItem.transform.localPosition = Vector3.zero;
        m_Owner.OneCardItem.transform.localEulerAngles = new Vector3(0.0f, -180.0f, 0.0f);
        m_Owner.SetCanUseCardFxActive(false);
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_zhandouchoupai");
        m_Owner.SetBoxColliderEnable(false);
    }
    /// <summary>
    /// 退出状态的回调
    /// </summary>
    public override void OnExit()
    {
        base.OnExit();
        m_Owner.SetBoxColliderEnable(true);
    }
    /// <summary>
    /// 状态执行回调
    /// </summary>
    protected override void OnExecute()
    {
        base.OnExecute();
        if (_complete)
        {
            _completeTiming += Time.deltaTime;
        }

        // The callback fires on the first update after OnDrawEnd and is cleared, so a later
        // completion without a new callback does nothing.
        if (_complete)
        {
            _complete = false;
            if (OverCallback != null)
            {
                OverCallback(m_Owner);
                OverCallback = null;
            }
        }
    }

    /// <summary>
    /// Only flags completion, so the callback runs from the state's update rather than from the
    /// caller.
    /// </summary>
    public void OnDrawEnd()
    {
        m_Owner.OneCardItem.transform.SetParent(m_Owner.Manager.transform);
        _complete = true;
    }
}
