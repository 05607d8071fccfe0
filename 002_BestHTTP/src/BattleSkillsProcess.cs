/*
 * Routes one batch of triggered skill results to three handlers, chosen by whether each result has
 * a positioned target and whether that target is a hero or a grid cell, then reports completion
 * through a callback. ReceiverSkillResult sorts the batch and calls Excute, which gives each
 * non-empty list to its handler in this order: battlefield, non-battlefield, then results without
 * a target. With firstEffect the callback fires before any handler runs; otherwise Update must be
 * polled, and it fires the callback once BattleManager reports no lock and no character casting.
 * OnEnterBattle must run first, because it creates the handlers.
 */
using System.Collections.Generic;
using MSG;
using System;
using UnityEngine;

public class BattleSkillsProcess
{
    private TargetData _selectTarget;

    /// <summary>
    /// Called once with _effects and then cleared, either at the start of Excute or from the Update
    /// poll.
    /// </summary>
    private Action<List<msg_EffectResultData>> _excuteOverCallback;

    private List<msg_EffectResultData> _effects;

    protected BattleSkillsDiffTarget_BattleFiled _handerBattleFiled;

    protected BattleSkillsDiffTarget_NoBattleFiled _handerNoBattleFiled;

    protected BattleSkillsDiffTarget_NoSkiller _handerNoSkiller;

    private List<msg_TriggerSkillResult> _skillResults;

    /// <summary>
    /// Remembered from the last Excute so the Update poll knows whether the callback is still owed.
    /// </summary>
    private bool _firstEffect;

    /// <summary>
    /// 是否添加了战报的技能 所属的角色的死无等待施法挂机结束，执行回调
    /// </summary>
    private bool _handlingInSkillOver;

    private List<msg_TriggerSkillResult> _noShiFaZheSkillResults = new List<msg_TriggerSkillResult>();

    private List<msg_TriggerSkillResult> _battleFieldSkillResults = new List<msg_TriggerSkillResult>();

    private List<msg_TriggerSkillResult> _noBattleFieldSkillResults = new List<msg_TriggerSkillResult>();

    public void ReceiverSkillResult(List<msg_TriggerSkillResult>  skillResults, TargetData creator,TargetData selectTarget,
                                                                    Action<List<msg_EffectResultData>> excuteOverCallback, List<msg_EffectResultData>effects, bool firstEffect = false)
    {
        // A null or empty batch finishes at once: the callback receives the effects unchanged and
        // no handler runs.
        if (skillResults == null)
        {
            if (excuteOverCallback != null)
            {
                excuteOverCallback(effects);
                excuteOverCallback = null;
            }
            return;
        }

        if (skillResults.Count <= 0)
        {
            if (excuteOverCallback != null)
            {
                excuteOverCallback(effects);
                excuteOverCallback = null;
            }
            return;
        }

        // Stored for the Update poll; a second batch that arrives before the poll finishes
        // replaces the pending callback.
        _excuteOverCallback = excuteOverCallback;
        _effects = effects;

        _selectTarget = selectTarget;

        // The three lists are reused across calls and cleared for each new batch.
        _noShiFaZheSkillResults.Clear();
        _battleFieldSkillResults.Clear();
        _noBattleFieldSkillResults.Clear();

        for (int i = 0; i < skillResults.Count; i++)
        {
            // Results with no effect entries are dropped. If every result is dropped, Excute still
            // runs with empty lists and the callback follows through the usual path.
            if(skillResults[i].result == null || skillResults[i].result.Count <= 0)
            {
                continue;
            }

            // A missing target or position sends the result to the no-skiller handler before
            // t_type is ever read.
            if(skillResults[i].target == null || skillResults[i].target.pos == null)
            {
                _noShiFaZheSkillResults.Add(skillResults[i]);
                continue;
            }
            // Only hero and grid target results count as battlefield results; every other
            // target type goes to the non-battlefield list.
            if(skillResults[i].target.t_type == (uint)TARGET_TYPE.TARGET_HERO
                || skillResults[i].target.t_type == (uint)TARGET_TYPE.TARGET_GRID)
            {
                _battleFieldSkillResults.Add(skillResults[i]);
            }
            else
            {
                _noBattleFieldSkillResults.Add(skillResults[i]);
            }
        }

        Excute(skillResults, firstEffect);
    }

    /// <summary>
    /// Can also be called on its own, and it then reuses the lists sorted by the last
    /// ReceiverSkillResult. skillResults is kept only for HandleFaLiYongDong in the poll.
    /// </summary>
    public void Excute(List<msg_TriggerSkillResult> skillResults, bool firstEffect = false)
    {
        _skillResults = skillResults;

        _firstEffect = firstEffect;

        if (firstEffect && _excuteOverCallback != null)
        {
            _excuteOverCallback(_effects);
            _excuteOverCallback = null;
        }

        if (_battleFieldSkillResults.Count > 0)
        {
            _handerBattleFiled.Receive(_battleFieldSkillResults, _selectTarget);
            _handerBattleFiled.Excute();
        }
       
        if (_noBattleFieldSkillResults.Count > 0)
        {
            RENMERIODebuger.LogALNOZO(this.GetType() + "/Excute()/ 非战场技能列表 _noBattleFieldSkillResults.Count == " + _noBattleFieldSkillResults.Count);
            BattleUtil.Log_SkillResults(_noBattleFieldSkillResults);

            _handerNoBattleFiled.Receive(_noBattleFieldSkillResults, _selectTarget);
            _handerNoBattleFiled.Excute();
        }

        if (_noShiFaZheSkillResults.Count > 0)
        {
            RENMERIODebuger.LogALNOZO(this.GetType() + "/Excute()/ 没有施法者列表 _noShiFaZheSkillResults.Count == " + _noShiFaZheSkillResults.Count);
            BattleUtil.Log_SkillResults(_noShiFaZheSkillResults);

            _handerNoSkiller.Receive(_noShiFaZheSkillResults, _selectTarget);
            _handerNoSkiller.Excute();
        }

        // Only the deferred path arms the poll; with firstEffect the callback has already run, and
        // HandleFaLiYongDong is not reached from here.
        if (!firstEffect)
        {
            _handlingInSkillOver = true;
        }
    }
    /// <summary>
    /// Must be called repeatedly, because the deferred callback fires only from here.
    /// </summary>
    public void Update()
    {
        handlingInSkillOver();
    }
    public bool HandlingInSkillOver
    {
        get
        {
            return _handlingInSkillOver;
        }
    }

    private void handlingInSkillOver()
    {
        if (_handlingInSkillOver)
        {
            // Keeps waiting while any other lock or any character skill is still active, so the
            // callback comes only after those finish.
            if(Singleton<BattleManager>.Instance.HaveOtherLock()
                || Singleton<BattleManager>.Instance.HaveCharacterSkilling())
            {
                return;
            }

            // Uses the whole unsorted batch, including results the sorting dropped;
            // HandleFaLiYongDong skips results with no effects or no positioned target on its own.
            HandleFaLiYongDong(_skillResults);

            if (!_firstEffect && _excuteOverCallback != null)
            {
                _excuteOverCallback(_effects);
                _excuteOverCallback = null;
            }

            _handlingInSkillOver = false;
        }
    }

    public void OnEnterBattle()
    {
        // Handlers are created once and reused across battles, while Init runs on every entry.
        if(_handerBattleFiled == null)
        {
            _handerBattleFiled = new BattleSkillsDiffTarget_BattleFiled();
        }
        _handerBattleFiled.Init();

        if(_handerNoBattleFiled == null)
        {
            _handerNoBattleFiled = new BattleSkillsDiffTarget_NoBattleFiled();
        }
        _handerNoBattleFiled.Init();

        if (_handerNoSkiller == null)
        {
            _handerNoSkiller = new BattleSkillsDiffTarget_NoSkiller();
        }
        _handerNoSkiller.Init();

        // Clears a poll left armed from a previous battle.
        _handlingInSkillOver = false;
    }

    /// <summary>
    /// Relies on OnEnterBattle having created all three handlers.
    /// </summary>
    public void OnRemoveBattle()
    {
        _handerBattleFiled.End();
        _handerNoBattleFiled.End();
        _handerNoSkiller.End();
    }

    /// <summary>
    /// For each result whose skill config uses the NextAttackLockTarget trigger and that has
    /// effects and a positioned target, broadcasts ON_BATTLE_SURGE_OF_MANA with the target cell
    /// passed through GetLocalGridIndex. Example: a target at column 3, row 1 gives Vector2Int(3,
    /// 1) before conversion.
    /// </summary>
    public void HandleFaLiYongDong(List<msg_TriggerSkillResult> skillResults)
    {
        if (skillResults == null)
        {
            return;
        }

        for (int i = 0; i < skillResults.Count; i++)
        {
            SkillConfig.skill skillData = SkillConfig.FindskillById((int)skillResults[i].skill_id);

            // Skill ids missing from SkillConfig are skipped.
            if(skillData == null)
            {
                continue;
            }

            if (skillData.trigger == (int)Define.SkillTriggerConditionType.NextAttackLockTarget
                && skillResults[i].result != null && skillResults[i].result.Count > 0
                && skillResults[i].target != null && skillResults[i].target.pos != null)
            {
                Messenger.Broadcast<Vector2Int>(MSG_BATTLE.ON_BATTLE_SURGE_OF_MANA.ToString(),
                    BattleUtil.GetLocalGridIndex(new Vector2Int((int)skillResults[i].target.pos.column, (int)skillResults[i].target.pos.row)));
            }
        }
    }
}
