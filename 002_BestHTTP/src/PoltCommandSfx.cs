/*
 * Sound-effect step: the constructor reads the mixer group from arg1, the loop count from arg3 (1
 * when it is not an integer) and the volume from arg4 (1 when it is not a number). Execution plays
 * the clip named by arg2 with them.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class PoltCommandSfx : PoltCommand
{
    AudioManager.MixerGroupType _type = AudioManager.MixerGroupType.Sfx;

    int loopCount = 1;

    float volume = 1f;

    public PoltCommandSfx( PoltConfig.polt polt, PoltUI ui ) : base( polt, ui )
    {
        // arg1 names the mixer group, case-insensitively. An empty or unknown name keeps the
        // Sfx default.
        if ( !Enum.TryParse( _polt.arg1, true, out _type ) ) _type = AudioManager.MixerGroupType.Sfx;
        loopCount = PoltUtil.ParseInt( _polt.arg3, 1 );
        volume = PoltUtil.ParseFloat( _polt.arg4, 1f );
    }

    public override void OnExecute()
    {
        base.OnExecute();
        RENMERIODebuger.LogWarning( $"播放音效:{_polt.arg2},类型:{_type}, 循环次数:{loopCount}, 音量:{volume}" );
        AudioManager.Instance.PlaySound( _type, _polt.arg2, loopCount, volume );
    }
}
