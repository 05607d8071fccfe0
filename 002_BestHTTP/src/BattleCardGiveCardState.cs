/*
 * Shows a card being given to the player. On entry the card is moved under the manager, shrunk,
 * made transparent, and ExtParam is cleared. On the first update, a GiveCardData in ExtParam sets
 * the card's position and effect name. A one-second fade-in then starts and the effect is spawned
 * on the card. When the fade ends, OverCallback fires once and is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//卡牌给卡状态
/// <summary>
/// 给卡状态数据
/// </summary>
public struct GiveCardData
{
    //给卡的位置
    public Vector3 Pos;
    //给卡表现
    public string GiveCardFx;

    public GiveCardData(Vector3 pos, string giveCardFx)
    {
        this.Pos = pos;
        this.GiveCardFx = giveCardFx;
    }
}
/// <summary>
/// 给卡状态
/// </summary>
public class BattleCardGiveCardState : BattleCardStateBase
{
    public BattleCardGiveCardState()
    {

    }
    /// <summary>
    /// 状态类型
    /// </summary>
    public override BattleCardStateType StateType
    {
        get { return BattleCardStateType.GiveCard; }
    }
    /// <summary>
    /// 进入状态的回调
    /// </summary>
    /// <param name="t"></param>
    public override void OnEnter(BattleCardItem t)
    {
        base.OnEnter(t);
        m_Owner.DrawingCard = true;
        m_Owner.OneCardItem.transform.SetParent(m_Owner.Manager.transform);
        // Because ExtParam is cleared here, a GiveCardData must be assigned after entry and before
        // the first update to take effect.
        this.ExtParam = null;
        m_Owner.OneCardItem.gameObject.SetActive(true);
        m_Owner.OneCardItem.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        m_Owner.OneCardItem.transform.localPosition = Vector3.zero;
        m_Owner.OneCardItem.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        m_Owner.OneCardItem.CanvasGroup.alpha = 0;
        _execute = false;
    }
    /// <summary>
    /// 退出状态的回调
    /// </summary>
    public override void OnExit()
    {
        base.OnExit();
    }
    private bool _execute = false;

    private GiveCardData _giveCardData;
    /// <summary>
    /// 状态执行回调
    /// </summary>
    protected override void OnExecute()
    {
        base.OnExecute();

        if (!_execute)
        {
            // Without ExtParam the card stays at the local origin, and the effect name kept from
            // the previous give, if any, is reused.
            if (ExtParam != null)
            {
                _giveCardData = (GiveCardData)ExtParam;
                m_Owner.OneCardItem.transform.position = new Vector3(_giveCardData.Pos.x, _giveCardData.Pos.y, 0.0f);
            }
            m_Owner.OneCardItem.CanvasGroup.DOFade(1, 1.0f).OnComplete(OnGiveEnd);
            FxUtilData fxUtilData = new FxUtilData();
            fxUtilData.FxType = FxType.Normal;
            fxUtilData.ParentTrans = m_Owner.OneCardItem.transform;
            fxUtilData.Pos = Vector3.zero;
            fxUtilData.space = Space.Self;
            FxBase exampleFx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(_giveCardData.GiveCardFx, fxUtilData) as FxBase;
            _execute = true;
        }
    }

    public void OnGiveEnd()
    {
        if (OverCallback != null)
        {
            OverCallback(m_Owner);
            OverCallback = null;
        }
    }
}
