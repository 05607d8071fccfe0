/*
 * Character-off step: when arg1 is set it removes only the character named by it; when arg1 is
 * null or empty it closes the whole character panel.
 */
using DG.Tweening;
using UnityEngine;

public class PoltCommandCharacterOff : PoltCommand
{
    public PoltCommandCharacterOff( PoltConfig.polt polt, PoltUI ui ) : base( polt, ui )
    {
    }

    public override void OnExecute()
    {
        base.OnExecute();

        if ( !string.IsNullOrEmpty( _polt.arg1 ) )
        {
            RENMERIODebuger.LogWarning( "关闭角色:" + _polt.arg1 );
            _ui.PoltCharacterPanel.CharacterOff( _polt.arg1 );
        }
        else
        {
            RENMERIODebuger.LogWarning( "关闭角色面板" );
            _ui.PoltCharacterPanel.ClosePanel( true );
        }
    }
}
