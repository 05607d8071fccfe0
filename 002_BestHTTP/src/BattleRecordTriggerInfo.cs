/*
 * Record for a trigger row. The constructor sets its type to Trigger, and BattleRecordUtil reads
 * Param0, Pos0, Pos1 or SkillResult according to TriggerType when formatting its text.
 */
using UnityEngine;
using MSG;
using static Define;
[System.Serializable]
public class BattleRecordTriggerInfo : BattleRecordInfo
{
    public BattleRecordTriggerType TriggerType;
    public msg_TriggerSkillResult SkillResult;
    public Vector2Int Pos0;
    public Vector2Int Pos1;
    public int Param0;
    //额外的结果
    public msg_EffectResultData ExternResult;

    public BattleRecordTriggerInfo()
    {
        BattleRecordItemType = global::BattleRecordItemType.Trigger;
    }
}
