/*
 * Background step: after the base voice handling it builds graphic arguments with white as the
 * default color, then opens and draws the background panel.
 */
using DG.Tweening;
using UnityEngine;

public class PoltCommandBg : PoltCommand
{
    public PoltCommandBg( PoltConfig.polt polt, PoltUI ui ) : base( polt, ui )
    {
    }

    public override void OnExecute()
    {
        base.OnExecute();

        PoltGraphicArg a = new PoltGraphicArg( _polt, Color.white );
        RENMERIODebuger.LogWarning( $"绘制背景,name:{a.Name},file:{a.FileName}" );
        _ui.PoltBgPanel.OpenPanel();
        _ui.PoltBgPanel.Draw( a );
    }
}
