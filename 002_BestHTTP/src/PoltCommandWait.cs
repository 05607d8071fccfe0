/*
 * Only logs the wait length; occupy_time is clamped so negative values show as 0.
 */
using UnityEngine;

public class PoltCommandWait : PoltCommand
{
    public PoltCommandWait(PoltConfig.polt polt, PoltUI ui) : base(polt, ui)
    {
    }

    public override void OnExecute()
    {
        base.OnExecute();
        float time = _polt.occupy_time > 0 ? _polt.occupy_time : 0;
        RENMERIODebuger.LogWarning(string.Format("等待时长:{0}", time));
    }
}
