/*
 * Singleton facade over a music player and a sound-effect player, both created in Init, which must
 * run before any other call. It tracks the current music name so a track can be remembered with
 * RecordMusic and restored with PlayRecordMusic, and it routes volume settings to the matching
 * player.
 */
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// 声音管理器 (提供如下功能)
/// 背景音乐的播放/暂停/淡入/淡出.
/// </summary>
public class AudioManager : Singleton<AudioManager>, IAudioManager
{
    public enum MixerGroupType
    {
        Music,
        Sfx,
        Se,
        Vox,
        UI,
    }

    protected MusicAudio _musicAudio;

    protected SfxAudio _sfxAudio;

    private string _curMusic;

    private string _recordMusic;

    public override void Init()
    {
        base.Init();
        _musicAudio = new MusicAudio();
        _sfxAudio = new SfxAudio();
    }

    public void RecordMusic()
    {
        _recordMusic = _curMusic;
    }

    public void PlayRecordMusic()
    {
        // Restarts the remembered track only when it differs from the one playing. StopMusic
        // clears the current name, so after a stop the recorded track plays again.
        if (_recordMusic != _curMusic)
            PlayMusic(_recordMusic);
    }

    public void PlayMusic(string name, float volume = 1)
    {
        _curMusic = name;
        _musicAudio.Play(MixerGroupType.Music, name, volume);
    }

    public void StopMusic()
    {
        _curMusic = string.Empty;
        _musicAudio.Stop();
    }

    public void PlaySound(MixerGroupType type, string name, int loopCount = 1, float volume = 1,
            System.Action<AudioObject> onStart = null, System.Action onFinish = null)
    {
        // Null or empty names are logged as errors and not played.
        if (!string.IsNullOrEmpty(name))
        {
            _sfxAudio.Play(type, name, loopCount, volume, onStart, onFinish);
        }
        else
        {
            RENMERIODebuger.LogError("声音名为空");
        }
    }

    public void SetMusicVolume(float volume)
    {
        _musicAudio.Volume = volume;
    }

    public void SetSoundVolume(float volume)
    {
        _sfxAudio.Volume = volume;
    }
}
