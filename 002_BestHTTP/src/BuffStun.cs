/*
 * Adds no game-state change of its own: beyond BuffBase's add and remove handling, it only writes
 * a log line on each.
 */
using MSG;
using UnityEngine;

public class BuffStun : BuffBase
{
    public BuffStun()
    {

    }


    public override void OnCreate(BUFF_EFFECT_TYPE buffType, MSG.msg_EffectResultData msg, uint skillId)
    {
        base.OnCreate(buffType, msg, skillId);
    }

    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);

        RENMERIODebuger.LogError("增加眩晕buff");
    }

    public override void OnRemove()
    {
        base.OnRemove();

        RENMERIODebuger.LogError("移除眩晕buff");
    }
}
