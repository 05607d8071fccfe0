/*
 * Holds the settings for one audio playback, set together by Init and read-only afterwards.
 */
using UnityEngine;

using Object = UnityEngine.Object;

public class AudioModel
{
    public AudioClip Clip { get; private set; }

    public float Volume { get; private set; }

    public float VolumeScale { get; private set; }

    public int LoopCount { get; private set; }

    public bool Loop
    {
        get
        {
            // Counts above 1, or exactly -1, mean looping; 1, 0 and other negative counts make
            // Loop false.
            return LoopCount > 1 || LoopCount == -1;
        }
    }

    public Transform Parent { get; private set; }

    public System.Action OnFinishCallback { get; private set; }

    public void Init(AudioClip clip, float volume, float volumeScale, int loopCount,
        Transform parent, System.Action onFinish)
    {
        Clip = clip;
        Volume = volume;
        VolumeScale = volumeScale;
        LoopCount = loopCount;
        Parent = parent;
        OnFinishCallback = onFinish;
    }
}
