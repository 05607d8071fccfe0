/*
 * Where a skill effect attaches. Values are pinned, skip 8, and reserve 25 for None.
 */
using UnityEngine;

public enum EffBindingType
{
    SkillerPoint = 1,
    SkillerGrid = 2,
    SkillerTrans = 3,
    TargetPoint = 4,
    TargetGrid = 5,
    Other = 6,
    SkillerWeapon = 7,
    BindBone = 9,
    UI = 10,
    World = 11,
    //特例需求（代码特例使用）
    None = 25,
}
