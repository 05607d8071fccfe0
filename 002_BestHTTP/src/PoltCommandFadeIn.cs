/*
 * Fades the plot background in toward a color parsed from arg1, with white passed as the fallback,
 * over execute_time seconds.
 */
using UnityEngine;

public class PoltCommandFadeIn : PoltCommand
{
    public PoltCommandFadeIn(PoltConfig.polt polt, PoltUI ui) : base(polt, ui)
    {
        this.color = PoltUtil.ParseColor(polt.arg1, Color.white);
    }

    Color color;

    public override void OnExecute()
    {
        base.OnExecute();
        RENMERIODebuger.LogWarning(string.Format("背景淡入, 颜色:{0}, 时长:{1}", color, _polt.execute_time));
        _ui.PoltBgPanel.FadeIn(color, _polt.execute_time);
    }
}
