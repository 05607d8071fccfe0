using UnityEngine;

/// <summary>
/// 特殊卡牌类型 角色 随从 技能 区间发牌
/// </summary>
public enum CardSpecialType
{
    /// <summary>
    /// Normal is 0 and is the default; YueQian is 1.
    /// </summary>
    Normal,//普通 1-9
    YueQian,//跃迁
}
