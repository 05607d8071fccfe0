/*
 * Talk-off step: after any voice line, closes the talk panel, passing true to ClosePanel.
 */
using UnityEngine;

public class PoltCommandTalkOff : PoltCommand
{
    public PoltCommandTalkOff( PoltConfig.polt polt, PoltUI ui ) : base( polt, ui )
    {
    }

    public override void OnExecute()
    {
        base.OnExecute();
        RENMERIODebuger.LogWarning( "关闭对话面板" );
        _ui.PoltTalkPanel.ClosePanel( true );
    }
}
