/*
 * Music-off step: after any voice line, stops the music that is playing through the audio manager.
 */
using DG.Tweening;
using UnityEngine;

public class PoltCommandMusicOff : PoltCommand
{
    public PoltCommandMusicOff( PoltConfig.polt polt, PoltUI ui ) : base( polt, ui )
    {
    }

    public override void OnExecute()
    {
        base.OnExecute();
        RENMERIODebuger.LogWarning( "停止播放音乐" );
        AudioManager.Instance.StopMusic();
    }
}
