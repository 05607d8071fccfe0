/*
 * Flashes the plot UI loopCount times in a color from arg1, with white as the color fallback, over
 * execute_time.
 */
using UnityEngine;

public class PoltCommandTwinkle : PoltCommand
{
    Color color;
    /// <summary>
    /// 闪烁次数
    /// </summary>
    int loopCount = 1;

    public PoltCommandTwinkle(PoltConfig.polt polt, PoltUI ui) : base(polt, ui)
    {
        this.color = PoltUtil.ParseColor(polt.arg1, Color.white);
        // The count comes from arg2, with 1 passed to ParseInt as the fallback.
        this.loopCount = PoltUtil.ParseInt(polt.arg2, 1);
    }

    public override void OnExecute()
    {
        base.OnExecute();
        RENMERIODebuger.LogWarning(string.Format("闪烁{0}次,耗时{1}", loopCount, _polt.execute_time));
        _ui.Twinkle(color, _polt.execute_time, loopCount);
    }
}
