/*
 * Serializable setting groups that are edited in the Unity inspector, where each Header attribute
 * labels the field below it. The battle groups hold card drag, idle, draw, curl-up and watch
 * timings and sizes, energy timing, character outline and fade values, UI alpha and camera limits.
 * The remaining groups hold scene names, SDK login types and summoner hit effects ordered by
 * priority.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗里的卡牌操作表现配置 <para/>
/// 位置:BattleUIPrefabs/BattleManager 脚本_BattleValue
/// </summary>
[Serializable]
public class BattleCardOperateDisplayData
{
    /// <summary>
    /// Public fields are serialized anyway; SerializeField adds nothing more, and Header supplies
    /// the inspector label.
    /// </summary>
    [SerializeField]
    [Header("拖拽_卡牌大小")]
    public float Drag_Scale = 0.3f;
    [SerializeField]
    [Header("拖拽_横向滑动期间最大角度")]
    public float Drag_HengXiang_Max = 50;
    [SerializeField]
    [Header("拖拽_横向滑动_角度的旋转速度")]
    public float Drag_HengXiang_Speed = 3000;
    [SerializeField]
    [Header("拖拽_纵向滑动期间最大角度")]
    public float Drag_ZongXiang_Max = 50;
    [SerializeField]
    [Header("拖拽_纵向滑动_角度的旋转速度")]
    public float Drag_ZongXiang_Speed = 3000;

    [SerializeField]
    [Header("拖拽_向后倾斜幅度")]
    public float Drag_QingXieValue = 15;
    [SerializeField]
    [Header("拖拽_顺时针倾斜幅度")]
    public float Drag_ShunShiZhenQingXieValue = 5;

    [SerializeField]
    [Header("拖拽_效果完成时间")]
    public float Drag_FinishTime = 0.5f;
    [SerializeField]
    [Header("拖拽_手指偏移")]
    public float Drag_TouchOffset = 30;

    [SerializeField]
    [Header("待机_大小")]
    public float Idle_Scale = 0.43f;

    [SerializeField]
    [Header("待机_蜷缩_大小")]
    public float Idle_CurlUp_Scale = 0.35f;
    [SerializeField]
    [Header("待机_卡牌到待机状态时间")]
    public float CardToIdleSpeed = 1000;

    [SerializeField]
    [Header("出现_大小")]
    public float Appear_Scale = 0.55f;

    [SerializeField]
    [Header("抽卡阶段1时间")]
    public float Draw_Time1 = 3;
    [SerializeField]
    [Header("抽卡阶段2时间")]
    public float Draw_Time2 = 0.2f;
    [SerializeField]
    [Header("抽卡_敌方有效抽卡速度")]
    public float Draw_OppoDragSpeed = 500;

    [SerializeField]
    [Header("蜷缩时间")]
    public float CurlUp_Time = 0.3f;
    [SerializeField]
    [Header("蜷缩_我方的蜷缩宽度")]
    public float CurlUp_MyAllWidth = 150;
    [SerializeField]
    [Header("蜷缩_敌方的蜷缩宽度")]
    public float CurlUp_OppoAllWidth = 50;
    [SerializeField]
    [Header("蜷缩_颜色值")]
    public Color CurlUp_Color = new Color(0.7f, 0.7f, 0.7f, 1);
    [SerializeField]
    [Header("蜷缩_整体蜷缩位置Y")]
    public float CurlUp_Y = -382;
    [SerializeField]
    [Header("蜷缩_整体蜷缩大小")]
    public float CurlUp_Scale = 0.85f;

    [SerializeField]
    [Header("查看_时间")]
    public float Watch_Time = 0.05f;
    [SerializeField]
    [Header("查看_技能描述")]
    public float Watch_Desc = 0.5f;

    [SerializeField]
    [Header("卡牌_拖回来位置")]
    public int BattleCardDragBackPos = 165;
    [SerializeField]
    [Header("卡牌_拖出去位置")]
    public int BattleCardToDragPos = 115;

}

/// <summary>
/// 战斗的能量显示表现控制 <para/>
/// 位置:BattleUIPrefabs/BattleManager 脚本_BattleValue
/// </summary>
[Serializable]
public class BattleEnergyPanelValue
{
    [SerializeField]
    [Header("能量出现间隔")]
    public float EnergyDuration = 0.3f;
}

/// <summary>
/// 战斗里的角色的表现控制 <para/>
/// 位置:BattleUIPrefabs/BattleManager 脚本_BattleValue
/// </summary>
[Serializable]
public class BattleCharacterValue
{
    [SerializeField]
    [Header("立即执行")]
    public bool ChangeAtSoon;

    /// <summary>
    /// These public fields have no Header, so they appear in the inspector under the previous
    /// heading.
    /// </summary>
    public Color OutlineColorSelf = new Color(0.2f, 0.2f, 0.2f);
    public Color OutlineColorOppo = new Color(0.2f, 0.2f, 0.2f);
    public float OutlineValue = 1;

    [SerializeField]
    [Header("攻击标变化的间隔")]
    public float AttackFxDuration = 0.15f;

    public Color CanNotOperateColor = new Color(0.5f, 0.5f, 0.5f);

    public float CharacterAppearDelay = 0.4f;
    public float BattleCardFieldAlphaDuration = 0.15f;
    public float BattleCardFieldExistDuration = 0.77f;

}


/// <summary>
/// 战斗 相关UI的表现 <para/>
/// 位置:BattleUIPrefabs/BattleManager 脚本_BattleValue
/// </summary>
[Serializable]
public class BattleUIValue
{
    [SerializeField]
    [Header("换卡界面背景的alpha值(越高越黑)")]
    public float ChangeCardPanelAlphaValue = 0.75f;
}

/// <summary>
/// 战斗 镜头的限制值 <para/>
/// 位置:BattleUIPrefabs/BattleManager 脚本_BattleValue
/// </summary>
[Serializable]
public class BattleCameraValue
{
    [SerializeField]
    [Header("镜头初始值")]
    public Vector3 InitCameraPos = new Vector3(0, 15.6f, -18.5f);
    /// <summary>
    /// LimitX, LimitY and LimitZ are each ordered low then high. The initial position (0, 15.6,
    /// -18.5) lies on an edge of each range: at the top of x, the bottom of y and the bottom of z.
    /// </summary>
    public Vector2 LimitX = new Vector2(-6, 0);
    public Vector2 LimitY = new Vector2(15.6f, 23);
    public Vector2 LimitZ = new Vector2(-18.5f, -12);
}

/// <summary>
/// 战斗 召唤者的受击预制体列表
/// </summary>
[Serializable]
public class BattleSummonerHit : IComparable<BattleSummonerHit>
{
    /// <summary>
    /// 特效组的名字
    /// </summary>
    public string FxName;
    /// <summary>
    /// 优先级
    /// </summary>
    public uint Value = 50;

    public int CompareTo(BattleSummonerHit other)
    {
        // Compares other against this instance, which reverses the usual order so that sorting
        // puts higher Value first. For example, values 80 and 50 sort as 80, 50. other must not be
        // null.
        return other.Value.CompareTo(Value);
    }
}

/// <summary>
/// 挂在ZSettings上的场景预制体配置
/// </summary>
[Serializable]
public class SceneValue
{
    [SerializeField]
    [Header("主界面")]
    public string MainSceneName = "scene_zhujiemian";//场景的名字
    [SerializeField]
    [Header("选人界面")]
    public string SelectRoleSceneName = "scene_xinxuanrenjiemian";//场景的名字
}

/// <summary>
/// 挂在ResSettings上的第三方SDK的配置
/// </summary>
[Serializable]
public class SDKValue
{
    [SerializeField]
    [Header("可以登录的SDK")]
    public List<SDKType> SDKLoginTypes;
}

/// <summary>
/// 挂在ResSettings上的热更新配置
/// </summary>
[Serializable]
public class HotValue
{
}
