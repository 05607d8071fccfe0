/*
 * Where a hit effect attaches. Values are pinned, skip 8, and reserve 25 for None.
 */
using UnityEngine;

public enum HitEffBindingType
{
    HitterPoint = 1,
    HitterGrid = 2,
    HitterForColliderHeight = 3,
    SelectGrid = 4,
    AllScreen = 5,
    UI = 6,
    Other = 7,
    BindBone = 9,
    HitterTrans = 10,
     //特例需求（代码特例使用）
    None = 25,
}
