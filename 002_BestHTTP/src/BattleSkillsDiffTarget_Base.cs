/*
 * Holds skill results for one selected target and fires deferred results when matching battle
 * events arrive. Init subscribes the Messenger handlers and End clears the result lists and
 * unsubscribes them, so the two must bracket each use. Receive copies the incoming results, and
 * Excute is an empty hook for subclasses. Every event handler funnels into _triggerOtherResults
 * with a trigger condition and a grid index, where (-1, -1) stands for any grid. That method fires
 * each pending result in _otherResults whose position and skill trigger match, then removes it.
 * Handlers are virtual, so subclasses can change how events map to conditions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MSG;

public class BattleSkillsDiffTarget_Base
{
    protected TargetData _selectTarget;

    protected EffectResultHelper _effectResultHelper = new EffectResultHelper();

    /// <summary>
    /// A private copy of the last received results, which the caller's later changes to its list do
    /// not affect.
    /// </summary>
    protected List<msg_TriggerSkillResult> _results = new List<msg_TriggerSkillResult>();
    /// <summary>
    /// Results waiting for a battle event. Each one is removed when it fires, so it fires at most
    /// once.
    /// </summary>
    protected List<msg_TriggerSkillResult> _otherResults = new List<msg_TriggerSkillResult>();

    public virtual void Init()
    {
        AddListener();
    }

    /// <summary>
    /// Contents are copied one by one instead of keeping the caller's list. A later Clear in End or
    /// Receive then does not empty the caller's list.
    /// </summary>
    public virtual void Receive(List<msg_TriggerSkillResult> results, TargetData selectTarget)
    {
        _results.Clear();
        for (int i = 0; i < results.Count; i++)
        {
            _results.Add(results[i]);
        }
        _selectTarget = selectTarget;
    }

    /// <summary>
    /// The lists are cleared before unsubscribing. An event raised during teardown then finds
    /// nothing left to fire.
    /// </summary>
    public virtual void End()
    {
        _results.Clear();
        _otherResults.Clear();
        ReleaseListener();
    }

    public virtual void Excute()
    {
    }

    /// <summary>
    /// Two passes: matches are collected first and only then removed and fired. Removing from
    /// _otherResults inside the index loop would shift later entries and skip some of them.
    /// </summary>
    private void _triggerOtherResults(Define.SkillTriggerConditionType type, Vector2Int index)
    {
        List<msg_TriggerSkillResult> tResults = new List<msg_TriggerSkillResult>();

        for (int i = 0; i < _otherResults.Count; i++)
        {
            bool tMatch = true;
            // The position filter applies only to a result with a non-card target when the event
            // names a grid. A result with no target, a card target, or a (-1, -1) event passes on
            // the trigger check alone.
            if (_otherResults[i].target != null && _otherResults[i].target.t_type != (uint)TARGET_TYPE.TARGET_CARD && index.x != -1)
            {
                // Example: if a result's column and row map to local grid (2, 3), an event at (2,
                // 3) matches and an event at (4, 3) does not.
                Vector2Int _index = BattleUtil.GetLocalGridIndex(new Vector2Int((int)_otherResults[i].target.pos.column, (int)_otherResults[i].target.pos.row));

                if (_index.x != index.x || _index.y != index.y)
                {
                    tMatch = false;
                }
                else
                {
                    tMatch = true;
                }
            }

            if (tMatch)
            {
                var tSkill = SkillConfig.FindskillById((int)_otherResults[i].skill_id);
                if (tSkill != null)
                {
                    // The event's condition must equal the skill's configured trigger. A result
                    // for one condition stays pending through events of every other condition.
                    if ((int)type == tSkill.trigger)
                    {
                        tResults.Add(_otherResults[i]);
                    }
                }
                else
                {
                    // A skill id missing from SkillConfig is logged and left in _otherResults, so
                    // it is checked again, and logged again, on every later event.
                    RENMERIODebuger.LogError("无法找到技能哦 : " + _otherResults[i].skill_id);
                }
            }
        }

        for (int i = 0; i < tResults.Count; i++)
        {
            // Removed before the skill is triggered. If TriggerSkill throws, or raises another
            // event that re-enters here, this result cannot fire a second time.
            _otherResults.Remove(tResults[i]);
            var tCharacter = BattleUtil.GetCharacterByTargetData(tResults[i].target);

            try
            {
                // When the target does not resolve to a character, the caster falls back to the
                // first Summoner whose PlayerId equals the result's player_id.
                if (tCharacter == null)
                {
                    var tList = Singleton<BattleManager>.Instance.SceneCharacterControl.GetCharacterByCharacterType(CharacterType.Summoner);
                    if (tList != null && tList.Count > 0)
                    {
                        for (int j = 0; j < tList.Count; j++)
                        {
                            if (tList[j].CharacterUtilData.PlayerId == tResults[i].player_id)
                            {
                                tCharacter = tList[j];
                                break;
                            }
                        }
                    }
                }
                // If no caster was found, this call throws and the catch below logs the skill id.
                // The result has already been removed, so it is not retried.
                tCharacter.CharacterSkillBase.TriggerSkill(tResults[i], _selectTarget, null);
            }
            catch (Exception)
            {
                if (tCharacter == null)
                {
                    RENMERIODebuger.LogError("出错了 施法者为none " + tResults[i].skill_id);
                }
                if (tResults[i].target == null)
                {
                    RENMERIODebuger.LogError("出错了 target为none" + tResults[i].skill_id);

                }
                else
                {
                    RENMERIODebuger.LogError("行 : " + tResults[i].target.pos.row + "\t列 ： " + tResults[i].target.pos.column);
                }
            }
        }
    }

    /// <summary>
    /// Every subscription here must have a matching RemoveListener with the same delegate in
    /// ReleaseListener. Overrides that add events need to extend both.
    /// </summary>
    public virtual void AddListener()
    {
        Messenger.AddListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_DIE_OVER.ToString(), OnMsgBattleHaveHeroDieOver);

        Messenger.AddListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_ON_BEFORE_SUMMON.ToString(), OnBeforeSummon);
        Messenger.AddListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_ON_CHENGSHENG_ZHANHOU.ToString(), OnChengShengZhanHou);

        Messenger.AddListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_ON_BEFORE_MOVE.ToString(), OnBeforeMove);
        Messenger.AddListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_MOVE.ToString(), OnMsgBattleHeroMove);

        Messenger.AddListener(MSG_BATTLE.ON_USE_STRATEGY_CARD.ToString(), OnAfterUseCard);

        Messenger.AddListener<Vector2Int, int>(MSG_BATTLE.ON_BATTLE_BEFORE_ATTACK.ToString(), OnBeforeAttack);
        Messenger.AddListener<Vector2Int, int>(MSG_BATTLE.ON_BATTLE_AFTER_ATTACK.ToString(), OnAfterAttack);
        Messenger.AddListener<Vector2Int>(MSG_BATTLE.ON_CAUSE_NORMAL_ATTACK_DAMAGE.ToString(), OnCauseNormalAttackDamage);

        Messenger.AddListener<uint>(MSG_BATTLE.ON_BATTLE_ROUND_START.ToString(), OnBattleRoundStart);
        Messenger.AddListener<uint>(MSG_BATTLE.ON_BATTLE_ROUND_END.ToString(), OnBattleRoundEnd);
        Messenger.AddListener<Vector2Int>(MSG_BATTLE.ON_SELF_DAMAGE.ToString(), OnSelfDamage);
        Messenger.AddListener(MSG_BATTLE.ON_ANY_DAMAGE.ToString(), OnAnyDamage);
        Messenger.AddListener<Vector2Int>(MSG_BATTLE.ON_SELF_TREATMENT.ToString(), OnSelfTreatment);
        Messenger.AddListener(MSG_BATTLE.ON_ANY_TREATMENT.ToString(), OnAnyTreatment);
        Messenger.AddListener<Vector2Int>(MSG_BATTLE.ON_SELF_ENTER_BATTLE_FIELD.ToString(), OnSelfEnterBattleField);
        Messenger.AddListener<Vector2Int, int>(MSG_BATTLE.ON_USE_SKILL.ToString(), OnUseSkill);
        Messenger.AddListener<Vector2Int>(MSG_BATTLE.ON_BATTLE_SURGE_OF_MANA.ToString(), OnBattleSurgeOfMana);
        Messenger.AddListener<Vector2Int>(MSG_BATTLE.ON_BATTLE_ANY_USE.ToString(), OnAnyUse);
        Messenger.AddListener<Vector2Int>(MSG_BATTLE.ON_BATTLE_YUE_QIAN.ToString(), OnYueQian);
    }

    public virtual void ReleaseListener()
    {
        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_DIE_OVER.ToString(), OnMsgBattleHaveHeroDieOver);

        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_ON_BEFORE_SUMMON.ToString(), OnBeforeSummon);
        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_ON_CHENGSHENG_ZHANHOU.ToString(), OnChengShengZhanHou);

        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_ON_BEFORE_MOVE.ToString(), OnBeforeMove);
        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_MOVE.ToString(), OnMsgBattleHeroMove);

        Messenger.RemoveListener(MSG_BATTLE.ON_USE_STRATEGY_CARD.ToString(), OnAfterUseCard);

        Messenger.RemoveListener<Vector2Int, int>(MSG_BATTLE.ON_BATTLE_BEFORE_ATTACK.ToString(), OnBeforeAttack);
        Messenger.RemoveListener<Vector2Int, int>(MSG_BATTLE.ON_BATTLE_AFTER_ATTACK.ToString(), OnAfterAttack);
        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.ON_CAUSE_NORMAL_ATTACK_DAMAGE.ToString(), OnCauseNormalAttackDamage);

        Messenger.RemoveListener<uint>(MSG_BATTLE.ON_BATTLE_ROUND_START.ToString(), OnBattleRoundStart);
        Messenger.RemoveListener<uint>(MSG_BATTLE.ON_BATTLE_ROUND_END.ToString(), OnBattleRoundEnd);
        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.ON_SELF_DAMAGE.ToString(), OnSelfDamage);
        Messenger.RemoveListener(MSG_BATTLE.ON_ANY_DAMAGE.ToString(), OnAnyDamage);
        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.ON_SELF_TREATMENT.ToString(), OnSelfTreatment);
        Messenger.RemoveListener(MSG_BATTLE.ON_ANY_TREATMENT.ToString(), OnAnyTreatment);
        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.ON_SELF_ENTER_BATTLE_FIELD.ToString(), OnSelfEnterBattleField);
        Messenger.RemoveListener<Vector2Int, int>(MSG_BATTLE.ON_USE_SKILL.ToString(), OnUseSkill);
        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.ON_BATTLE_SURGE_OF_MANA.ToString(), OnBattleSurgeOfMana);
        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.ON_BATTLE_ANY_USE.ToString(), OnAnyUse);
        Messenger.RemoveListener<Vector2Int>(MSG_BATTLE.ON_BATTLE_YUE_QIAN.ToString(), OnYueQian);
    }

     /// <summary>
     /// A death fires AfterSelfDie only for results at the dying grid, then AnyDie for all pending
     /// results whatever their position.
     /// </summary>
     public virtual void OnMsgBattleHaveHeroDieOver(Vector2Int index)
    {
        _triggerOtherResults(Define.SkillTriggerConditionType.AfterSelfDie, index);
        _triggerOtherResults(Define.SkillTriggerConditionType.AnyDie, new Vector2Int(-1, -1));
    }

    public virtual void OnBeforeSummon(Vector2Int index)
    {
        _triggerOtherResults(Define.SkillTriggerConditionType.BeforeSummon, index);
    }

    public virtual void OnChengShengZhanHou(Vector2Int index)
    {
        _triggerOtherResults(Define.SkillTriggerConditionType.ChengShengZhanHou, index);
    }

    public virtual void OnAnyUse(Vector2Int index)
    {
        _triggerOtherResults(Define.SkillTriggerConditionType.AnyUse, index);
    }

    public virtual void OnYueQian(Vector2Int index)
    {
        _triggerOtherResults(Define.SkillTriggerConditionType.YueQian, index);
    }

    /// <summary>
    /// A move replays the summon, ChengShengZhanHou and enter-battlefield triggers for the grid, in
    /// that order. Because these calls are virtual, subclass overrides of them apply here too.
    /// </summary>
    public virtual void OnBeforeMove(Vector2Int index)
    {
        OnBeforeSummon(index);
        OnChengShengZhanHou(index);


        OnSelfEnterBattleField(index);
    }

    public virtual void OnMsgBattleHeroMove(Vector2Int index)
    {
        _triggerOtherResults(Define.SkillTriggerConditionType.AfterHeroMove, index);
    }

    /// <summary>
    /// Using a strategy card carries no grid, so AfterUse results fire whatever their position.
    /// </summary>
    public virtual void OnAfterUseCard()
    {
        _triggerOtherResults(Define.SkillTriggerConditionType.AfterUse, new Vector2Int(-1,-1));
    }

    public virtual void OnBattleDamage()
    {

    }

    /// <summary>
    /// The attack skill id decides the condition. Ids in the take-attack list fire BeforeAttack.
    /// Ids only in the counter-attack list fire BeforeFanJi. Any other id fires nothing.
    /// </summary>
    public virtual void OnBeforeAttack(Vector2Int index, int skillId)
    {
        if (BattleUtil.GetTakeAttackSkillIds().Contains(skillId))
        {
            _triggerOtherResults(Define.SkillTriggerConditionType.BeforeAttack, index);
        }
        else if (BattleUtil.GetCounterAttackSkillIds().Contains(skillId))
        {
            _triggerOtherResults(Define.SkillTriggerConditionType.BeforeFanJi, index);
        }
    }

    /// <summary>
    /// Same classification as OnBeforeAttack. An id found in both lists is treated as an attack,
    /// not a counter-attack.
    /// </summary>
    public virtual void OnAfterAttack(Vector2Int index, int skillId)
    {
        if (BattleUtil.GetTakeAttackSkillIds().Contains(skillId))
        {
            _triggerOtherResults(Define.SkillTriggerConditionType.AfterAttack, index);
        }
        else if (BattleUtil.GetCounterAttackSkillIds().Contains(skillId))
        {
            _triggerOtherResults(Define.SkillTriggerConditionType.AfterFanji, index);
        }
    }

    public virtual void OnCauseNormalAttackDamage(Vector2Int index)
    {
        _triggerOtherResults(Define.SkillTriggerConditionType.AfterDamage, index);
    }

    public virtual void OnSelfDamage(Vector2Int index)
    {
        _triggerOtherResults(Define.SkillTriggerConditionType.AfterSelfDamage, index);
    }

    /// <summary>
    /// The damage event carries no grid, so the (-1, -1) wildcard lets AnyDamage results fire
    /// wherever they sit.
    /// </summary>
    public virtual void OnAnyDamage()
    {
        _triggerOtherResults(Define.SkillTriggerConditionType.AnyDamage, new Vector2Int(-1, -1));
    }

    public virtual void OnSelfTreatment(Vector2Int index)
    {
        _triggerOtherResults(Define.SkillTriggerConditionType.SelfZhiLiao, index);
    }

    public virtual void OnAnyTreatment()
    {
        _triggerOtherResults(Define.SkillTriggerConditionType.AnyZhiLiao, new Vector2Int(-1, -1));
    }

    public virtual void OnSelfEnterBattleField(Vector2Int index)
    {
        _triggerOtherResults(Define.SkillTriggerConditionType.EnterBattleField, index);
    }

    /// <summary>
    /// The skill id is ignored; only the grid and the UseHeroSkill trigger decide what fires.
    /// </summary>
    public virtual void OnUseSkill(Vector2Int index, int skillId)
    {
        _triggerOtherResults(Define.SkillTriggerConditionType.UseHeroSkill, index);
    }
    /// <summary>
    /// Pending results are fired before the effect is spawned. The effect is skipped when the grid
    /// or its default character is missing.
    /// </summary>
    public virtual void OnBattleSurgeOfMana(Vector2Int index)
    {
        _triggerOtherResults(Define.SkillTriggerConditionType.SurgeOfMana, index);
        SceneGrid sceneGrid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(index);
        if (sceneGrid != null && sceneGrid.GetDefaultCharacter(false) != null)
        {
            FxUtilData data = new FxUtilData();
            data.FxType = FxType.Normal;
            data.ParentTrans = sceneGrid.GetDefaultCharacter(false).transform;
            data.Pos = new Vector3(0.0f, 0.0f, 0.0f);
            // Zero position in Self space puts the effect at the character's origin, parented to
            // its transform so it follows the character.
            data.space = Space.Self;
            Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.Fx_FaLiYongDong, data);
        }
    }

    /// <summary>
    /// Each living character's grid is used as the event index. Results sitting on a character's
    /// grid fire for that character's round-begin conditions.
    /// </summary>
    public virtual void OnBattleRoundStart(uint playerId)
    {
        // Iterates a copy, so characters added to or removed from AllCharacters by triggered
        // skills do not shift or extend this pass.
        List<CharacterBase> tTempList = new List<CharacterBase>();
        for (int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
        {
            tTempList.Add(Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i]);
        }

        for (int i = 0; i < tTempList.Count; i++)
        {
            // Example: at round start for player 1, a living character of player 1 fires
            // AfterSelfRoundBegin and then AnyRoundBegin at its grid. A living character of
            // another player fires AfterOtherRoundBegin and then AnyRoundBegin. Dead characters
            // fire nothing.
            if (!tTempList[i].CharacterUtilData.IsDie() && tTempList[i].CharacterUtilData.PlayerId == playerId)
            {
                _triggerOtherResults(Define.SkillTriggerConditionType.AfterSelfRoundBegin, tTempList[i].CharacterMoveBase.CurIndex);
            }
            else if (!tTempList[i].CharacterUtilData.IsDie() && tTempList[i].CharacterUtilData.PlayerId != playerId)
            {
                _triggerOtherResults(Define.SkillTriggerConditionType.AfterOtherRoundBegin, tTempList[i].CharacterMoveBase.CurIndex);
            }

            // IsDie is read again here, so a character killed by its own self or other trigger
            // just above gets no AnyRoundBegin.
            if (!tTempList[i].CharacterUtilData.IsDie())
            {
                _triggerOtherResults(Define.SkillTriggerConditionType.AnyRoundBegin, tTempList[i].CharacterMoveBase.CurIndex);
            }
        }
    }

    /// <summary>
    /// Mirrors OnBattleRoundStart with the round-end conditions, over a copy of the character list
    /// and with the same per-character order.
    /// </summary>
    public virtual void OnBattleRoundEnd(uint playerId)
    {
        List<CharacterBase> tTempList = new List<CharacterBase>();
        for (int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
        {
            tTempList.Add(Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i]);
        }

        for (int i = 0; i < tTempList.Count; i++)
        {
            if (!tTempList[i].CharacterUtilData.IsDie() && tTempList[i].CharacterUtilData.PlayerId == playerId)
            {
                _triggerOtherResults(Define.SkillTriggerConditionType.AfterSelfRoundEnd, tTempList[i].CharacterMoveBase.CurIndex);
            }
            else if (!tTempList[i].CharacterUtilData.IsDie() && tTempList[i].CharacterUtilData.PlayerId != playerId)
            {
                _triggerOtherResults(Define.SkillTriggerConditionType.AfterOtherRoundEnd, tTempList[i].CharacterMoveBase.CurIndex);
            }

            if (!tTempList[i].CharacterUtilData.IsDie())
            {
                _triggerOtherResults(Define.SkillTriggerConditionType.AnyRoundEnd, tTempList[i].CharacterMoveBase.CurIndex);
            }
        }
    }
}
