using UnityEngine;

/// <summary>
/// None is 0 and is the default; the other values follow declaration order.
/// </summary>
public enum BattleDescType
{
    None,
    //选择角色
    UseCardSelectTarget,
    TakeSkillSelectTarget,
    //技能详情
    Skill,
    TakeSkill,
    //法术卡详情
    UseMagicCard,
    //元素战灵详情
    ZiYuanZhanLing,
    //地标战灵详情
    KaDianZhanLing,
}
