/*
 * Marks the target character as stoned and asks it to refresh its health based on its current
 * numbers; OnRemove clears the mark.
 */
using MSG;
using UnityEngine;

public class BuffStone : BuffBase
{
    int _cur;
    int _max;
    int _oldMax;
    int _add;

    public BuffStone()
    {

    }


    public override void OnCreate(BUFF_EFFECT_TYPE buffType, MSG.msg_EffectResultData msg, uint skillId)
    {
        base.OnCreate(buffType, msg, skillId);
    }

    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);

        CharacterPropertyUpdateType updateType = CharacterPropertyUpdateType.AddAttack;
        _cur = _character.CharacterUtilData.CurHealth;
        _max = _character.CharacterUtilData.MaxHelth;

        // Picks the update from health. Current 5 and max 10 give ReduceHealth. Current 12 and max
        // 12, above an initial max of 10, give AddHealth. Current, max and initial all equal give
        // ToHealth. The AddAttack start value is always replaced.
        if (_cur < _max)
        {
            updateType = CharacterPropertyUpdateType.ReduceHealth;
        }
        else if (_max > _character.CharacterUtilData.InitMaxHealth)
        {
            updateType = CharacterPropertyUpdateType.AddHealth;
        }
        else
        {
            updateType = CharacterPropertyUpdateType.ToHealth;
        }

        _character.OnCharacterPropertyUpdate(updateType);

        _character.CharacterUtilData.CharacterEffState.Stone = true;
    }

    public override void OnRemove()
    {
        base.OnRemove();

        _character.CharacterUtilData.CharacterEffState.Stone = false;
    }
}
