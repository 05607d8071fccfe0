/*
 * Each override just calls the base, so this buff only gets BuffBase's configured effect display
 * on add and removal.
 */
using UnityEngine;
using MSG;

public class BuffNeverHeals : BuffBase
{
    public override void OnCreate(BUFF_EFFECT_TYPE buffType, msg_EffectResultData msg, uint skillId)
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
