/*
 * Super-text step: parses position, content and display time into a PoltSuperTextArg, then opens
 * the super-text panel and draws it with those values.
 */
using UnityEngine;

public class PoltCommandSuperText : PoltCommand
{
    public PoltCommandSuperText( PoltConfig.polt polt, PoltUI ui ) : base( polt, ui )
    {
    }

    public override void OnExecute()
    {
        base.OnExecute();

        PoltSuperTextArg a = new PoltSuperTextArg( _polt );
        RENMERIODebuger.LogWarning( "高级文本:" + a.Content );
        _ui.PoltSuperTextPanel.OpenPanel();
        _ui.PoltSuperTextPanel.Draw( a );
    }
}
