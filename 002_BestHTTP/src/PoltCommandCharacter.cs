/*
 * Character step: parses the row into a PoltCharacterArg and opens and draws the character panel
 * only when the id parsed to zero or more; otherwise nothing is drawn.
 */
using DG.Tweening;
using UnityEngine;

public class PoltCommandCharacter : PoltCommand
{
    public PoltCommandCharacter( PoltConfig.polt polt, PoltUI ui ) : base( polt, ui )
    {
    }

    public override void OnExecute()
    {
        base.OnExecute();

        PoltCharacterArg a = new PoltCharacterArg( _polt );
        RENMERIODebuger.LogWarning( $"绘制角色,name:{a.CharacterName},id:{a.CharacterId}" );

        if ( a.CharacterId > -1 )
        {
            _ui.PoltCharacterPanel.OpenPanel();
            _ui.PoltCharacterPanel.Draw( a );
        }
    }
}
