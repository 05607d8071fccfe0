/*
 * Every override only calls its BuffBase counterpart, so this buff type behaves like the base
 * class and adds no state.
 */
using MSG;
using UnityEngine;

public class BuffTrunFalse : BuffBase
{
    public BuffTrunFalse()
    {

    }


    public override void OnCreate(BUFF_EFFECT_TYPE buffType, MSG.msg_EffectResultData msg, uint skillId)
    {
        base.OnCreate(buffType, msg, skillId);
    }

    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
}
