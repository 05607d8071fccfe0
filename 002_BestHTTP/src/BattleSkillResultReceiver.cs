/*
 * Runs one batch of triggered skill results through per-grid handlers. ReceiverSkillResult groups
 * the results by the target's local grid index into BattleSkillOneCharacterHander objects, which
 * stay in _handers across batches, and records the batch order in _thisRoundHanders. A lock moves
 * along that order through OnHanderEnd, and IsLockThis lets a handler test whether it holds the
 * lock now. SkillResultCount falls with each OnOneResultOver, and Update fires the stored
 * completion callback once the count reaches zero. AddListener and ReleaseListener bracket the
 * battle-event subscriptions, and each event is forwarded to the handler at the event's grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MSG;

public class BattleSkillResultReceiver
{

    /// <summary>
    /// One handler per local grid index. Entries are created on first use and kept across batches.
    /// Only ReleaseListener drops them.
    /// </summary>
    private Dictionary<Vector2Int, BattleSkillOneCharacterHander> _handers
        = new Dictionary<Vector2Int, BattleSkillOneCharacterHander>();

    private TargetData _creator = null;
    private Action<List<msg_EffectResultData>> _excuteOverCallback = null;

    /// <summary>
    /// Handler whose turn it is in the current batch. It is null after the last handler in
    /// _thisRoundHanders ends, or after ReleaseListener.
    /// </summary>
    public BattleSkillOneCharacterHander OneCharacterHanderLock = null;

    private bool _allEnd = false;


    /// <summary>
    /// Only the current lock holder can advance the lock. A call from any other handler is ignored,
    /// so a late or repeated end signal cannot skip a turn.
    /// </summary>
    public void OnHanderEnd(BattleSkillOneCharacterHander curHander)
    {
        if (OneCharacterHanderLock != curHander)
            return;

        // A handler appears once per result it received, so the lock holder's position in the
        // round list is tracked rather than looked up by IndexOf.
        var tIndex = _lockRoundIndex < _thisRoundHanders.Count && _thisRoundHanders[_lockRoundIndex] == curHander
            ? _lockRoundIndex : _thisRoundHanders.IndexOf(curHander);
        // Example: with a round list of [A, B, A], ending A at index 0 passes the lock to B at 1.
        // Ending B passes it to A at 2. Ending A at 2, the last slot, sets the lock to null.
        if (tIndex < _thisRoundHanders.Count - 1)
        {
            OneCharacterHanderLock = _thisRoundHanders[tIndex + 1];
            _lockRoundIndex = tIndex + 1;
        }
        else
        {
            OneCharacterHanderLock = null;
        }
    }

    public bool IsLockNull()
    {
        if (OneCharacterHanderLock == null)
            return true;
        return false;
    }

    /// <summary>
    /// Reference comparison, so a handler can check whether the current turn is its own.
    /// </summary>
    public bool IsLockThis(BattleSkillOneCharacterHander thisHander)
    {
        if (thisHander == OneCharacterHanderLock)
            return true;
        return false;
    }


    /// <summary>
    /// Must be paired with ReleaseListener using the same method groups, otherwise the Messenger
    /// keeps calling this instance.
    /// </summary>
    public void AddListener()
    {
        Messenger.AddListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_DIE_OVER.ToString(), OnMsgBattleHaveHeroDieOver);

        Messenger.AddListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_ON_BEFORE_SUMMON.ToString(), OnBeforeSummon);
        Messenger.AddListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_ON_CHENGSHENG_ZHANHOU.ToString(), OnOnChengShengZhanHou);

        Messenger.AddListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_ON_BEFORE_MOVE.ToString(), OnBeforeMove);
        Messenger.AddListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_MOVE.ToString(), OnMsgBattleHeroMove);
    }

    public void ReleaseListener()
    {
        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_DIE_OVER.ToString(), OnMsgBattleHaveHeroDieOver);

        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_ON_BEFORE_SUMMON.ToString(), OnBeforeSummon);
        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_ON_CHENGSHENG_ZHANHOU.ToString(), OnOnChengShengZhanHou);

        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_ON_BEFORE_MOVE.ToString(), OnBeforeMove);
        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_MOVE.ToString(), OnMsgBattleHeroMove);

        // Dropping the handlers, the round list and the lock makes the next batch build fresh
        // handlers. Using, SkillResultCount and any stored callback are left as they are.
        _handers = new Dictionary<Vector2Int, BattleSkillOneCharacterHander>();
        _thisRoundHanders.Clear();
        OneCharacterHanderLock = null;
    }

    /// <summary>
    /// Every handler is ticked each frame, including handlers from earlier batches still held in
    /// _handers.
    /// </summary>
    public void Update()
    {
        foreach (var item in _handers)
        {
            item.Value.Update();
        }

        if (Using)
        {
            // Completion is checked here rather than in OnOneResultOver. A batch whose results
            // were all targetless, and so counted down inside ReceiverSkillResult, still gets its
            // callback on the next Update.
            if (SkillResultCount <= 0 )
            {
                if (_excuteOverCallback != null)
                {
                    _excuteOverCallback(_effects);
                    // Cleared before logging so the callback runs only once per batch, even if
                    // Using is set again later.
                    _excuteOverCallback = null;
                    RENMERIODebuger.LogError("回调");
                }
                Using = false;
            }
        }
    }

    private int _skillResultCount = 0;
    public int SkillResultCount
    {
        get { return _skillResultCount; }
        set { _skillResultCount = value; }
    }

    /// <summary>
    /// Each finished result lowers the count by one. Update treats zero or below as the batch being
    /// done.
    /// </summary>
    public void OnOneResultOver()
    {
        SkillResultCount--;
    }

    /// <summary>
    /// The list handed to ReceiverSkillResult. It is passed back unchanged to the completion
    /// callback.
    /// </summary>
    private List<msg_EffectResultData> _effects = null;

    private bool Using = false;

    /// <summary>
    /// Starts a new batch and replaces the count, the effects list and the callback of any batch
    /// still running.
    /// </summary>
    public void ReceiverSkillResult(List<msg_TriggerSkillResult> skillResults, TargetData creator, TargetData selectTarget,  Action<List<msg_EffectResultData>> excuteOverCallback, List<msg_EffectResultData> effects)
    {
        // An empty or null batch completes at once: the callback runs synchronously with the given
        // effects, and nothing is queued for Update.
        if (skillResults == null || skillResults.Count <= 0)
        {
            if (excuteOverCallback != null)
            {
                excuteOverCallback(effects);
                excuteOverCallback = null;
            }
            _excuteOverCallback = null;
            Using = false;
            SkillResultCount = 0;
            return;
        }
        Using = true;
        // Example: three results, one without a target. The count starts at 3 and drops to 2
        // inside the loop, so the callback waits for two more OnOneResultOver calls.
        SkillResultCount = skillResults.Count;
        _effects = effects;

        _thisRoundHanders.Clear();

        for (int i = 0; i < skillResults.Count; i++)
        {
            // A result without a target position has no grid to group under. Its effect list is
            // run straight away through _effectResultHelper with no handler, and it counts as
            // finished.
            if (skillResults[i].target == null || skillResults[i].target.pos == null)
            {
                RENMERIODebuger.LogError("没有施法者 直接触发特效列表 " + skillResults[i].skill_id);
                _effectResultHelper.Excute(skillResults[i].result, null);
                OnOneResultOver();
                continue;
            }

            // The server's column and row are mapped to a local grid index, which is the key every
            // event handler below uses.
            var tLogicIndex = BattleUtil.GetLocalGridIndex(new Vector2Int((int)skillResults[i].target.pos.column, (int)skillResults[i].target.pos.row));

            // tHaveIt ends true only when no existing key matches, which means a handler must be
            // created.
            var tHaveIt = true;
            foreach (var item in _handers)
            {
                if (item.Key.x == tLogicIndex.x &&
                    item.Key.y == tLogicIndex.y)
                {
                    tHaveIt = false;
                }
            }

            if (tHaveIt)                        //没有这个handler
            {
                BattleSkillOneCharacterHander tHander = new BattleSkillOneCharacterHander(tLogicIndex, this);
                _handers.Add(tLogicIndex, tHander);
            }

            _handers[tLogicIndex].Add(selectTarget, skillResults[i]);
            // A handler is appended once per result it receives, so the round list can hold the
            // same handler more than once. OnHanderEnd relies on this order.
            _thisRoundHanders.Add(_handers[tLogicIndex]);
        }

        // Only the first entry takes the lock. If every result was targetless the list is empty
        // and the lock is not reassigned here.
        for (int i = 0; i < _thisRoundHanders.Count; i++)
        {
            if (i == 0)
            {
                OneCharacterHanderLock = _thisRoundHanders[i];
                _lockRoundIndex = 0;
            }
        }

        // Stored after the loop. This is still in time, because the callback is only read in
        // Update.
        _excuteOverCallback = excuteOverCallback;

        _creator = creator;
    }


    public void OnMsgBattleHaveHeroDieOver(Vector2Int gridIndex)
    {
    }

    /// <summary>
    /// Events for grids with no handler are ignored.
    /// </summary>
    private void OnBeforeSummon(Vector2Int gridIndex)
    {
        if (_handers.ContainsKey(gridIndex))
        {
            _handers[gridIndex].OnBeforeSummon(true);
        }
    }

    private void OnOnChengShengZhanHou(Vector2Int gridIndex)
    {
        if (_handers.ContainsKey(gridIndex))
        {
            _handers[gridIndex].OnChengShengZhanHou(true);
        }
    }

    private void OnAfterAttack(Vector2Int gridIndex)
    {
        if (_handers.ContainsKey(gridIndex))
        {
            _handers[gridIndex].OnAfterAttack();
        }
    }

    /// <summary>
    /// A move resets the handler at that grid: the summon and ChengShengZhanHou flags are cleared,
    /// then the attack-over, die-over and after-attack steps run in this order.
    /// </summary>
    private void OnBeforeMove(Vector2Int gridIndex)
    {
        if (_handers.ContainsKey(gridIndex))
        {
            _handers[gridIndex].OnBeforeSummon(false);
            _handers[gridIndex].OnChengShengZhanHou(false);
        }

        if (_handers.ContainsKey(gridIndex))
        {
            _handers[gridIndex].OnAttackOver();
        }

        if (_handers.ContainsKey(gridIndex))
        {
            _handers[gridIndex].OnMsgBattleHaveHeroDieOver(false);
        }

        if (_handers.ContainsKey(gridIndex))
        {
            _handers[gridIndex].OnAfterAttack();
        }
    }

    /// <summary>
    /// Broadcast to every handler; the moved grid index is not used.
    /// </summary>
    private void OnMsgBattleHeroMove(Vector2Int index)
    {
        foreach (var item in _handers)
        {
            item.Value.OnMsgBattleHeroMove();
        }
    }

    private void OnAttackOver(Vector2Int gridIndex)
    {
        if (_handers.ContainsKey(gridIndex))
        {
            _handers[gridIndex].OnAttackOver();
        }
    }

    /// <summary>
    /// Runs the effect lists of targetless results. The property lets other code use or replace it.
    /// </summary>
    private EffectResultHelper _effectResultHelper = new EffectResultHelper();
    /// <summary>
    /// Batch order of handlers, one entry per targeted result. It is rebuilt on each
    /// ReceiverSkillResult.
    /// </summary>
    List<BattleSkillOneCharacterHander> _thisRoundHanders = new List<BattleSkillOneCharacterHander>();
    /// <summary>
    /// Position of OneCharacterHanderLock in _thisRoundHanders. OnHanderEnd needs it because a
    /// handler can appear more than once in the list.
    /// </summary>
    private int _lockRoundIndex = 0;
    public EffectResultHelper EffectResultHelper
    {
        get { return _effectResultHelper; }
        set { _effectResultHelper = value; }
    }
}
