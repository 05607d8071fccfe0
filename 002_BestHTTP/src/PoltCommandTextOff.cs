/*
 * Text-off step: after any voice line, closes the text panel, passing true to ClosePanel.
 */
using UnityEngine;

public class PoltCommandTextOff : PoltCommand
{
    public PoltCommandTextOff( PoltConfig.polt polt, PoltUI ui ) : base( polt, ui )
    {
    }

    public override void OnExecute()
    {
        base.OnExecute();
        RENMERIODebuger.LogWarning( "关闭文本面板" );
        _ui.PoltTextPanel.ClosePanel( true );
    }
}
