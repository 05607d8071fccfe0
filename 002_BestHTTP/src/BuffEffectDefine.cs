/*
 * Buff table effect codes, plus the layer and anchor position used for buff visuals. Each member
 * carries an EnumLabel string in Chinese. Effects are numbered from 1000 upward by their position,
 * while BUFF_LAYER and BUFF_TARGET_POS pin every value explicitly, starting at 1.
 */
using UnityEngine;

//Buff表效果类型
public enum BUFF_EFFECT_TYPE_CHINESE
{

    #region 光环、阵法

    /// <summary>
    /// Only this member and BET_Add_Attack have explicit values. Every later effect number
    /// therefore depends on its position, and inserting a member shifts every member after it.
    /// </summary>
    [EnumLabel("光环")]
    BET_Aureole = 1000,
    //攻击 
    [EnumLabel("攻击+X")]
    BET_Add_Attack = 1001,
    //生命值
    [EnumLabel("生命值+X(血量上限和血量都加)")]
    BET_Add_HpMax,

    #endregion


    #region 不可叠加

    /// <summary>
    /// Implicitly 1003, one past BET_Add_HpMax at 1002.
    /// </summary>
    [EnumLabel("先攻")]
    BET_First_Attack,
    [EnumLabel("先反")]
    BET_First_BackAtk,
    [EnumLabel("移动距离+1")]
    BET_Move_Distance,
    [EnumLabel("怯战(反击)")]
    BET_Not_BackAtk,
    [EnumLabel("禁足(移动)")]
    BET_Not_Move,
    [EnumLabel("眩晕(移动,攻击,反击)")]
    BET_Not_All,
    [EnumLabel("沉默(封印单位技能（除基础）和当前buff效果)")]
    BET_Silence,
    [EnumLabel("圣盾 豁免一次伤害")]
    BET_Shield,
    [EnumLabel("攻击力成为")]
    BET_AttackTo,
    [EnumLabel("血量成为")]
    BET_HpToValue,
    [EnumLabel("获得技能")]
    BET_GetSkill,
    [EnumLabel("成为召唤点")]
    BET_TrunCallPoint,
    [EnumLabel("策略卡的伤害和治疗翻倍")]
    BET_AddEffectPer,
    [EnumLabel("嘲讽")]
    BET_Sneer,
    [EnumLabel("不会战斗死亡 会剩最后一滴血")]
    BET_NoDead,
    [EnumLabel("践踏")]
    BET_TreadOn,
    [EnumLabel("攻击距离 + X")]
    BET_AddAtkDistance,
    [EnumLabel("无视圣盾 无视圣盾效果 并破盾")]
    BET_DisregardShield,
    [EnumLabel("致死 无法恢复生命")]
    BET_NeverHeals,
    [EnumLabel("跃迁 跃迁（在牌堆顶可以直接进场）")]
    BET_Transition,
    [EnumLabel("超然  超然（只受指定效果影响）")]
    BET_Detached,
    [EnumLabel("限伤害 每次最多掉 血上限万分比")]
    BET_LimitHurt,
    [EnumLabel("己同敌恢复 敌同己掉血")]
    BET_Together,
    [EnumLabel("所有指向法术 随机选择目标 前提必须满足 目标结果")]
    BET_RandomTarget,

    [EnumLabel("卡牌费用减少")]
    BET_RateRelief,

    [EnumLabel("获得此单位的控制权")]
    BET_ControlHero,

    [EnumLabel("化虚")]
    BET_TrunFalse,

    [EnumLabel("力竭")]
    BET_ExhaustedWar,
    #endregion

    /// <summary>
    /// Outside both regions. Counting on from BET_ExhaustedWar at 1030 gives 1031, and
    /// BET_Cure2Hurt ends the list at 1034.
    /// </summary>
    [EnumLabel("卡牌费用减少")]
    BET_Petrification,

    [EnumLabel("死触")]
    BET_Deathtouch,

    [EnumLabel("暴击")]
    BET_DoubleHurt,
    
    [EnumLabel("治疗变伤害")]
    BET_Cure2Hurt,
}
//================================================================================

public enum BUFF_LAYER
{
    /// <summary>
    /// Values start at 1, so a default zero BUFF_LAYER matches no member.
    /// </summary>
    [EnumLabel("与角色同个层级")]
    Character = 1,
    [EnumLabel("脚底")]
    Bottom = 2,
}

public enum BUFF_TARGET_POS
{
    [EnumLabel("屏幕")]
    Screen = 1,
    [EnumLabel("角色上")]
    Character = 2,
    [EnumLabel("头顶")]
    Head = 3,
    [EnumLabel("格子上")]
    Grid = 4,
}
