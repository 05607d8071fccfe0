/*
 * Sprite step: builds a PoltGraphicArg from the row, which for a Sprite command takes the name,
 * file and color from arg1 to arg3, then opens and draws the sprite panel.
 */
using DG.Tweening;
using UnityEngine;

public class PoltCommandSprite : PoltCommand
{
    public PoltCommandSprite( PoltConfig.polt polt, PoltUI ui ) : base( polt, ui )
    {
    }

    public override void OnExecute()
    {
        base.OnExecute();
        PoltGraphicArg a = new PoltGraphicArg( _polt, Color.white );
        RENMERIODebuger.LogWarning( $"绘制精灵,name:{a.Name},file:{a.FileName}" );
        _ui.PoltSpritePanel.OpenPanel();
        _ui.PoltSpritePanel.Draw( a );
    }
}
