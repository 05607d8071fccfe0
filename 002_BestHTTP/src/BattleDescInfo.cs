using System;
using UnityEngine;

public class BattleDescInfo
{
    /// <summary>
    /// 玩家ID
    /// </summary>
    public UInt32 PlayerId;

    /// <summary>
    /// Queue index set by the side panel on Insert; 0 until then.
    /// </summary>
    public Int32 Index;
    /// <summary>
    /// 提示类型类型
    /// </summary>
    public BattleDescType BattleDescType;

    /// <summary>
    /// 卡牌ID
    /// </summary>
    public Int32 CardId;
    /// <summary>
    /// 卡牌的等级
    /// </summary>
    public Int32 CardLv;

    /// <summary>
    /// 技能ID
    /// </summary>
    public Int32 SkillId;

    /// <summary>
    /// [播放时间]
    /// </summary>
    public float LiveTime = 3f;
}
