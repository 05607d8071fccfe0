/*
 * Clears the inherited _tick flag when built and, on execute, logs and calls StepComplete at once.
 */
using UnityEngine;

public class PoltCommandPause : PoltCommand
{
    public PoltCommandPause(PoltConfig.polt polt, PoltUI ui) : base(polt, ui)
    {
        _tick = false;
    }

    public override void OnExecute()
    {
        base.OnExecute();
        RENMERIODebuger.LogWarning("暂停");
        StepComplete();
    }
}
