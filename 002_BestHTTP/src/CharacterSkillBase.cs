/*
 * Queues skill results and plays them on a character one at a time. TriggerSkill stages each
 * result in _nextData. _triggerSkillInsertLogic moves staged items into _datas while the shared
 * BattleManager Lock_TriggerSkillToUpdate flag is clear, and then sets that flag. Update runs the
 * insert step, then TriggerSkillLogic, which clears the flag and pops the head of _datas when no
 * notify effect is pending. SkillNotifyFx may first show a flash effect and hold
 * Lock_SkillNotifyFx_Count for 0.7 s. _triggerSkillll then resolves the display config, puts the
 * character into the Skill state and hands the results to a free CharacterEffDisplayBase. Skilling
 * stays true while any of those displays is in use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterSkillBase
{
    /// <summary>
    /// CharacterSkillState.OnEnter reads this to choose which clip to play.
    /// </summary>
    public string AnimaName = string.Empty;
    private bool _enableSkill;
    private MSG.msg_TriggerSkillResult _msg;
    private EffectDisplayConfig.effectdisplay _effectDisplayData;
    private SummonerCastConfig.summonercast _summonerCastData;
    private System.Action _skillCallback;
    private System.Action _allResultOverCallback;
    
    private bool _skilling;
    private CharacterBase _character;
    private Vector2Int _beAttackIndex;
    private int _playerSkin;
    private CharacterEffDisplayBase _otherEffDisplayBase;
    private MSG.TargetData _selectTarget;
    private MSG.TargetData rotateToTarget;

    /// <summary>
    /// This is a pool of effect displays. GetFreeEffDisplay reuses entries that are not in use, so
    /// the list grows only to the largest number of skills shown at once.
    /// </summary>
    private List<CharacterEffDisplayBase> _characterEffDisplays = new List<CharacterEffDisplayBase>();
    private List<MSG.msg_EffectResultData> _results = new List<MSG.msg_EffectResultData>();
    /// <summary>
    /// _datas is the play queue, consumed from index 0. _nextData holds items from TriggerSkill
    /// until the insert step can move them.
    /// </summary>
    private List<TriggerSkillData> _datas = new List<TriggerSkillData>();
    private List<TriggerSkillData> _nextData = new List<TriggerSkillData>();
    private bool _playAnim;

    public bool HasPlayAnim = false;

    public CharacterSkillBase(CharacterBase character, bool enableSkill)
    {
        _character = character;
        _enableSkill = enableSkill;
        _character.CharacterUtilData.CharacterEffState.NormalAttackedInThisRound = false;
        Skilling = false;
        InitTakeSkillUIDisplay();
        _otherEffDisplayBase = new CharacterEffDisplayBase(_character);
        _characterEffDisplays = new List<CharacterEffDisplayBase>();
        _results.Clear();
        _datas.Clear();

        // _playerSkin comes from the side in the start-battle message whose player id matches this
        // character's. It stays 0 if there is no such side.
        if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg != null)
        {
            if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides != null)
            {
                for (int i = 0; i < Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides.Count; i++)
                {
                    if (Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[i].player_id == _character.CharacterUtilData.PlayerId)
                    {
                        _playerSkin = (int)Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides[i].player_skin;
                        break;
                    }
                }
            }
        }
    }

    public bool EnableSkill
    {
        get { return _enableSkill; }
        set { _enableSkill = value; }
    }

    public MSG.msg_TriggerSkillResult SkillMsg
    {
        get { return _msg; }
    }

    public EffectDisplayConfig.effectdisplay EffectDisplayData
    {
        get { return _effectDisplayData; }
    }

    public Action AllResultOverCallback
    {
        get { return _allResultOverCallback; }
    }

    public bool Skilling
    {
        // Skilling reads true while any effect display is in use, even after _skilling was set to
        // false. Setting it to false also clears HasPlayAnim.
        get { return CheckSkilling(); }
        set { _skilling = value;
            if (!value)
            {
                HasPlayAnim = false;
            }        }
    }
    
    private bool CheckSkilling()
    {
        for (int i = 0; i < CharacterEffDisplays.Count; i++)
        {
            if (CharacterEffDisplays[i].Using)
            {
                return true;
            }
        }
        
        return _skilling;
    }

    public CharacterEffDisplayBase OtherEffDisplayBase
    {
        get { return _otherEffDisplayBase; }
    }

    public List<CharacterEffDisplayBase> CharacterEffDisplays
    {
        get { return _characterEffDisplays; }
    }

    private CharacterEffDisplayBase GetFreeEffDisplay()
    {
        for (int i = 0; i < _characterEffDisplays.Count; i++)
        {
            if (!_characterEffDisplays[i].Using)
            {
                return _characterEffDisplays[i];
            }
        }
        // No display is free, so a new one is created and kept in the pool.
        CharacterEffDisplayBase eff = new CharacterEffDisplayBase(_character);
        _characterEffDisplays.Add(eff);
        return eff;
    }

    public void Update()
    {
        // Staged items are moved first, so an item staged in an earlier frame can be popped in
        // this same Update.
        _triggerSkillInsertLogic();
        TriggerSkillLogic();
        for (int i = 0; i < _characterEffDisplays.Count; i++)
        {
            _characterEffDisplays[i].Update();
        }
        _otherEffDisplayBase.Update();
    }
    
    private TriggerSkillData _tempData;
    private void TriggerSkillLogic()
    {
        if (_datas.Count > 0)
        {
            // The lock is cleared before the early returns below, so the next insert step can move
            // staged items even if nothing is popped this frame.
            Singleton<BattleManager>.Instance.Lock_TriggerSkillToUpdate = false;
            if (Singleton<BattleManager>.Instance.Lock_HandleFieldCard)
            {
                return;
            }

            if (Singleton<ProxyBattle>.Instance.Bool_TriggerSummonHero)
            {
                //大招表现的时候不放技能
                return;
            }
            // Only the head is popped here. _triggerSkillll calls back into this method at its
            // end, so items without a notify effect chain through the whole queue in one frame.
            // For example, three queued items with no ui_symbol are all triggered in a single
            // Update.
            if (Singleton<BattleManager>.Instance.Lock_SkillNotifyFx_Count <= 0)
            {
                _tempData = _datas[0];
                _datas.RemoveAt(0);
                _triggerSkill(_tempData, false);
            }

        }
    }

    private void _triggerSkill(TriggerSkillData data, bool fast = false)
    {
        // LogError is used here as a trace of how many results the skill carries.
        RENMERIODebuger.LogError(GetType() + "/_triggerSkill() : " + data.msg.result.Count);
        SkillNotifyFx(data, _triggerSkillll, fast);
    }

    private void _triggerSkillll(TriggerSkillData data)
    {
        _selectTarget = data.selectTarget;
        _msg = data.msg;
        _skillCallback = data.skillCallback;
        _allResultOverCallback = data.allResultOverCallback;
        var skill = SkillConfig.FindskillById((int) data.msg.skill_id);
        
        EffectDisplayConfig.effectdisplay effDisplayData = EffectDisplayConfig.FindeffectdisplayById(skill.skill_effect_display_id);

        
        // Normal and counter attacks replace the skill's own display with the character's attack
        // display. If the character's card attack id matches the skill, its attack special effect
        // is also played, facing 90° for the local player and -90° otherwise.
        if (BattleUtil.GetTakeAttackSkillIds().Contains(skill.id) || BattleUtil.GetCounterAttackSkillIds().Contains(skill.id))
        {
            effDisplayData = EffectDisplayConfig.FindeffectdisplayById(_character.ResModel.attack_effect_display);

            if (_character.BornAndSkillTeXie)
            {
                if (_character.ResModel != null && !string.IsNullOrEmpty(_character.ResModel.attack_texie))
                {
                    if ((_character.CardData != null) && (_character.CardData != null) &&
                        (_character.CardData.atk_id == data.msg.skill_id))
                    {
                        Vector3 eulerAngles = new Vector3(
                            _character.transform.eulerAngles.x, _character.CharacterUtilData.PlayerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id ? 90f : -90f,
                            _character.transform.eulerAngles.z);
                        TeXieController.UseTeXie(_character.ResModel.attack_texie, _character.transform.position,
                            eulerAngles, null, null);

                    }
                }
            }
        }
        if (BattleUtil.GetCounterAttackSkillIds().Contains(skill.id))
        {
            _character.CharacterUtilData.CharacterEffState.BackSkilled = true;
        }

        _effectDisplayData = effDisplayData;
        _summonerCastData = null;
        if (effDisplayData != null)
        {
            var targetChar = BattleUtil.GetCharacterByTargetData(data.msg.target);
            // A summoner cast config is looked up only when a display config exists; when found,
            // its animation name wins over the display's.
            _summonerCastData = BattleUtil.GetSummonerCastConfig(targetChar, _playerSkin,_effectDisplayData.Summoner_CastID);
        }
        
        bool playAnim = false;
        AnimaName = string.Empty;
        if (_summonerCastData != null)
        {
            AnimaName = _summonerCastData.animation_name;
        }
        else if(effDisplayData != null)
        {
            AnimaName = effDisplayData.animation_name;
        }
        // The Skill state is entered only when there is a display, a non-empty animation name and
        // needCalAnim is set. AnimaName is already assigned at this point, so the state's OnEnter
        // plays the right clip.
        if (effDisplayData != null && !string.IsNullOrEmpty(AnimaName) && data.needCalAnim)
        {
            
            _character.ChangeState(CharacterStateType.Skill, true);
            HasPlayAnim = true;
            playAnim = true;
            Skilling = true;
        }
        rotateToTarget = null;
        // When an animation plays, attacks face the target of the first result whose e_type is 1,
        // and other skills face the selected target. Without an animation, rotateToTarget stays
        // null.
        if (playAnim)
        {
            if (BattleUtil.GetTakeAttackSkillIds().Contains(skill.id) || BattleUtil.GetCounterAttackSkillIds().Contains(skill.id))
            {
                for (int i = 0; i < data.msg.result.Count; i++)
                {
                    if (data.msg.result[i].e_type == 1)
                    {
                        rotateToTarget = data.msg.result[i].target;
                        break;
                    }
                }
            }
            else
            {
                rotateToTarget = data.selectTarget;
            }
        }
        // The display calls _effDisplayCallback when it finishes, which runs allResultOverCallback
        // once.
        GetFreeEffDisplay().Trigger(skill,data.msg.result,effDisplayData,data.msg.target,data.selectTarget,rotateToTarget, _effDisplayCallback,_summonerCastData);
        if (skill.trigger == 2)
        {
            //不叠加描述
            
        }
        else
        {
            // cid is the character's own card id for t_type 3, the target id for t_type 1, and 0
            // for any other value. A description is shown only when show_desc is non-zero and the
            // message has at least one result.
            int cid = 0;
            if (data.msg.target.t_type == 3)
            {
                cid = _character.CharacterUtilData.CardId;
            }
            else if (data.msg.target.t_type == 1)
            {
                cid = data.msg.target.t_id;
            }
            if (skill.show_desc != 0 && data != null && data.msg != null && data.msg.result != null && data.msg.result.Count>0)
            {
                BattleUtil.ShowBattleDesc(BattleDescType.Skill, (uint) data.msg.player_id, cid, (int) _character.CharacterUtilData.LevelId,
                    skill.id);
            }
        }
        // This re-entry lets queued items that need no notify delay play in the same frame.
        TriggerSkillLogic();
    }
    
    public bool TriggerSkill(MSG.msg_TriggerSkillResult msg,MSG.TargetData selectTarget, Action skillCallback = null, Action allResultOverCallback = null, bool needCalAnim = true)
    {
        // The before-attack broadcast fires when the skill is queued, not when it is played.
        if (BattleUtil.GetTakeAttackSkillIds().Contains((int) msg.skill_id) ||
            BattleUtil.GetCounterAttackSkillIds().Contains((int) msg.skill_id))
        {
            Messenger.Broadcast(MSG_BATTLE.ON_BATTLE_BEFORE_ATTACK.ToString(),_character.CharacterMoveBase.CurIndex,(int) msg.skill_id);
        }
        RENMERIODebuger.LogError(GetType() + "/TriggerSkill() : " + msg.skill_id);
        
        TriggerSkillData data = new TriggerSkillData();
        data.msg = msg;
        data.selectTarget = selectTarget;
        data.skillCallback = skillCallback;
        data.allResultOverCallback = allResultOverCallback;
        data.needCalAnim = needCalAnim;

        // Always returns true. If Lock_TriggerSkillToUpdate is set, the item waits in _nextData
        // and the insert step retries on each Update.
        _nextData.Add(data);
        IsTriggerSkillInsertLogic = true;
        _triggerSkillInsertLogic();
        return true;
    }
    
    private bool _isTriggerSkillInsertLogic;
    public bool IsTriggerSkillInsertLogic
    {
        get { return _isTriggerSkillInsertLogic; }
        set { _isTriggerSkillInsertLogic = value; }
    }
    
    private void _triggerSkillInsertLogic()
    {
        if (!IsTriggerSkillInsertLogic)
        {
            return;
        }
        // Two TriggerSkill calls in the same frame show the order. The first call moves item A and
        // sets the lock, and the second leaves item B staged. On the next Update the insert step
        // is blocked, while TriggerSkillLogic clears the lock and pops A. On the Update after
        // that, B is moved and popped.
        if (_nextData != null && _nextData.Count > 0 && !Singleton<BattleManager>.Instance.Lock_TriggerSkillToUpdate)
        {
            for (int i = 0; i < _nextData.Count; i++)
            {
                _datas.Add(_nextData[i]);
            }
            Singleton<BattleManager>.Instance.Lock_TriggerSkillToUpdate = true;
            _nextData.Clear();
            IsTriggerSkillInsertLogic = false;
        }
    }

    private void _effDisplayCallback()
    {
        if (_allResultOverCallback != null)
        {
            _allResultOverCallback();
            _allResultOverCallback = null;
        }
    }

    public void OnSkillEnd()
    {
        _onSkillEnd();
    }

    private bool canccc;
    private void _onSkillEnd()
    {
        // canccc records whether the skill was busy before it was cleared. The rotation reset, the
        // selection refresh, the skill callback and the reselect run only in that case.
        canccc = false;
        if (Skilling)
        {
            canccc = true;
            _character.CharacterMoveBase.ResetRotation();
            if (Singleton<BattleManager>.Instance.BattleMode != null)
            {
                Singleton<BattleManager>.Instance.BattleMode.RefreshCurSelect(
                    Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
            }
        }
        Skilling = false;
        

        // The skill callback runs at most once, because it is nulled after the call.
        if (_skillCallback != null && canccc)
        {
            _skillCallback();
            _skillCallback = null;
        }
        

        if (Singleton<BattleManager>.Instance.SceneOperateControl != null)
        {
            if (Singleton<BattleManager>.Instance.SceneOperateControl.GetCurCharacter(_character.CharacterUtilData.PlayerId) == _character && canccc)
            {
                _character.ResetSelect();
            }
        }
    }


    /// <summary>
    /// On the owner's round, NormalAttackedInThisRound comes from SyncAttacked and BackSkilled is
    /// set. Unless reconnecting, the take-skill cooldown drops by one and is clamped at 0, so 1
    /// becomes 0 and 0 stays 0. On other rounds, BackSkilled comes from SyncCounterAttacked.
    /// </summary>
    public void OnRoundStart(uint playerId, bool reConnect = false)
    {
        if (_character.CharacterUtilData.PlayerId == playerId)
        {
            _character.CharacterUtilData.CharacterEffState.NormalAttackedInThisRound = _character.CharacterUtilData.SyncAttacked;
            _character.CharacterUtilData.SyncAttacked = false;   
            _character.CharacterUtilData.CharacterEffState.BackSkilled = true;
            if (!reConnect)
            {
                if (_takeSkillData != null)
                {
                    _character.CharacterUtilData.TakeSkillCd--;
                    if (_character.CharacterUtilData.TakeSkillCd < 0)
                    {
                        _character.CharacterUtilData.TakeSkillCd = 0;
                    }
                }
            }
        }
        else
        {
            _character.CharacterUtilData.CharacterEffState.NormalAttackedInThisRound = false;
            _character.CharacterUtilData.CharacterEffState.BackSkilled = _character.CharacterUtilData.SyncCounterAttacked;
            _character.CharacterUtilData.SyncCounterAttacked = false;
		}
	}

    public void OnRoundEnd()
    {
        
    }

    public void OnPreAttack(string fxStr)
    {
    }

    public void OnAttack(string fxStr)
    {
    }

    private SkillConfig.skill _takeSkillData;
    public SkillConfig.skill TakeSkillData
    {
        get { return _takeSkillData; }
    }
    
    /// <summary>
    /// The take skill is the first skill at the character's level whose trigger is 16. A non-zero
    /// synced cooldown is applied once and then consumed; otherwise the cooldown starts at 0.
    /// </summary>
    public void InitTakeSkillUIDisplay()
    {
        _takeSkillData = null;
        if (_character.CardData != null)
        {
            var ids = CardUtil.GetSkillIds(_character.CardData, (int) _character.CharacterUtilData.LevelId);
            if (ids == null || ids.Count <= 0)
            {
                return;
            }
            for (int i = 0; i < ids.Count; i++)
            {
                var skillConfig = SkillConfig.FindskillById(ids[i]);
                if (skillConfig != null && skillConfig.trigger == 16)
                {
                    _takeSkillData = skillConfig;
                    break;
                }
            }
        }

        if (_takeSkillData != null)
        {
            if (_character.CharacterUtilData.SyncTakeSkillCd!=0)
            {
                _character.CharacterUtilData.TakeSkillCd = _character.CharacterUtilData.SyncTakeSkillCd;
                _character.CharacterUtilData.SyncTakeSkillCd = 0;
            }
            else
            {
                _character.CharacterUtilData.TakeSkillCd = 0;
            }
        }
    }

    public void OnResetTakeSkillCD()
    {
        if (_takeSkillData != null)
        {
            _character.CharacterUtilData.TakeSkillCd = 0;
        }
		
        // The UI is refreshed even when the character has no take skill.
        _character.CharacterUIBase.UpdateTakeSkillDisplay();
    }

    private void SkillNotifyFx(TriggerSkillData data, Action<TriggerSkillData> callback,bool fast=false)
    {
        SkillConfig.skill cconfig = SkillConfig.FindskillById((int) data.msg.skill_id);
        // Skills with ui_symbol 0 or below, or fast calls, skip the flash effect and invoke the
        // callback synchronously.
        if (cconfig.ui_symbol <= 0 || fast)
        {
            if (callback != null)
            {
                callback(data);
            }

            return;
        }

        // The count stays raised until the 0.7 s timer fires. While it is above 0,
        // TriggerSkillLogic pops nothing and the Dead state waits.
        Singleton<BattleManager>.Instance.Lock_SkillNotifyFx_Count++;
        Define.SkillNoticeType sType = (Define.SkillNoticeType) cconfig.ui_symbol;
        FxBase fxx = null;
        if (sType == Define.SkillNoticeType.TakeSkill)
        {
            fxx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FlashFx2, new FxUtilData()) as FxBase;
        }
        else
        {
            fxx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FlashFx, new FxUtilData()) as FxBase;
        }
        fxx.transform.SetParent(_character.transform);
        fxx.transform.localScale = Vector3.one;
        fxx.transform.localEulerAngles = Vector3.zero;
        fxx.transform.localPosition = Vector3.zero;

        // Only the latest timer index is kept in _timerIndex; it is reset to 0 when the timer
        // fires.
        _timerIndex = TimerManager.Instance.Excute(0.7f, () =>
        {
            _timerIndex = 0;
            Singleton<BattleManager>.Instance.Lock_SkillNotifyFx_Count--;
            if (callback != null)
            {
                callback(data);
            }
        });
    }

    private int _timerIndex = 0;

    public void OnDestroy()
    {
        // A pending notify timer is stopped and its count released, so Lock_SkillNotifyFx_Count
        // does not stay raised after the character is destroyed.
        if (_timerIndex != 0)
        {
            TimerManager.Instance.Stop(_timerIndex);
            _timerIndex = 0;
            Singleton<BattleManager>.Instance.Lock_SkillNotifyFx_Count--;
        }
    }

    public void OnUnSpawnInBattle()
    {
        if (_datas == null)
        {
            return;
        }

        // The remaining queue is drained with fast set, so each item skips the notify effect and
        // goes straight through _triggerSkillll.
        if (_datas.Count > 0)
        {
            while (_datas.Count > 0)
            {
                _tempData = _datas[0];
                _datas.RemoveAt(0);
                _triggerSkill(_tempData, true);
            }
        }
    }

    public void OnUseTakeSkill(int skillId)
    {
        _character.CharacterUIBase.OnUseTakeSkill(skillId);
    }
}

/// <summary>
/// Bundles one queued skill result with its targets and callbacks; needCalAnim defaults to true,
/// which lets the skill play an animation.
/// </summary>
public class TriggerSkillData
{
    public MSG.msg_TriggerSkillResult msg;
    public MSG.TargetData selectTarget;
    public Action skillCallback;
    public Action allResultOverCallback;
    public bool needCalAnim = true;

    public TriggerSkillData()
    {
    }
}
