/*
 * Plays music and sounds by path and sets music and sound volume separately. PlaySound defaults to
 * one loop at volume 1.0, with optional start and finish callbacks.
 */
using UnityEngine;


public interface IAudioManager
{
    void PlayMusic(string musicPath, float volume = 1.0f);
    void PlaySound(AudioManager.MixerGroupType type, string soundPath, int loopCount = 1, float volume = 1.0f, System.Action<AudioObject> onStart = null, System.Action onFinish = null);

    void SetMusicVolume(float volume);
    void SetSoundVolume(float volume);
}
