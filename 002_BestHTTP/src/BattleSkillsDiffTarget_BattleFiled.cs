/*
 * Splits a batch of battlefield skill results into take-attack and counter-attack results, matches
 * each counter to the take attack aimed at the same grid cell, and plays the pairs in an order set
 * by their positions in the batch. Receive must run before Excute, because Receive rebuilds all
 * the dictionaries and the pair list from scratch and Excute then walks that pair list. Results
 * whose skill is neither a take attack nor a counter attack go to the inherited other-results
 * list. Pair indexes are one-based, so an index of zero marks a missing half of a pair.
 */
using MSG;
using System.Collections.Generic;
using System;
using UnityEngine;

public class BattleSkillsDiffTarget_BattleFiled : BattleSkillsDiffTarget_Base
{
    /// <summary>
    /// Keyed by one-based position in the batch, it holds every take-attack or counter-attack
    /// result before the results are split by kind.
    /// </summary>
    private Dictionary<int, msg_TriggerSkillResult> _allNormalAttackResult = new Dictionary<int, msg_TriggerSkillResult>();

    private Dictionary<int, msg_TriggerSkillResult> _allTakeAttackResult = new Dictionary<int, msg_TriggerSkillResult>();

    private Dictionary<int, msg_TriggerSkillResult> _allCounterAttackResult = new Dictionary<int, msg_TriggerSkillResult>();

    /// <summary>
    /// Results that are neither take attacks nor counter attacks; each one is also added to the
    /// inherited other-results list.
    /// </summary>
    private List<msg_TriggerSkillResult> _allNoNormalSkillResult = new List<msg_TriggerSkillResult>();

    /// <summary>
    /// One entry for each take attack, plus one for each counter attack that matches no take
    /// attack; rebuilt on every Receive.
    /// </summary>
    private List<BattleSkillNormalAttackPair> _normalAttackPairs = new List<BattleSkillNormalAttackPair>();

    public override void Receive(List<msg_TriggerSkillResult> results, TargetData selectTarget)
    {
        base.Receive(results, selectTarget);

        _allNormalAttackResult.Clear();
        _allTakeAttackResult.Clear();
        _allCounterAttackResult.Clear();
        _allNoNormalSkillResult.Clear();

        _normalAttackPairs.Clear();
       
        for (int i = 0; i < _results.Count; i++)
        {
            if (BattleUtil.GetTakeAttackSkillIds().Contains((int)_results[i].skill_id)
                || BattleUtil.GetCounterAttackSkillIds().Contains((int)_results[i].skill_id))
            {
                // The key is i + 1 so that a stored index is never zero: the first result in the
                // batch gets index 1, and BattleSkillNormalAttackPair can then treat zero as
                // absent.
                _allNormalAttackResult.Add(i + 1, _results[i]);
            }
            else
            {
                _allNoNormalSkillResult.Add(_results[i]);
                _otherResults.Add(_results[i]);
            }
        }

        foreach (var skill in _allNormalAttackResult)
        {
            // A skill id that appears in both id lists is treated as a take attack, because the
            // take check comes first.
            if (BattleUtil.GetTakeAttackSkillIds().Contains((int)skill.Value.skill_id))
            {
                _allTakeAttackResult.Add(skill.Key, skill.Value);
            }
            else if (BattleUtil.GetCounterAttackSkillIds().Contains((int)skill.Value.skill_id))
            {
                _allCounterAttackResult.Add(skill.Key, skill.Value);
            }
        }

        {
            // Pairs for take attacks are built first so that the counter pass below can find them.
            foreach (var take in _allTakeAttackResult)
            {
                BattleSkillNormalAttackPair pair = new BattleSkillNormalAttackPair();
                pair.TakeAttackIndex = take.Key;
                pair.TakeAttackResult = take.Value;

                _normalAttackPairs.Add(pair);
            }
        }
        {
            foreach (var counter in _allCounterAttackResult)
            {
                // A counter whose target cell matches no take attack gets a pair of its own with
                // TakeAttackIndex left at zero. If two counters match the same take attack, the
                // later one replaces the earlier one on that pair.
                BattleSkillNormalAttackPair pair = _getPair(counter.Value, counter.Key);

                if (pair == null)
                {
                    pair = new BattleSkillNormalAttackPair();
                    pair.CounterAttackIndex = counter.Key;
                    pair.CounterAttackResult = counter.Value;

                    _normalAttackPairs.Add(pair);
                }
                else
                {
                    pair.CounterAttackIndex = counter.Key;
                    pair.CounterAttackResult = counter.Value;
                }
            }
        }
    }

    public override void Excute()
    {
        base.Excute();

        // Pairs start in list order: pairs built from take attacks come first, then counters that
        // matched nothing.
        for (int i = 0; i < _normalAttackPairs.Count; i++)
        {
            _normalAttackPairs[i].Excute();
        }
    }

    /// <summary>
    /// Takes the target of the first trigger-skill effect in the counter's result and returns the
    /// first pair whose take attack targets the same column and row, or null if none does. Matching
    /// uses grid position only.
    /// </summary>
    private BattleSkillNormalAttackPair _getPair(msg_TriggerSkillResult result,int index)
    {
        TargetData targetData = null;

        for (int i = 0; i < result.result.Count; i++)
        {
            if (result.result[i].e_type == (uint)EffectResultType.EFFECT_RESULT_TRIGGER_SKILL)
            {
                targetData = result.result[i].target;

                break;
            }
        }

        // With no trigger-skill effect there is nothing to match on, so the error is logged and
        // the counter ends up in a pair of its own.
        if (targetData == null)
        {
            RENMERIODebuger.LogError("错误 ： 寻找反击中所选择的目标  但没有找到");
            return null;
        }

        for (int i = 0; i < _normalAttackPairs.Count; i++)
        {
            if(BattleUtil.GetCounterAttackSkillIds().Contains((int)result.skill_id)
                && _normalAttackPairs[i].TakeAttackResult != null
                && _normalAttackPairs[i].TakeAttackResult.target.pos.column == targetData.pos.column
                && _normalAttackPairs[i].TakeAttackResult.target.pos.row == targetData.pos.row)
            {
                return _normalAttackPairs[i];
            }
        }
        
        return null;
    }

    public override void OnMsgBattleHeroMove(Vector2Int index)
    {
        base.OnMsgBattleHeroMove(index);
    }
}

/// <summary>
/// Holds one take attack and the counter attack aimed back at it; either half may be missing, which
/// is marked by an index of zero.
/// </summary>
public class BattleSkillNormalAttackPair
{
    public int TakeAttackIndex;
    public msg_TriggerSkillResult TakeAttackResult;

    public int CounterAttackIndex;
    public msg_TriggerSkillResult CounterAttackResult;
    public void Excute()
    {
        // When the counter comes first in the list, the take attack is started from the counter's
        // callback; every other path starts the take attack, then the counter, with no callback
        // between them.
        if (TakeAttackIndex != 0
            && CounterAttackIndex != 0
            && TakeAttackIndex < CounterAttackIndex)
        {
            _excuteTakeAttack(null);
            _excuteCounterAttack(null);
        }
        else if (TakeAttackIndex != 0
            && CounterAttackIndex != 0
            && CounterAttackIndex < TakeAttackIndex)
        {
            // Example: with the take attack at index 4 and the counter at index 2, the counter
            // plays first and the take attack starts from the counter's completion callback.
            _excuteCounterAttack(() =>
            {
                _excuteTakeAttack(null);
            });
        }
        else if (TakeAttackIndex == 0 && CounterAttackIndex != 0
            || TakeAttackIndex != 0 && CounterAttackIndex == 0)
        {
            _excuteTakeAttack(null);
            _excuteCounterAttack(null);
        }
        else
        {
            _excuteTakeAttack(null);
            _excuteCounterAttack(null);
        }
    }
    
    private void _excuteTakeAttack(Action callback)
    {
        // This index check also guards TakeAttackResult, which Receive only sets together with a
        // non-zero index.
        if (TakeAttackIndex > 0)
        {
            CharacterBase skill = BattleUtil.GetCharacterByTargetData(TakeAttackResult.target);
            // Unlike the counter path, a missing character here returns without calling the
            // callback.
            if (skill == null)
            {
                RENMERIODebuger.LogError("严重错误 ：   skill == null!!!");
                return;
            }

            skill.CharacterSkillBase.TriggerSkill(TakeAttackResult, TakeAttackResult.target, null, callback, true);
        }
    }


    private void _excuteCounterAttack(Action callback)
    {
        if (CounterAttackIndex > 0)
        {
            CharacterBase skill = BattleUtil.GetCharacterByTargetData(CounterAttackResult.target);
            // || binds looser than &&, so the summoner fallback runs when the character is
            // missing, or when it is both inactive and at zero or less health.
            if (skill == null  ||!skill.gameObject.activeSelf && skill.CharacterUtilData.CurHealth <= 0)
            {
                List<CharacterBase> characters = Singleton<BattleManager>.Instance.SceneCharacterControl.GetCharacterByCharacterType(CharacterType.Summoner);
                if (characters != null && characters.Count > 0)
                {
                    for (int i = 0; i < characters.Count; i++)
                    {
                        // The summoner whose PlayerId equals the counter's player_id plays the
                        // counter instead. If none matches, skill keeps the dead character, which
                        // still triggers the skill below.
                        if (characters[i].CharacterUtilData.PlayerId == CounterAttackResult.player_id)
                        {
                            skill = characters[i];
                            break;
                        }
                    }
                }
            }

            // If neither the character nor a matching summoner is found, the counter is skipped
            // and its callback runs at once, so a take attack waiting on it still plays.
            if (skill == null)
            {
                RENMERIODebuger.LogError("严重错误 ：   skill == null!!!");
                if (callback != null)
                    callback();
                return;
            }

            skill.CharacterSkillBase.TriggerSkill(CounterAttackResult, CounterAttackResult.target, null, callback, true);
        }
    }
}
