using UnityEngine;

public enum BattleCardStateType
{
    /// <summary>
    /// None is -1, so a default value of 0 reads as DrawCard, not as unset.
    /// </summary>
    None = -1,
    //发牌
    DrawCard = 0,
    //对牌
    GiveCard,
    //弃牌
    DropCard,
    //出现
    Appear,
    //待机
    Idle,
    //观察
    Watch,
    //拖拽
    Drag,
    //死亡
    Die,
    //指派
    Assign,
    //被选状态
    PreBattle,
}
