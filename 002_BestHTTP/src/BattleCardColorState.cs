using UnityEngine;

/// <summary>
/// None is 0, so a default value shows no guide colour.
/// </summary>
public enum BattleCardColorState
{
    None,
    Green, //指引类型下 可选
    Yellow,//指引类型下 不可选
    Blue,  //指引类型下 已选和限制选择3个以下
}
