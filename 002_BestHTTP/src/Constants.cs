/*
 * Holds Inspector-tunable settings for the guide, for purchase testing and for how battle cards
 * are shown. The classes have no logic, and other code reads their public fields directly. Because
 * each class is [Serializable], Unity saves its field values when the class is held in a
 * serialized field of a component or asset. Field initializers supply the defaults for new
 * instances.
 */
using System;
using UnityEngine;

[Serializable]
public class GuideStaticData
{
    [SerializeField]
    [Header("测试引导")]
    public int TestGuide;
    [SerializeField]
    [Header("战斗引导开启")]
    public bool GuideEnable = true;
    [SerializeField]
    [Header("外围引导开启")]
    public bool NoBattleGuideEnable = true;
    [SerializeField]
    [Header("系统全开启")]
    public bool SystemEnable = true;
    /// <summary>
    /// The stage ids are uint and are plain numeric defaults that can be changed in the Inspector.
    /// </summary>
    [Header("新手第一关")]
    [SerializeField]
    public uint NewPlayerStageId = 1000101;

    [Header("老手开始前的一关")]
    [SerializeField]
    public uint OldPlayerAutoPassEndStageId = 1000104;

    [Header("老手开始关卡")]
    [SerializeField]
    public uint OldPlayerStageId = 1000105;

    [Header("冒险引导最后一关")]
    [SerializeField]
    public uint EndStageId = 1000107;

    [Header("新手教程引导最后一关")]
    [SerializeField]
    public uint NewerLastStageId = 100101;
}

[Serializable]
public class PayStaticData
{
    [Header("测试购买")]
    [SerializeField]
    public bool TestPay;
}

[Serializable]
public class BattleCardShowParam
{
    [Header("不能使用的时候字体是否跟着置灰")]
    [SerializeField]
    public bool CardCannotUseFontNotify;

    [Header("技能描述面板大小")]
    [SerializeField]
    public float SkillDescPanelScale = 1.2f;

    [Header("不能使用的时候的卡的颜色值")]
    [SerializeField]
    public Color CardCannotUseColor = new Color(0.2f, 0.2f, 0.2f, 0.2f);

    [Header("不能使用时候的置黑时间")]
    [SerializeField]
    public float CardCannotUseDuration = 0.35f;
}

[Serializable]
public class BattleWatchCardParam
{
    [Header("战场_查看英雄卡牌描述右边位置")]
    [SerializeField]
    public Vector3 Battle_CardField_Card_Desc_Right_Pos= new Vector3(184, 235, 0);

    [Header("战场_查看英雄卡牌左边位置")]
    [SerializeField]
    public Vector3 Battle_CardField_BUFF_Desc_Left_Pos = new Vector3(-584, 195, 0);

    [Header("战场_查看英雄卡牌大小")]
    [SerializeField]
    public float Battle_CardField_Card_Scale = 0.75f;

    [Header("战场_查看英雄卡牌长按时间")]
    [SerializeField]
    public float Battle_CardField_Card_Time = 0.7f;

    [Header("战场_查看英雄buff时间")]
    [SerializeField]
    public float Battle_CardField_ShowBuff_Time = 0.5f;
}
