/*
 * Text step: parses side, content and display time into a PoltTextArg, then opens the text panel
 * and draws it with those values.
 */
using DG.Tweening;
using UnityEngine;

public class PoltCommandText : PoltCommand
{
    public PoltCommandText( PoltConfig.polt polt, PoltUI ui ) : base( polt, ui )
    {
    }

    public override void OnExecute()
    {
        base.OnExecute();

        PoltTextArg a = new PoltTextArg( _polt );
        RENMERIODebuger.LogWarning( "文本:" + a.Content );
        _ui.PoltTextPanel.OpenPanel();
        _ui.PoltTextPanel.Draw( a );
    }
}
