/*
 * Music step: the constructor reads arg2 as the volume, which is 1 when it does not parse, and
 * execution plays the track named in arg1 at that volume.
 */
using DG.Tweening;
using UnityEngine;

public class PoltCommandMusic : PoltCommand
{
    float volume = 1f;

    public PoltCommandMusic( PoltConfig.polt polt, PoltUI ui ) : base( polt, ui )
    {
        volume = PoltUtil.ParseFloat( _polt.arg2, 1f );
    }

    public override void OnExecute()
    {
        base.OnExecute();
        RENMERIODebuger.LogWarning( "播放音乐:" + _polt.arg1 );
        AudioManager.Instance.PlayMusic( _polt.arg1, volume );
    }
}
