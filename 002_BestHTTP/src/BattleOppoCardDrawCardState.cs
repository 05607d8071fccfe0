/*
 * Plays an opponent card's draw animation and reports when it ends. OnEnter resets the flags and
 * hides the card back. The first OnExecute after that shows the back again, then either hands the
 * card to the panel's PlayDrop or tweens it from the deck pose to the next pose. Tween completion
 * sets _complete, and the next update calls DrawOverCallback once. On the drop path the owner item
 * forwards OnDropAnimEnd, which calls the same callback.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class BattleOppoCardDrawCardState : BattleOppoCardStateBase
{
    /// <summary>
    /// Called with the owner when the draw finishes, then cleared, so a later completion in the
    /// same entry does not call it again.
    /// </summary>
    public Action<BattleOppoCardItem> DrawOverCallback;

    private bool _complete;
    private float _completeTiming;
    /// <summary>
    /// Picks the path on the first execute: Drop lets the panel play its drop animation, and any
    /// other value runs the tweened fly-in.
    /// </summary>
    public DrawBattleCardType DrawType;
    /// <summary>
    /// Set after the first OnExecute so the animation starts once per entry; OnEnter resets it.
    /// </summary>
    private bool _startExecute;
    private float _t;
    /// <summary>
    /// Local poses for the tweens: the card starts small and tilted (scale 0.09, -145 degrees) and
    /// ends upright at scale 0.216.
    /// </summary>
    private Vector3 _move0Pos = new Vector3(324, -64, 0);
    private Vector3 _move0Rot = new Vector3(0, 0, -145);
    private Vector3 _move0Scale = new Vector3(0.09f, 0.09f, 0.09f);
    private Vector3 _move1Pos = new Vector3(230, -64, 0);
    private Vector3 _move1Rot = new Vector3(0, 0, -90);
    private Vector3 _move1Scale = new Vector3(0.09f, 0.09f, 0.09f);
    private Vector3 _move2Pos = new Vector3(4, -203, 0);
    private Vector3 _move2Rot = new Vector3(0, 0, 0);
    private Vector3 _move2Scale = new Vector3(0.216f, 0.216f, 0.216f);

    public override BattleOppoCardStateType StateType
    {
        get
        {
            return BattleOppoCardStateType.DrawCard;
        }
    }

    public override void OnEnter(BattleOppoCardItem t)
    {
        base.OnEnter(t);
        _complete = false;
        _completeTiming = 0;

        // The back stays hidden between entering and the first update, when the animation actually
        // starts.
        this.m_Owner.CardBackObj.gameObject.SetActive(false);

        _startExecute = false;
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    protected override void OnExecute()
    {
        base.OnExecute();

        if (_startExecute == false)
        {
            if (DrawType == DrawBattleCardType.Drop)
            {
                m_Owner.CardBackObj.gameObject.SetActive(true);
                m_Owner.Manager.PlayDrop(m_Owner);
            }
            else
            {
                m_Owner.CardBackObj.gameObject.SetActive(true);
                _move0();
            }
            _startExecute = true;
        }

        if (_complete == true)
        {
            _completeTiming += Time.deltaTime;
        }

        // Completion is acted on in the update after the tween's OnComplete, so the callback runs
        // from the state update and not from inside the tween.
        if (_complete == true)
        {
            _complete = false;

            if (DrawOverCallback != null)
            {
                DrawOverCallback(m_Owner);
                DrawOverCallback = null;
            }
        }
    }

    /// <summary>
    /// Completion for the drop path, forwarded by the owner item when its drop animation ends; it
    /// fires and clears the same callback as the tween path.
    /// </summary>
    public void OnDropAnimEnd()
    {
        _complete = false;
        if (DrawOverCallback != null)
        {
            DrawOverCallback(m_Owner);
            DrawOverCallback = null;
        }
    }

    void _move0()
    {
        // Duration is distance over speed: from (324,-64) to (230,-64) is 94 units, so a speed of
        // 940 gives 0.1 s.
        _t = Vector2.Distance(_move1Pos, _move0Pos) / GameConfig.Instance.BattleCardOperateDisplayData.Draw_OppoDragSpeed;

        m_Owner.transform.localPosition = _move0Pos;
        m_Owner.transform.localEulerAngles = _move0Rot;
        m_Owner.transform.localScale = _move0Scale;

        // Stops earlier tweens on the transform so they do not fight the new ones; false means the
        // killed tweens do not jump to their end.
        m_Owner.transform.DOKill(false);
        // Only the move tween flags completion; rotation and scale use the same duration and ease,
        // so all three finish together.
        m_Owner.transform.DOLocalMove(_move1Pos, _t, false).SetEase(Ease.Linear).OnComplete(() =>
        {
            _complete = true;
        });
        m_Owner.transform.DOLocalRotate(_move1Rot, _t, RotateMode.Fast).SetEase(Ease.Linear);
        m_Owner.transform.DOScale(_move1Scale, _t).SetEase(Ease.Linear);
    }

    void _move1()
    {
        // Measured from the current local position, so the card moves at the configured speed from
        // wherever it is.
        _t = Vector2.Distance(_move2Pos, m_Owner.transform.localPosition) / GameConfig.Instance.BattleCardOperateDisplayData.Draw_OppoDragSpeed;

        m_Owner.transform.DOKill(false);
        m_Owner.transform.DOLocalMove(_move2Pos, _t, false).SetEase(Ease.Linear).OnComplete(() =>
        {
            _complete = true;
        });
        m_Owner.transform.DOLocalRotate(_move2Rot, _t, RotateMode.Fast).SetEase(Ease.Linear);
        m_Owner.transform.DOScale(_move2Scale, _t).SetEase(Ease.Linear);
    }
}
