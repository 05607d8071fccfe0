/*
 * Buff that lengthens a character's move distance by a stored delta, adding it on attach and
 * subtracting the same value on removal.
 */
using MSG;
using UnityEngine;

public class BuffAddMoveDistance : BuffBase
{
    private int _add;

    public BuffAddMoveDistance()
    {

    }

    public override void OnCreate(BUFF_EFFECT_TYPE buffType, msg_EffectResultData msg, uint skillId)
    {
        base.OnCreate(buffType, msg, skillId);

        _add = _msg.ext_list[1];
    }

    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);

        _character.CharacterUtilData.AddMoveDis += _add;
        // Only a positive delta triggers this step: if the buffed character is the one its owner's
        // input currently has selected, the selection is re-evaluated through
        // OnChangeCurSelect(false); removal does no such refresh.
        if (_add > 0)
        {
            var inputBase = BattleManager.Instance.BattleMode.BattleInputBases[_character.CharacterUtilData.PlayerId];
            if (inputBase != null)
            {
                var curSelect = inputBase.CurSelect as CharacterBase;
                if (curSelect == _character)
                {
                    inputBase.OnChangeCurSelect(false);
                }
            }
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();

        _character.CharacterUtilData.AddMoveDis -= _add;
    }
}
