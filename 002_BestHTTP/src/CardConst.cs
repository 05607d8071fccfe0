/*
 * Small enums for card display mode, explanation panel side, operation variant and the field to
 * sort cards by, each numbered from 0.
 */
using UnityEngine;

public enum CardDisplayType
{
    None,
    Buy,
    //卡牌下面显示框
    LowerFrame,
}
public enum CardExplainPosType
{
    Left,
    Up,
    Right,
    Down
}

public enum CardOperateType
{
    OldType,
    Type1,
    Type2,
}

public enum CardSort
{
    Id,
    Group,
    Type,
    Kind,
    Grade,
    Color,
    //中心点
    CPoint,
    Cost,
    Lv,
    Upgrade,
}
