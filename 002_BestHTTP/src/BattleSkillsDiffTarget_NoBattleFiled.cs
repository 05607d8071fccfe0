/*
 * Adds every received skill result to the inherited other-results list and logs that list; it has
 * no Excute of its own, so playback is left to the base class.
 */
using MSG;
using System.Collections.Generic;

public class BattleSkillsDiffTarget_NoBattleFiled : BattleSkillsDiffTarget_Base
{
    public override void Receive(List<msg_TriggerSkillResult> results, TargetData selectTarget)
    {
        base.Receive(results, selectTarget);

        for (int i = 0; i < results.Count; i++)
        {
            _otherResults.Add(results[i]);
        }

        RENMERIODebuger.LogALNOZO(this.GetType() + "/Receive()/_otherResults.Count ==" + _otherResults.Count);

        BattleUtil.Log_SkillResults(_otherResults);
    }
}
