/*
 * Flags the target character as taunting while the buff is active. OnAdd sets
 * CharacterEffState.Taunt and OnRemove clears it, each after BuffBase runs and with a log line.
 * OnMoveOver adds nothing to the base.
 */
using MSG;
using System.Collections.Generic;
using UnityEngine;

public class BuffTaunt : BuffBase
{
    List<CharacterBase> _beTaunted = new List<CharacterBase>();

    public BuffTaunt()
    {

    }

    public override void OnCreate(BUFF_EFFECT_TYPE buffType, MSG.msg_EffectResultData msg, uint skillId)
    {
        base.OnCreate(buffType, msg, skillId);

    }

    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);

        RENMERIODebuger.LogError("增加嘲讽buff");

        _character.CharacterUtilData.CharacterEffState.Taunt = true;
    }

    public override void OnRemove()
    {
        base.OnRemove();

        RENMERIODebuger.LogError("移除嘲讽buff");

        _character.CharacterUtilData.CharacterEffState.Taunt = false;
    }

    public override void OnMoveOver()
    {
        base.OnMoveOver();
    }

}
