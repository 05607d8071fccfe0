/*
 * Sprite-off step: when arg1 is null or empty it closes the whole sprite panel; otherwise it
 * removes only the sprite whose name is arg1.
 */
using UnityEngine;

public class PoltCommandSpriteOff : PoltCommand
{
    public PoltCommandSpriteOff( PoltConfig.polt polt, PoltUI ui ) : base( polt, ui )
    {
    }

    public override void OnExecute()
    {
        base.OnExecute();
        if ( string.IsNullOrEmpty( _polt.arg1 ) )
        {
            RENMERIODebuger.LogWarning( "关闭精灵面板" );
            _ui.PoltSpritePanel.ClosePanel( true );
        }
        else
        {
            RENMERIODebuger.LogWarning( "关闭精灵,name:" + _polt.arg1 );
            _ui.PoltSpritePanel.SpriteOff( _polt.arg1 );
        }
    }
}
