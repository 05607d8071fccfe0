/*
 * Its one override only calls the base, so it acts like BuffBase.
 */
using UnityEngine;
using MSG;

public class BuffFirstBackAttack : BuffBase
{
    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);
    }
}
