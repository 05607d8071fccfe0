/*
 * Keeps one current music track. Playing a new track fades the previous one out over FADE_TIME,
 * after which AudioObject returns it to its pool, and fades the new one in; the very first track
 * starts at its full volume without a fade. Stop fades the current track out with the same length
 * of 1.
 */
using UnityEngine;          
using UnityEngine.Audio;
using System;
 
public class MusicAudio : BaseAudio
{
    AudioObject _curAudioObj;

    protected override AudioObject PlayClip(AudioClip audioClip, AudioMixerGroup mixerGroup, int loopCount, float volume, Action onFinish)
    {
        bool isCrossFade = false;
        // 是否需要执行淡出操作
        if (_curAudioObj != null)
        {
            isCrossFade = true;
            _curAudioObj.FadeOut(FADE_TIME);
        }
        
        AudioModel model = new AudioModel();
        model.Init(audioClip, Volume, volume, loopCount, UnitySingleton<AudioRoot>.Instance.MusicRoot, onFinish);
        _curAudioObj = SpawnObject(model);
        _curAudioObj.SetAudioMixerGroup(mixerGroup);
        _curAudioObj.Play();
        if (isCrossFade)
        {
            _curAudioObj.FadeIn(FADE_TIME);
        }
        return _curAudioObj;
    }

    /// <summary>
    /// 停止音乐播放
    /// </summary>
    public void Stop()
    {
        if (_curAudioObj != null)
        {
            _curAudioObj.FadeOut(1f);
        }
    } 
}
