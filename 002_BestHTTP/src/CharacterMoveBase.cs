/*
 * Moves one battle character over the map grid and keeps the grid's occupancy in step with it.
 * Placement can be instant, through Assign or TriggerMove with atSoon, or a walk along a path. In
 * a walk, _triggerMoveNextStep chains itself through ObjMove callbacks, one waypoint at a time.
 * TriggerRepel queues repel requests, and Update drains them one at a time, only while the
 * character is neither walking nor being repelled. Walks and repels pop the character from its old
 * grid, set CurIndex and attach it to the new grid before any tween runs. Rotation is handled with
 * DOTween on RootTrans, and OnRoundStart resets the per-round moved flag.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class CharacterMoveBase
{
    #region 字段
    private ObjMove _objMove;

    /// <summary>
    /// Starts at (-1,-1). Once a move or repel begins, it holds the destination grid index, not the
    /// visual position.
    /// </summary>
    private Vector2Int _curIndex = new Vector2Int(-1,-1);

    private CharacterBase _character;

    /// <summary>
    /// True from the first walk step until the path is empty; while it is set, queued repels wait.
    /// </summary>
    private bool _moving = false;

    /// <summary>
    /// True from StartRepel until its tween completes, so RepelLogic cannot start a second repel on
    /// top of it.
    /// </summary>
    private bool _repeling = false;
    
    /// <summary>
    /// Remaining waypoints of the current walk, consumed from the front.
    /// </summary>
    private List<Vector3> _moveList;

    private System.Action<CharacterBase> _moveEndCallback;

    /// <summary>
    /// One of five parallel queues with one entry per TriggerRepel. The same index across them
    /// describes one repel, so entries must be added and removed together.
    /// </summary>
    private List<Vector3> _repelPosLst = new List<Vector3>();

    private List<Vector2Int> _repelIndexLst = new List<Vector2Int>();

    private List<Action> _repelCallbackLst = new List<Action>();

    private List<Ease> _repelEaseLst = new List<Ease>();

    private List<float> _repelSpeedLst = new List<float>();

    #endregion

    #region 属性

    public ObjMove ObjMove
    {
        get { return _objMove; }
        set { _objMove = value; }
    }

    public Vector2Int CurIndex
    {
        get { return _curIndex; }
        set { _curIndex = value; }
    }

    public bool Moving
    {
        get { return _moving; }
        set { _moving = value; }
    }

    public bool Repeling
    {
        get { return _repeling; }
        set { _repeling = value; }
    }

    #endregion

    #region 公共方法

    /// <summary>
    /// Resets the character's own rotation to zero, then InitRotation sets RootTrans to the initial
    /// battle facing.
    /// </summary>
    public CharacterMoveBase(CharacterBase character, float moveSpeed)
    {
        _character = character;
        _objMove = new ObjMove(moveSpeed, _character.gameObject);
        _repelPosLst.Clear();
        _repelIndexLst.Clear();
        _repelCallbackLst.Clear();
        _repelEaseLst.Clear();
        _repelSpeedLst.Clear();
        _character.transform.localEulerAngles = new Vector3(0, 0, 0);
        InitRotation();
    }

    public void Assign(Vector2Int moveToIndex, System.Action<CharacterBase> moveCallback)
    {
        // Does nothing outside battle, and treats index (0,0) as no target.
        if (!Singleton<BattleManager>.Instance.IsEnterBattle)
        {
            return;
        }
        if ((Vector2)moveToIndex == Vector2.zero)
        {
            return;
        }
        Vector3 toPosition = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetCharPosition(moveToIndex);
        _character.transform.localPosition = toPosition;
        CurIndex = moveToIndex;
        // The map is rebuilt after CurIndex changes. If the grid lookup then returns null, the
        // callback is not invoked.
        Singleton<BattleManager>.Instance.SceneControl.MapControl.RebuildMap(_character);
        var grid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(moveToIndex);
        if (grid == null)
        {
            return;
        }
        grid.OnAttachCharacter(_character);
        if (moveCallback != null)
        {
            moveCallback(_character);
            moveCallback = null;
        }
    }

    /// <summary>
    /// Returns false only when no path is found; instant placement always returns true.
    /// </summary>
    public bool TriggerMove(Vector2Int moveToIndex, System.Action<CharacterBase> moveCallback, bool atSoon = false)
    {
        if (atSoon)
        {
            RENMERIODebuger.LogError("spawn index : " + moveToIndex);
            Vector3 toPosition = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetCharPosition(moveToIndex);
            _character.transform.localPosition = toPosition;
            RENMERIODebuger.LogError("spawn pos : " + toPosition);
            CurIndex = moveToIndex;
            Singleton<BattleManager>.Instance.SceneControl.MapControl.RebuildMap(_character);
            Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(moveToIndex).OnAttachCharacter(_character);
            // Sets isTrigger on every spawn, so the result does not depend on the previous call.
            _character.BoxCollider.isTrigger = true;
            if (moveCallback != null)
            {
                moveCallback(_character);
                moveCallback = null;
            }
            return true;
        }
        Singleton<BattleManager>.Instance.SceneControl.MapControl.RebuildMap(_character);
        // The path starts at CurIndex, so CurIndex must already hold a valid cell before a walk.
        var movelist = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetPathPosition(CurIndex, moveToIndex);
        if (movelist == null || movelist.Count == 0)
        {
            return false;
        }
        _moveList = movelist;
        // Occupancy moves to the destination before any step runs, so the target cell counts as
        // taken while the character is still walking.
        Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(CurIndex).OnPopCharacter(_character, true);
        CurIndex = moveToIndex;
        _moveEndCallback = moveCallback;
        Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(CurIndex).OnAttachCharacter(_character);
        // Starts the chain. For a path of 3 waypoints it runs 4 times, and the last call finds the
        // list empty and finishes.
        _triggerMoveNextStep();
        return true;
    }

    public void Update()
    {
        RepelLogic();
    }

    public void TriggerRepel(Vector2Int toIndex, Ease ease, float speed, Action callback)
    {
        // The world position is resolved from the index now, at enqueue time.
        _repelPosLst.Add(Singleton<BattleManager>.Instance.SceneControl.MapControl.GetCharPosition(toIndex));
        _repelIndexLst.Add(toIndex);
        _repelCallbackLst.Add(callback);
        _repelEaseLst.Add(ease);
        _repelSpeedLst.Add(speed);
    }

    #endregion

    #region 私有方法

    private void RepelLogic()
    {
        if (Moving)
        {
            return;
        }
        if (Repeling)
        {
            return;
        }
        if (_repelPosLst.Count <= 0)
        {
            return;
        }
        // Takes the oldest entry from all five lists, so at most one repel starts per Update.
        Vector3 pos = _repelPosLst[0];
        Action callback = _repelCallbackLst[0];
        var toIndex = _repelIndexLst[0];
        Ease ease = _repelEaseLst[0];
        float speed = _repelSpeedLst[0];
        _repelPosLst.RemoveAt(0);
        _repelIndexLst.RemoveAt(0);
        _repelCallbackLst.RemoveAt(0);
        _repelEaseLst.RemoveAt(0);
        _repelSpeedLst.RemoveAt(0);
        StartRepel(ease, speed, toIndex, pos, callback);
    }

    /// <summary>
    /// Public, so callers can start a repel directly, bypassing the queue and its Moving and
    /// Repeling checks.
    /// </summary>
    public void StartRepel(Ease ease, float speed, Vector2Int toIndex, Vector3 pos, Action callback)
    {
        Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(CurIndex).OnPopCharacter(_character, true);
        CurIndex = toIndex;
        Singleton<BattleManager>.Instance.SceneControl.MapControl.RebuildMap(_character);
        Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(toIndex).OnAttachCharacter(_character);
        Repeling = true;
        // On completion it runs the move-end notification, then the caller's callback, then clears
        // Repeling, so the next queued repel begins on a later Update.
        ObjMove.DOLocalMove(pos, speed, ease, () =>
        {
            _character.OnCharacterMoveEnd();
            if (callback != null)
            {
                callback();
            }
            Repeling = false;
        });
    }

    private void _triggerMoveNextStep()
    {
        // At path end it rebuilds the map, switches to Idle, invokes the stored callback once and
        // clears it, then signals move end.
        if (_moveList.Count <= 0)
        {
            Moving = false;
            Singleton<BattleManager>.Instance.SceneControl.MapControl.RebuildMap(_character);
            _character.ChangeState(CharacterStateType.Idle, true);
            if (_moveEndCallback != null)
            {
                _moveEndCallback(_character);
                _moveEndCallback = null;
            }
            _character.OnCharacterMoveEnd();
            return;
        }
        Moving = true;
        Vector3 moveTo = _moveList[0];
        _moveList.RemoveAt(0);
        SetRotation(moveTo);
        // Each step starts from the current local position and calls back into this method on
        // arrival; the Moving state is reapplied on every step.
        _objMove.MoveTo(_objMove.Obj.transform.localPosition, moveTo, _triggerMoveNextStep);
        _character.ChangeState(CharacterStateType.Moving, false);
    }

    /// <summary>设置朝向</summary>
    public void InitRotation()
    {
        _character.RootTrans.transform.localEulerAngles = BattleUtil.GetCharacterInitRotate(_character);
    }

    public void ResetRotation()
    {
        //  如果有被嘲讽，则看向嘲讽目标
        if (_character.CharacterUtilData.CharacterEffState.BeTauntedTo.Count > 0)
        {
            // The first taunter in the list wins. Otherwise the rotation tweens back to the
            // initial facing over 0.1 seconds.
            SetRotation(_character.CharacterUtilData.CharacterEffState.BeTauntedTo[0].transform.position);
        }
        else
        {
            _character.RootTrans.transform.DOLocalRotate(BattleUtil.GetCharacterInitRotate(_character), 0.1f);
        }
    }

    public void SetRotation(Vector3 rotateTo, System.Action callback = null)
    {
        // Kills running tweens on RootTrans first, so a new look-at replaces any unfinished
        // rotation, including the one from ResetRotation.
        _character.RootTrans.transform.DOKill();
        // Turns over 0.1 seconds with the character's own up as the up axis; the optional callback
        // runs on completion.
        _character.RootTrans.transform.DOLookAt(rotateTo, 0.1f, AxisConstraint.None, _character.transform.up).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });
    }

    #endregion

    #region 战斗流程
    public void OnRoundStart(uint playerId)
    {
        // On the owning player's turn, SyncMoved becomes this round's moved flag and is then
        // consumed; on other players' turns the flag is cleared.
        if (_character.CharacterUtilData.PlayerId == playerId)
        {
            _character.CharacterUtilData.CharacterEffState.MovedInThisRound = _character.CharacterUtilData.SyncMoved;
            _character.CharacterUtilData.SyncMoved = false;
        }
        else
        {
            _character.CharacterUtilData.CharacterEffState.MovedInThisRound = false;
        }
    }

    public void OnRoundEnd()
    {

    }
    #endregion
}
