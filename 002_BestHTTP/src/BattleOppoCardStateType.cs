using UnityEngine;

/// <summary>
/// None is -1, so a default value reads as DrawCard. Use exists here but not in the own-card
/// states.
/// </summary>
public enum BattleOppoCardStateType
{
    None = -1,
    //发牌
    DrawCard = 0,
    //弃牌
    DropCard,
    //出现
    Appear,
    //待机
    Idle,
    //死亡
    Die,
    //指派
    Assign,
    //角色使用(技能/法术卡)
    Use,
}
