/*
 * Ends the plot by logging and broadcasting MSG_POLT_STOP to Messenger listeners.
 */
using UnityEngine;

public class PoltCommandOver : PoltCommand
{
    public PoltCommandOver(PoltConfig.polt polt, PoltUI ui) : base(polt, ui)
    {

    }

    public override void OnExecute()
    {
        base.OnExecute();
        RENMERIODebuger.LogWarning("剧情结束");

        Messenger.Broadcast(MSG_POLT.MSG_POLT_STOP.ToString());
    }
}
