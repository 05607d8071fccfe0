/*
 * Holds inspector-set references to an audio mixer, its groups and the parent transforms for music
 * and effects, plus decibel settings; it declares no behaviour of its own.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.Audio;

public class AudioRoot : UnitySingleton<AudioRoot>
{
    [Header("混音器")]
    public AudioMixer m_AudioMixer;
    [Header("背景音乐")]
    public AudioMixerGroup m_MusicGroup;
    [Header("通用特效")]
    public AudioMixerGroup m_SfxGroup;
    [Header("特效")]
    public AudioMixerGroup m_SeGroup;
    [Header("人声")]
    public AudioMixerGroup m_VoxGroup;
    [Header("UI")]
    public AudioMixerGroup m_UIGroup;
    public Transform MusicRoot;
    public Transform SfxRoot;
    [Range(-80, 20)]
    public float MusicMax;
    [Range(-80, 20)]
    public float SfxMax;
    /// <summary>
    /// Mute can only be set between -80 and -40 dB and starts at -40.
    /// </summary>
    [Range(-80, -40)]
    public float Mute = -40f;


}
