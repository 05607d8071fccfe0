/*
 * Super-text-off step: after any voice line, closes the super-text panel, passing true to
 * ClosePanel.
 */
using UnityEngine;

public class PoltCommandSuperTextOff : PoltCommand
{
    public PoltCommandSuperTextOff( PoltConfig.polt polt, PoltUI ui ) : base( polt, ui )
    {
    }
    public override void OnExecute()
    {
        base.OnExecute();
        RENMERIODebuger.LogWarning( "关闭高级文本面板" );
        _ui.PoltSuperTextPanel.ClosePanel( true );
    }
}
