/*
 * Adds only an error-level log line on attach and on removal. Everything else, including the
 * effect visuals, comes from BuffBase.
 */
using UnityEngine;
using MSG;

public class BuffNotMove : BuffBase
{
    public override void OnCreate(BUFF_EFFECT_TYPE buffType, msg_EffectResultData msg, uint skillId)
    {
        base.OnCreate(buffType, msg, skillId);
    }
    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);

        RENMERIODebuger.LogError("束缚buff");
    }

    public override void OnRemove()
    {
        base.OnRemove();

        RENMERIODebuger.LogError("移除束缚buff");
    }
}
