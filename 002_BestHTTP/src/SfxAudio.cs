/*
 * Plays each sound effect on its own freshly spawned pooled object under SfxRoot, with no fading
 * and no tracking, so several effects can overlap.
 */
using UnityEngine;
using UnityEngine.Audio;  
using System;

public class SfxAudio : BaseAudio
{
    protected override AudioObject PlayClip(AudioClip audioClip, AudioMixerGroup mixerGroup, int loopCount, float volume, Action onFinish)
    {
        AudioModel model = new AudioModel();
        model.Init(audioClip, Volume, volume, loopCount, UnitySingleton<AudioRoot>.Instance.SfxRoot, onFinish);
        AudioObject ao = SpawnObject(model);
        ao.SetAudioMixerGroup(mixerGroup);
        ao.Play();
        return ao;
    }
}
