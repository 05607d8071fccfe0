/*
 * Plays a skill's bullet effects one result at a time and finishes once the bullets have landed.
 * Trigger copies the results, holds BattleManager.Lock_Bullet and calls Update at once. Each later
 * Update adds the frame time and, once the wait is reached, launches the bullet for the current
 * result. The first bullet waits bullet_delay and each later one waits bullet_duration. Each
 * bullet's landing callback spawns hit and buff effects for its own result and counts it. After as
 * many landings as there are results, End releases the lock and calls the caller's callback.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


public class CharacterBulletLogic
{
    CharacterBase _character;
    EffectDisplayConfig.effectdisplay _effectDisplayData;
    CharacterEffDisplayBase _effDisplayControl;
    string _fxName;
    MSG.TargetData _skiller;
    MSG.TargetData _selectTarget;
    /// <summary>
    /// Seconds to wait before the next launch: bullet_delay for the first bullet, bullet_duration
    /// for each later one.
    /// </summary>
    float _nextTime;
    /// <summary>
    /// Seconds accumulated since the last launch; it is reset to zero on each launch, so any
    /// overshoot past the wait is dropped.
    /// </summary>
    float _timing;
    bool _using;
    /// <summary>
    /// Index into _results of the next bullet to launch.
    /// </summary>
    int _curIndex;
    SkillConfig.skill _skillData;
    Action _bulletOver;
    /// <summary>
    /// Count of bullets whose landing callback has fired; End runs when this reaches
    /// _results.Count.
    /// </summary>
    int _hasFinishedCount;
    private List<MSG.msg_EffectResultData> _results = new List<MSG.msg_EffectResultData>();
    /// <summary>
    /// Entries still here at End are executed there with no callback and skill id 0, and then the
    /// list is cleared.
    /// </summary>
    private List<MSG.msg_EffectResultData> _resultsCheck = new List<MSG.msg_EffectResultData>();

    private void End()
    {
        Singleton<BattleManager>.Instance.Lock_Bullet = false;
        _using = false;
        for(int i=0; i< _resultsCheck.Count; i++)
        {
            var tmp = new EffectResultHelper();
            tmp.Excute(_resultsCheck[i], null, 0u);
        }
        _resultsCheck.Clear();
        if (_bulletOver != null)
        {
            // Cleared before the call, so a Trigger started by the callback keeps its own callback,
            // and the callback fires at most once per Trigger.
            var bulletOver = _bulletOver;
            _bulletOver = null;
            bulletOver();
        }
    }

    public void Trigger(SkillConfig.skill skillData,
        CharacterEffDisplayBase effDisplayControl,
        List<MSG.msg_EffectResultData> results,
        EffectDisplayConfig.effectdisplay effectDisplayData,
        MSG.TargetData skiller,
        MSG.TargetData selectTarget,
        Action bulletOver)
    {
        if(skillData != null && skillData.id == 1110010)
        {
            Debug.LogError("xxxxxxxxxxxxxxxxxx");
        }

        Debug.LogError("触发bullet机制开始 !--------------");
        _bulletOver = bulletOver;
        // With no results nothing is launched, so End runs at once and the callback still fires.
        if (results == null || results.Count == 0)
        {
            End();
            return;
        }
        Debug.LogError("触发bullet机制开始2 !-------------- "+results.Count);
        _effDisplayControl = effDisplayControl;
        // Copied element by element, so later changes to the caller's list do not change which
        // bullets fly.
        _results.Clear();
        for (int i = 0; i < results.Count; i++)
        {
            _results.Add(results[i]);
        }
        _effectDisplayData = effectDisplayData;
        _skiller = skiller;
        _selectTarget = selectTarget;
        _fxName = effectDisplayData.bullet_fx_name;
        _skillData = skillData;

        _timing = 0f;
        _nextTime = _effectDisplayData.bullet_delay;
        _curIndex = 0;
        _hasFinishedCount = 0;

        _using = true;
        Singleton<BattleManager>.Instance.Lock_Bullet = true;
        // Calling Update here lets a bullet_delay of zero, or one shorter than the frame time,
        // launch the first bullet in this same frame.
        Update();
    }

    public void Update()
    {
        if (_using)
        {
            _timing += Time.deltaTime;

            // Example: bullet_delay 0.2, bullet_duration 0.1 and three results give launches near
            // 0.2, 0.3 and 0.4 seconds, each up to a frame later.
            if (_timing >= _nextTime)
            {
                _triggerOneResult();
                _timing = 0;
                _curIndex = _curIndex + 1;
                _nextTime = _effectDisplayData.bullet_duration;
                // All bullets have been launched, so timing stops and the lock is released; End
                // still waits for the landings.
                if (_curIndex >= _results.Count)
                {
                    _using = false;

                    Singleton<BattleManager>.Instance.Lock_Bullet = false;
                }
            }
        }
    }

    private void _triggerOneResult()
    {
        Debug.LogError("_triggerOneResult :    _result.count = " + _results.Count + "    _curIndex = " + _curIndex);
        if (_results.Count > _curIndex)
        {
            _createBulletFx(_skillData, _fxName, _effectDisplayData, _skiller, _selectTarget, _results[_curIndex]);
        }
    }

    public FxBase _createBulletFx(SkillConfig.skill skillData, string fxName, EffectDisplayConfig.effectdisplay effectDisplayData, MSG.TargetData skiller, MSG.TargetData selectTarget, MSG.msg_EffectResultData result)
    {
        FxUtilData fUDataBullet = new FxUtilData();

        fUDataBullet.Pos = Vector3.zero;
        fUDataBullet.space = Space.Self;
        fUDataBullet.ParentTrans = BattleUtil.GetBindingParent((EffBindingType)effectDisplayData.bullet_target_type, skiller, selectTarget, null);
        fUDataBullet.FxType = FxType.Bullet;
        fUDataBullet.MoveBehaviorType = (MoveBehaviorType)effectDisplayData.bullet_type;
        fUDataBullet.BulletTarget = result.target;
        fUDataBullet.Speed = effectDisplayData.bullet_speed;

        // Runs when this bullet's effect reports attack over. The result is captured per bullet,
        // so each landing handles only its own result.
        fUDataBullet.OnAttackOver = (obj) =>
        {
            _effDisplayControl.CreateHitFx(skillData, effectDisplayData, result, skiller);
            _effDisplayControl.HandleBuffExternFx(effectDisplayData, new List<MSG.msg_EffectResultData>() { result }, skiller);

            _hasFinishedCount++;
            _resultsCheck.Remove(result);
            if (_hasFinishedCount >= _results.Count)
            {
                End();
            }
        };
        var fx = _effDisplayControl.GetActiveShiFaFx(fxName);
        if (fx == null)
        {
            Debug.LogError("fx == null");
            fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(fxName, fUDataBullet) as FxBase;
        }
        else
        {
            Debug.LogError("fx != null");
            // The first bullet reinitialises the matching active cast effect found in the
            // display's helper slots; later bullets spawn new effects from the scene effect
            // control.
            if (_curIndex > 0)
            {
                fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(fxName, fUDataBullet) as FxBase;
            }
            else
            {
                fx.OnInit(fUDataBullet, fx.Pool);
            }
        }

        return fx as FxBase;
    }
}

/// <summary>
/// Holder for a single effect result.
/// </summary>
public class BulletBindingData
{
    public MSG.msg_EffectResultData Results;
}
