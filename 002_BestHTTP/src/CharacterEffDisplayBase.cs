/*
 * Plays one character's skill effects, steps the skill's effect results through
 * EffectResultHelper, then reports the end of the run. Trigger stores the run's state and starts
 * the configured cast effects on helper slots 0 to 3. It then either hands the results to
 * CharacterBulletLogic or, after hit_fx_delay, starts a chain in which each result's execution
 * calls back for the next. When the results run out, End clears Using, fires the caller's callback
 * and may queue after-attack broadcasts. Update must be called every frame, since it drives the
 * bullet timing, the helper slots and those broadcasts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class CharacterEffDisplayBase
{
    /// <summary>
    /// Seven slots are built in the constructor. Trigger uses slots 0 to 3, while Update,
    /// RecicleFxs and GetActiveShiFaFx go over all seven.
    /// </summary>
    private List<EffCreateHelper> _effCreateHelpers = new List<EffCreateHelper>();
    private bool _using;
    /// <summary>
    /// This is the very list passed to Trigger, not a copy; the result chains remove entries from
    /// its front, so the caller's list shrinks.
    /// </summary>
    private List<MSG.msg_EffectResultData> _result;
    private EffectDisplayConfig.effectdisplay _effectDisplayData;
    private CharacterBulletLogic _characterBulletLogic;
    private EffectResultHelper _effectResultHelper;
    private Action _allResultOverCallback;
    private MSG.TargetData _skiller;
    private CharacterBase _character;
    private SkillConfig.skill _skillData;
    private bool _bornEff;
    private int _changeLayer = -1;
    /// <summary>
    /// Set by End for take-attack or counter-attack skills, and cleared once the after-attack
    /// broadcasts are sent.
    /// </summary>
    private bool _afterAttack;
    private int _afterAttackSkillId;
    private FxBase _preFx;

    public CharacterEffDisplayBase(CharacterBase character)
    {
        _character = character;
        _effCreateHelpers.Clear();
        for (var i = 0; i < 7; i++)
        {
            var helper = new EffCreateHelper(this);
            _effCreateHelpers.Add(helper);
        }

        _characterBulletLogic = new CharacterBulletLogic();
        _effectResultHelper = new EffectResultHelper();
        _effectResultHelper.Init();

        _afterAttack = false;
    }

    public bool Using
    {
        get
        {
            return _using;
        }
    }

    public EffectResultHelper EffectResultHelper
    {
        set
        {
            _effectResultHelper = value;
        }
        get
        {
            return _effectResultHelper;
        }
    }

    public Action AllResultOverCallback
    {
        get
        {
            return _allResultOverCallback;
        }
    }

    public CharacterBase Character
    {
        get
        {
            return _character;
        }
    }

    public void RecicleFxs()
    {
        for (var i = 0; i < _effCreateHelpers.Count; i++)
        {
            _effCreateHelpers[i].RecicleFxs();
        }
    }

    private FxType _fxType;
    string _fxName;
    Vector3 _fxPos;
    bool _hasFx;

    public virtual void Trigger(SkillConfig.skill skillData,
        List<MSG.msg_EffectResultData> result,
        EffectDisplayConfig.effectdisplay effectDisplayData,
        MSG.TargetData skiller,
        MSG.TargetData selectTarget,
        MSG.TargetData rotateToTarget,
        Action allResultOverCallback,
        SummonerCastConfig.summonercast summonerCastData,
        bool bornEff = false,
        int changeLayer = -1)
    {
        // Stored before anything else, because _ExcuteResultCallBack, _CreateHitFxCallBack and End
        // read these fields later, possibly from timers.
        _using = true;
        _skillData = skillData;
        _result = result;
        _effectDisplayData = effectDisplayData;
        _skiller = skiller;
        _allResultOverCallback = allResultOverCallback;
        _bornEff = bornEff;
        _changeLayer = changeLayer;

        // Without display data no effects play: the results are executed one after another through
        // _ExcuteResultCallBack, and End runs when the list is empty.
        if (effectDisplayData == null)
        {
            _ExcuteResultCallBack();
            return;
        }

        // 最终显示
        bool isSummonExtern = false;
        // A named summoner cast effect takes slot 0 and stops fx1 from playing.
        if (summonerCastData != null && !String.IsNullOrEmpty(summonerCastData.fxS_name))
        {
            // 召唤师 读取 召唤释放特效
            _effCreateHelpers[0].Trigger(summonerCastData.fxS_name, (EffBindingType)summonerCastData.fxS_target_type, summonerCastData.fxS_offset, summonerCastData.fxS_delay, skiller, selectTarget, _bornEff, _changeLayer);

            isSummonExtern = true;
        }
        _effCreateHelpers[0].End();

        if (!isSummonExtern && !string.IsNullOrEmpty(effectDisplayData.fx1_name))
        {
            _effCreateHelpers[0].Trigger(effectDisplayData.fx1_name, (EffBindingType)effectDisplayData.fx1_target_type, effectDisplayData.fx1_offset, effectDisplayData.fx1_delay, skiller, selectTarget, _bornEff, _changeLayer);
        }

        _effCreateHelpers[1].End();
        if (!string.IsNullOrEmpty(effectDisplayData.fx2_name))
        {
            _effCreateHelpers[1].Trigger(effectDisplayData.fx2_name, (EffBindingType)effectDisplayData.fx2_target_type, effectDisplayData.fx2_offset, effectDisplayData.fx2_delay, skiller, selectTarget, _bornEff, _changeLayer);
        }

        _effCreateHelpers[2].End();
        if (!string.IsNullOrEmpty(effectDisplayData.fx3_name))
        {
            _effCreateHelpers[2].Trigger(effectDisplayData.fx3_name, (EffBindingType)effectDisplayData.fx3_target_type, effectDisplayData.fx3_offset, effectDisplayData.fx3_delay, skiller, selectTarget, _bornEff, _changeLayer);
        }

        _effCreateHelpers[3].End();
        if (!string.IsNullOrEmpty(effectDisplayData.fx4_name))
        {
            _effCreateHelpers[3].Trigger(effectDisplayData.fx4_name, (EffBindingType)effectDisplayData.fx4_target_type, effectDisplayData.fx4_offset, effectDisplayData.fx4_delay, skiller, selectTarget, _bornEff, _changeLayer);
        }

        // With a bullet effect, CharacterBulletLogic launches the bullets and each landing spawns
        // that result's hit and buff effects; its completion calls End through _bulletOver.
        if (!string.IsNullOrEmpty(effectDisplayData.bullet_fx_name))
        {
            _characterBulletLogic.Trigger(skillData, this, result, effectDisplayData, skiller, selectTarget, _bulletOver);
        }
        else
        {
            // Born effects do not set the hit-delay lock, but the timer below clears it in either
            // case.
            if (!bornEff)
            {
                Singleton<BattleManager>.Instance.Lock_HitFxDelay = true;
            }
            // After hit_fx_delay the hit chain starts: _CreateHitFxCallBack takes the first
            // result, and each result's execution calls it again for the next one.
            TimerManager.Instance.Excute(effectDisplayData.hit_fx_delay, () =>
            {
                Singleton<BattleManager>.Instance.Lock_HitFxDelay = false;
                _CreateHitFxCallBack();
            });
            HandleBuffExternFx(effectDisplayData, result, skiller);
        }

        // Turns the caster toward rotateToTarget's character, unless that character is not found
        // or is the caster itself.
        if(rotateToTarget != null)
        {
            var c = BattleUtil.GetCharacterByTargetData(rotateToTarget);
            if (c != null && c!= null && c != _character)
            {
                _character.CharacterMoveBase.SetRotation(c.transform.position, null);
            }
        }
    }

    public void _afterAttackCallback(int skillId)
    {
        _afterAttack = true;
        _afterAttackSkillId = skillId;

        _afterAttackLogic();
    }

    /// <summary>
    /// Polled from Update each frame, so the broadcasts wait until BattleManager reports that no
    /// character is skilling. Both carry the skiller's local grid index, and the flag is then
    /// cleared so they go out once.
    /// </summary>
    public void _afterAttackLogic()
    {
        if (!_afterAttack)
            return;

        if (Singleton<BattleManager>.Instance.HaveCharacterSkilling())
            return;

        Messenger.Broadcast<Vector2Int, int>(MSG_BATTLE.ON_BATTLE_AFTER_ATTACK.ToString(), BattleUtil.GetLocalGridIndex(BattleUtil.GetSceneGridByTargetData(_skiller).GridIndex), _afterAttackSkillId);
        Messenger.Broadcast<Vector2Int>(MSG_BATTLE.ON_CAUSE_NORMAL_ATTACK_DAMAGE.ToString(), BattleUtil.GetLocalGridIndex(BattleUtil.GetSceneGridByTargetData(_skiller).GridIndex));

        _afterAttack = false;
    }


    void _bulletOver()
    {
        End();
    }

    // 处理其他特效
    public void HandleBuffExternFx(EffectDisplayConfig.effectdisplay effectDisplayData, List<MSG.msg_EffectResultData> result, MSG.TargetData skiller)
    {
        if(effectDisplayData == null || result == null)
        {
            return;
        }

        // The buff lock is held until buff_extern_fx_delay passes. Then only results whose target
        // t_type is 2 or 3 get an effect, one per distinct row and column, and the loop stops
        // entirely at the first repeated position. Example: positions A, B, A, C give effects at A
        // and B, and C is never reached.
        Singleton<BattleManager>.Instance.Lock_BuffExternFxDelay = true;
        TimerManager.Instance.Excute(effectDisplayData.buff_extern_fx_delay, () =>
        {
            Singleton<BattleManager>.Instance.Lock_BuffExternFxDelay = false;
            var list = new List<MSG.msg_EffectResultData>();
            for (var i=0; i< result.Count; i++)
            {
                if(result[i].target.t_type != 3u && result[i].target.t_type != 2u)
                {
                    continue;
                }

                var exist = false;
                for(int j=0; j< list.Count; j++)
                {
                    if(list[j].target.pos.row == result[i].target.pos.row && list[j].target.pos.column == result[i].target.pos.column)
                    {
                        exist = true;
                        break;
                    }
                }

                if (!exist)
                {
                    var fx = CreateBuffExternFx(effectDisplayData, result[i], skiller);
                    // A position counts as used only if its effect was created, so with no
                    // buff_extern_fx configured no repeat is ever found.
                    if(fx != null)
                        list.Add(result[i]);
                }
                else
                {
                    break;
                }

                
            }
        });
    }

    public void CreateHitFx(SkillConfig.skill skillData, EffectDisplayConfig.effectdisplay effectDisplayData, MSG.msg_EffectResultData resultData, MSG.TargetData skiller)
    {
        // The result is executed at once, with no hit effect, when hit_fx_name is empty, when the
        // target's t_type is neither 2 nor 3, or when e_type is not 1. Otherwise a hit effect is
        // spawned first.
        bool excuted = false;
        if (String.IsNullOrEmpty(effectDisplayData.hit_fx_name))
        {
            _effectResultHelper.Excute(resultData, _CreateHitFxCallBack, (uint)skillData.id);
            excuted = true;
        }

        if (!excuted && resultData.target.t_type != 3u && resultData.target.t_type != 2u)
        {
            _effectResultHelper.Excute(resultData, _CreateHitFxCallBack, (uint)skillData.id);
            excuted = true;
        }

        if (!excuted && resultData.e_type != 1u)
        {
            _effectResultHelper.Excute(resultData, _CreateHitFxCallBack, (uint)skillData.id);
            excuted = true;
        }

        if (!excuted)
        {
            Vector3 offset = Vector3.zero;
            Space space = Space.Self;
            BattleUtil.OffsetParamToValue(effectDisplayData.hit_fx_offset, ref offset, ref space);
            var fxUtilData = new FxUtilData();
            fxUtilData.Pos = offset;
            fxUtilData.space = space;
            fxUtilData.FxType = FxType.Normal;
            var parent = BattleUtil.GetHitterBindingParent((HitEffBindingType)effectDisplayData.hit_target_type, resultData.target);

            fxUtilData.ParentTrans = parent;
            fxUtilData.Character = BattleUtil.GetCharacterByTargetData(skiller);
            // The result executes when the hit effect reports attack over, and each execution
            // passes _CreateHitFxCallBack so the next queued result follows.
            fxUtilData.OnAttackOver = (obj) =>
            {
                _effectResultHelper.Excute(resultData, _CreateHitFxCallBack, (uint)skillData.id);
            };


            var fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(effectDisplayData.hit_fx_name, fxUtilData) as FxBase;
            // If the effect cannot be created, the result still executes at once, so the chain
            // keeps moving.
            if (fx == null)
            {
                _effectResultHelper.Excute(resultData, _CreateHitFxCallBack, (uint)skillData.id);
                Debug.LogError("没有找到特效 : " + effectDisplayData.hit_fx_name);
            }
        }
    }

    void _CreateHitFxCallBack()
    {
        // Takes results from the front of _result in order; when none remain, End finishes the
        // run.
        if (_result != null && _result.Count > 0)
        {
            var resultData = _result[0];
            _result.RemoveAt(0);
            CreateHitFx(_skillData, _effectDisplayData, resultData, _skiller);
        }
        else
        {
            End();
        }
    }

    public FxBase CreateBuffExternFx(EffectDisplayConfig.effectdisplay effectDisplayData, MSG.msg_EffectResultData resultData, MSG.TargetData skiller)
    {
        // Returns null when no buff effect is configured; HandleBuffExternFx then records no
        // position.
        if(string.IsNullOrEmpty(effectDisplayData.buff_extern_fx))
        {
            return null;
        }

        Vector3 offset = Vector3.zero;
        Space space = Space.Self;
        // The configured offset is converted into a position and a space for the effect.
        BattleUtil.OffsetParamToValue(effectDisplayData.buff_extern_fx_offset, ref offset, ref space);
        var fxUtilData = new FxUtilData();
        fxUtilData.Pos = offset;
        fxUtilData.space = space;
        fxUtilData.FxType = FxType.Normal;
        var parent = BattleUtil.GetHitterBindingParent((HitEffBindingType)effectDisplayData.buff_extern_target_type, resultData.target);
        fxUtilData.ParentTrans = parent;
        fxUtilData.Character = BattleUtil.GetCharacterByTargetData(skiller);

        var fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(effectDisplayData.buff_extern_fx, fxUtilData) as FxBase;
        return fx;
    }

    public void Update()
    {
        // Each frame runs the after-attack check first, then the bullet timing, then every helper
        // slot.
        _afterAttackLogic();
        _characterBulletLogic.Update();
        for (var i = 0; i < _effCreateHelpers.Count; i++)
        {
            _effCreateHelpers[i].Update();
        }

        if (!_using)
            return;
    }

    public void End()
    {
        _using = false;

        if(_skillData != null)
        {
            // Take-attack and counter-attack skills queue the after-attack broadcasts, which
            // _afterAttackLogic sends now or on a later frame.
            if (BattleUtil.GetTakeAttackSkillIds().Contains(_skillData.id) || BattleUtil.GetCounterAttackSkillIds().Contains(_skillData.id))
            {
                _afterAttackCallback(_skillData.id);
            }
        }

        if (_allResultOverCallback != null)
        {
            // The callback is invoked and then cleared, so a later End without a new Trigger does
            // not call it again.
            _allResultOverCallback();
            _allResultOverCallback = null;
        }
    }

    /// <summary>
    /// Returns the first helper effect with this name whose GameObject is active, or null;
    /// CharacterBulletLogic reuses it as the first bullet.
    /// </summary>
    public FxBase GetActiveShiFaFx(string fxName)
    {
        for (var i = 0; i < _effCreateHelpers.Count; i++)
        {
            if (_effCreateHelpers[i].Fx != null && _effCreateHelpers[i].Fx.name == fxName && _effCreateHelpers[i].Fx.gameObject.activeSelf)
            {
                return _effCreateHelpers[i].Fx;
            }
        }
        return null;
    }

    void _ExcuteResultCallBack()
    {

        // Executes the results in order without visual effects, with each completion calling back
        // here, until the list is empty and End runs.
        if (_result != null && _result.Count > 0)
        {
            var result = _result[0];
            _result.RemoveAt(0);
            _effectResultHelper.Excute(result, _ExcuteResultCallBack, (uint)_skillData.id);
        }
        else
        {
            End();
        }
    }
}
