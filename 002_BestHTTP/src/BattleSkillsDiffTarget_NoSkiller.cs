/*
 * Handles results that have no target or no target position: Receive only logs them, and Excute
 * runs each result's effect list through the inherited effect helper with null as the second
 * argument and the skill id.
 */
using MSG;
using System.Collections.Generic;

public class BattleSkillsDiffTarget_NoSkiller : BattleSkillsDiffTarget_Base
{
    public override void Receive(List<msg_TriggerSkillResult> results, TargetData selectTarget)
    {
        base.Receive(results, selectTarget);

        RENMERIODebuger.LogALNOZO(this.GetType() + "/Receive()/_otherResults.Count ==" + _otherResults.Count);

        BattleUtil.Log_SkillResults(_otherResults);
    }

    public override void Excute()
    {
        base.Excute();

        for (int i = 0; i < _results.Count; i++)
        {
            _effectResultHelper.Excute(_results[i].result, null, _results[i].skill_id);
        }
    }
}
