/*
 * Plot command that logs and fades the background panel out over the config's execute_time.
 */
using UnityEngine;

public class PoltCommandFadeOut : PoltCommand
{
    public PoltCommandFadeOut(PoltConfig.polt polt, PoltUI ui) : base(polt, ui)
    {
    }

    public override void OnExecute()
    {
        base.OnExecute();
        RENMERIODebuger.LogWarning(string.Format("背景淡出, 时长:{0}", _polt.execute_time));
        _ui.PoltBgPanel.FadeOut(_polt.execute_time);
    }
}
