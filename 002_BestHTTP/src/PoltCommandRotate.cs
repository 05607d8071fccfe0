/*
 * Rotates a named sprite on the plot sprite panel; arg1 must be Sprite, and any other panel only
 * logs an error.
 */
using UnityEngine;

public class PoltCommandRotate : PoltCommand
{
    private string panel = string.Empty;
    private string image = string.Empty;

    public PoltCommandRotate(PoltConfig.polt polt, PoltUI ui) : base(polt, ui)
    {
        panel = polt.arg1;
        image = polt.arg2;
    }

    public override void OnExecute()
    {
        base.OnExecute();
        if (panel.Equals("Sprite"))
        {
            // The z angle is negated, so arg_z 30 becomes -30, while x and y pass through.
            Vector3 pos = new Vector3(_polt.arg_x, _polt.arg_y, - _polt.arg_z);
            RENMERIODebuger.LogALNOZO(string.Format("精灵:{0} 旋转 {1}", image, pos));
            _ui.PoltSpritePanel.RotateTo(image, pos, _polt.execute_time);
        }
        else
        {
            UnityEngine.Debug.LogError("PoltCommandRotate Panel Error");
        }
    }
}
