/*
 * Background-off step: after any voice line, closes the background panel, passing true to
 * ClosePanel.
 */
using UnityEngine;

public class PoltCommandBgOff : PoltCommand
{
    public PoltCommandBgOff( PoltConfig.polt polt, PoltUI ui ) : base( polt, ui )
    {
    }

    public override void OnExecute()
    {
        base.OnExecute();
        RENMERIODebuger.LogWarning( "关闭背景面板" );
        _ui.PoltBgPanel.ClosePanel( true );
    }
}
