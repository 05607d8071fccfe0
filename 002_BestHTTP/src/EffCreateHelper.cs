/*
 * Spawns one named effect after an optional delay and keeps every spawned effect so they can be
 * returned to their pools later. Trigger stores the parameters and starts a timer. The owner must
 * call Update each frame so the effect is created once the delay has passed. A new Trigger
 * overwrites any pending one, and Fx returns the most recently created effect. RecicleFxs unspawns
 * all tracked effects through their pools and clears the list.
 */
using MSG;
using UnityEngine;
using System.Collections.Generic;

public class EffCreateHelper
{
    CharacterEffDisplayBase _displayController;

    bool _start = false;
    float _timing = 0;
    string _fxName;
    EffBindingType _effBindingType;
    Vector3 _offset;
    Space _space;
    float _delay;
    TargetData _skiller;
    TargetData _selectTarget;
    FxBase _fx;
    bool _bornEff = false;
    int _changeLayer = -1;

    public FxBase Fx
    {
        get
        {
            return _fx;
        }
    }

    List<FxBase> _allFxs = new List<FxBase>();
    public EffCreateHelper(CharacterEffDisplayBase displayController)
    {
        _displayController = displayController;
    }

    public void Trigger(string fxName, EffBindingType effBindingType, string offsetParam, float delay, TargetData skiller, TargetData selectTarget, bool bornEff = false,int changeLayer=-1)
    {
        _fxName = fxName;
        _effBindingType = effBindingType;
        _delay = delay;
        _skiller = skiller;
        _selectTarget = selectTarget;
        _bornEff = bornEff;
        BattleUtil.OffsetParamToValue(offsetParam, ref _offset, ref _space);

        _changeLayer = changeLayer;
        // With zero delay, Update runs immediately. Timing becomes this frame's deltaTime, so the
        // effect appears in the same call whenever that delta is positive.
        if (_delay == 0)
        {
            _start = true;
            _timing = 0;
            Update();
        }
        else
        {
            _start = true;
            _timing = 0;
        }
    }

    public void End()
    {
        _start = false;
    }

    public void Update()
    {
        if (_start)
        {
            _timing += Time.deltaTime;
            // The strict comparison means the effect spawns on the first frame after the
            // accumulated time passes the delay. End then stops the timer, so one trigger spawns
            // exactly one effect.
            if (_timing > _delay)
            {
                _fx = CreateFx(_fxName, _offset, _space, _effBindingType, _skiller, _selectTarget);
                if (_changeLayer != -1)
                {
                    _fx.ChangeLayer(_changeLayer);
                }
                _allFxs.Add(_fx);
                End();
            }
        }
    }

    /// <summary>
    /// For birth effects, the display controller's character becomes the binding fallback. It also
    /// supplies the owner and parent when the skiller or binding gives none.
    /// </summary>
    public FxBase CreateFx(string fxName, Vector3 offset, Space offsetSpace, EffBindingType effBindingType, TargetData skiller, TargetData selectTarget)
    {
        FxUtilData referData = new FxUtilData();

        referData.Pos = offset;
        referData.space = offsetSpace;
        referData.ParentTrans = BattleUtil.GetBindingParent(effBindingType, skiller, selectTarget, _bornEff == true ? _displayController.Character : null);
        referData.FxType = FxType.Normal;
        referData.Character = BattleUtil.GetCharacterByTargetData(skiller);
        if (_bornEff)
        {
            if (referData.Character == null)
            {
                referData.Character = _displayController.Character;
            }
            if (referData.ParentTrans == null)
            {
                referData.ParentTrans = _displayController.Character.transform;
            }
        }

        FxBase fx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(fxName, referData) as FxBase;

        return fx;
    }

    /// <summary>
    /// Each effect goes back to its own pool. Clearing the list afterwards keeps a second call from
    /// unspawning them again.
    /// </summary>
    public void RecicleFxs()
    {
        for (int i = 0; i < _allFxs.Count; i++)
        {
            _allFxs[i].Pool.UnSpawn(_allFxs[i]);
        }
        _allFxs.Clear();
    }
}
