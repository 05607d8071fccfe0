/*
 * Refreshes the target character's skill display when silence is added and when it is removed,
 * each time after BuffBase has run, so the display reads the state the base methods leave.
 */
using MSG;
using UnityEngine;

public class BuffSilent : BuffBase
{
    public BuffSilent()
    {

    }

    public override void OnCreate(BUFF_EFFECT_TYPE buffType, MSG.msg_EffectResultData msg, uint skillId)
    {
        base.OnCreate(buffType, msg, skillId);
    }

    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);

        _character.CharacterUIBase.UpdateTakeSkillDisplay();
    }

    public override void OnRemove()
    {
        base.OnRemove();

        _character.CharacterUIBase.UpdateTakeSkillDisplay();
    }
}
