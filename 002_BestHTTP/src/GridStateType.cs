using UnityEngine;


/// <summary>
/// None is 0 and is the default; every other state follows in declaration order.
/// </summary>
public enum GridStateType
{
    None,
    //普通
    Normal,
    //可达
    CanMove,
    //可交换（点选卡组交换中）
    CanSwap,
    //可指派
    CanAssign,
    //可攻击
    CanBeAttackChar,
    //可使用
    CanUse,
}
