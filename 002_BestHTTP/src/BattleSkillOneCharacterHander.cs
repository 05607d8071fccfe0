/*
 * Queues the skill results that one character receives and plays them one at a time. Add appends a
 * result and switches Update on. Each Update frame, while nothing is playing,
 * TriggerNextSkillResult looks at the head of the queue. Results whose skill has the CiBeiFuSheng,
 * ImminentDeath, Ambush or AfterSelfDie trigger type are parked in a second list instead of being
 * played, and the On... event methods later pull out the matching ones and play them. A result is
 * played through the target character's skill component, or through EffectResultHelper when the
 * target has no character, and _playingOneSkillReuslt holds back the next result until the current
 * one reports completion.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs a server skill result with the target selected for it, so both can be handed on together
/// when the result is played.
/// </summary>
public class msg_SkillResultStruct
{
    public MSG.TargetData selectTarget;
    public MSG.msg_TriggerSkillResult msg_TriggerSkillResult;
}

/// <summary>
/// 一个角色身上的所有技能结果，除了进阶技
/// </summary>
public class BattleSkillOneCharacterHander
{
    /// <summary>
    /// 目标卡牌index
    /// </summary>
    private Vector2Int _gridIndex;

    /// <summary>
    /// 当前角色发动的技能
    /// </summary>
    private List<msg_SkillResultStruct> _skillResults = new List<msg_SkillResultStruct>();

    /// <summary>
    /// 当前角色的非主动技能，这是要等角色触发重要时机时才进行技能触发
    /// </summary>
    private List<msg_SkillResultStruct> _otherSkillResults = new List<msg_SkillResultStruct>(); 

    /// <summary>
    /// True while one result is playing. Update does nothing while it is set, and the completion
    /// callbacks clear it.
    /// </summary>
    private bool _playingOneSkillReuslt;

    /// <summary>
    /// 处理
    /// </summary>
    private EffectResultHelper _effectResultHelper = new EffectResultHelper();

    public BattleSkillOneCharacterHander(Vector2Int gridIndex, BattleSkillResultReceiver manager)
    {
        _gridIndex = gridIndex;
        _skillResults.Clear();
        _otherSkillResults.Clear();
        _playingOneSkillReuslt = false;
        _updating = false;
    }

    /// <summary>
    /// Appending sets _updating again, so Update resumes draining the queue even after End has
    /// stopped it.
    /// </summary>
    public void Add(MSG.TargetData selectTarget, MSG.msg_TriggerSkillResult skillResult)
    {
        msg_SkillResultStruct ss = new msg_SkillResultStruct();
        ss.selectTarget = selectTarget;
        ss.msg_TriggerSkillResult = skillResult;
        _skillResults.Add(ss);

        _updating = true;
    }

    /// <summary>
    /// Reached from TriggerNextSkillResult once the queue is empty; Update then stays idle until
    /// the next Add.
    /// </summary>
    public void End()
    {
        _updating = false;
        _playingOneSkillReuslt = false;
        OnOneResultOver();
    }

    /// <summary>
    /// When the target resolves to a character, its skill component decides. A true return means it
    /// took the result, so the result leaves the queue and the completion callback clears the flag
    /// later. A false return clears the flag at once and leaves the result at the head, so the next
    /// Update tries it again.
    /// </summary>
    private void TriggerOneSkillResult(msg_SkillResultStruct skillResult, bool needCalAnim = true)
    {
        CharacterBase character = BattleUtil.GetCharacterByTargetData(skillResult.msg_TriggerSkillResult.target);
        if (character != null)
        {
            bool isHandThriids = character.CharacterSkillBase.TriggerSkill(skillResult.msg_TriggerSkillResult, skillResult.selectTarget, allResultOverCallback: () =>
            {
                _playingOneSkillReuslt = false;
            }, needCalAnim: needCalAnim);

            if (isHandThriids)
                _skillResults.Remove(skillResult);
            else
                _playingOneSkillReuslt = false;
        }
        else
        {
            // Without a character the result goes to the effect helper and is removed right away,
            // but only the helper's completion callback frees the queue for the next result.
            this._effectResultHelper.Excute(skillResult.msg_TriggerSkillResult.result, () =>
            {
                RENMERIODebuger.LogError("index : "+_gridIndex+" _effectResultHelper完成 : " + skillResult.msg_TriggerSkillResult.skill_id);
                this._playingOneSkillReuslt = false;
            }, skillResult.msg_TriggerSkillResult.skill_id);

            _skillResults.Remove(skillResult);
        }
    }

    private bool _updating;

    /// <summary>
    /// 动态主动技能结果触发
    /// </summary>
    public void Update()
    {
        // Each frame takes one result from the head of the queue, once the previous one has
        // finished playing. End turns this off once the queue is empty.
        if (!_updating || _playingOneSkillReuslt)
            return;

        TriggerNextSkillResult();
    }

    public void TriggerNextSkillResult()
    {
        if (_skillResults != null && _skillResults.Count > 0)
        {
            msg_SkillResultStruct sr = _skillResults[0];
            SkillConfig.skill skillConfig = SkillConfig.FindskillById((int)sr.msg_TriggerSkillResult.skill_id, false);
            // Deferred trigger types are moved aside without setting the flag, so the next Update
            // frame goes straight on to the following result.
            if (skillConfig != null &&
                (skillConfig.trigger == (int)Define.SkillTriggerConditionType.CiBeiFuSheng ||
                skillConfig.trigger == (int)Define.SkillTriggerConditionType.ImminentDeath||
				skillConfig.trigger == (int)Define.SkillTriggerConditionType.Ambush||
                skillConfig.trigger == (int)Define.SkillTriggerConditionType.AfterSelfDie))
            {
                _otherSkillResults.Add(sr);
                _skillResults.Remove(sr);
            }
            else
            {
                // The flag is set before the call because a completion callback may run inside
                // TriggerOneSkillResult and must be able to clear it.
                _playingOneSkillReuslt = true;
                TriggerOneSkillResult(sr);
            }

        }
        else
        {
            End();

        }
    }

    public void OnMsgBattleHaveHeroDieOver(bool needCalAnim = true)
    {
        // Both trigger types are run, AfterSelfDie first.
        _triggerOtherSkillResults(Define.SkillTriggerConditionType.AfterSelfDie,needCalAnim:needCalAnim);
        _triggerOtherSkillResults(Define.SkillTriggerConditionType.AnyDie, needCalAnim: needCalAnim);
    }

    public void OnBeforeSummon(bool needCalAnim = true)
    {
        _triggerOtherSkillResults(Define.SkillTriggerConditionType.BeforeSummon, needCalAnim: needCalAnim);
    }

    public void OnChengShengZhanHou(bool needCalAnim = true)
    {
        _triggerOtherSkillResults(Define.SkillTriggerConditionType.ChengShengZhanHou, needCalAnim: needCalAnim);
    }

    public void OnAfterAttack()
    {
        _triggerOtherSkillResults(Define.SkillTriggerConditionType.AfterAttack, false);
    }

    /// <summary>
    /// Matches are collected first and only then removed and played, because removing from
    /// _otherSkillResults while walking it by index would skip the element after each removal.
    /// Results whose skill id has no config never match and stay parked. These results are played
    /// directly, without checking _playingOneSkillReuslt.
    /// </summary>
    private void _triggerOtherSkillResults(Define.SkillTriggerConditionType type, bool needCalAnim = true)
    {
        _removes.Clear();
        for (int i = 0; i < _otherSkillResults.Count; i++)
        {
            SkillConfig.skill skillConfig = SkillConfig.FindskillById((int)_otherSkillResults[i].msg_TriggerSkillResult.skill_id, false);
            if (skillConfig != null && (int)type == skillConfig.trigger)
            {
                _removes.Add(_otherSkillResults[i]);
            }
        }

        for (int i = 0; i < _removes.Count; i++)
        {
            _otherSkillResults.Remove(_removes[i]);
            TriggerOneSkillResult(_removes[i], needCalAnim: needCalAnim);
        }
    }


    /// <summary>
    /// Scratch list for _triggerOtherSkillResults, cleared at the start of each call.
    /// </summary>
    private List<msg_SkillResultStruct> _removes = new List<msg_SkillResultStruct>();

    public void OnMsgBattleHeroMove()
    {

    }

    public void OnMsgBattleAfterSkill()
    {

    }

    public void OnAttackOver()
    {

    }

    private void OnOneResultOver()
    {

    }
}
