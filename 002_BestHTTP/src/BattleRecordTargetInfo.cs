/*
 * Record for a target row. The constructor fixes its item type to Target, and
 * BattleRecordTargetItem fills Show_E_Type and ExtParams from ResultData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using NorlaLix;
using MSG;
using static Define;

/// <summary>
/// 战斗记录的目标信息
/// </summary>
[System.Serializable]
public class BattleRecordTargetInfo : BattleRecordInfo
{
    public BattleRecordTargetInfo()
    {
        BattleRecordItemType = global::BattleRecordItemType.Target;
    }

    //效果结果数据
    public msg_EffectResultData ResultData;

    //要显示的效果类型
    public uint Show_E_Type;

    //扩展参数
    public List<int> ExtParams;
}
