/*
 * Interpolates a volume from a start value to a target over a fixed time measured with Time.time.
 * It reports each step through the update callback and completion through the finish callback. The
 * owner calls Fade to begin, then OnUpdate every frame while IsEnable is true.
 */
using UnityEngine;

public class AudioFader
{
    private float _sourceVolume;
    private float _toVolume;
    private float _fadeStartTime;
    private float _fadeTime;

    private System.Action<float> onUpdate;
    private System.Action onFinish;


    public AudioFader(System.Action<float> updateCallback, System.Action finishCallback)
    {
        onUpdate = updateCallback;
        onFinish = finishCallback;
    }

    public bool IsEnable { get; private set; }

    public void Fade(float source, float to, float fadeLength)
    {
        _Reset();

        _sourceVolume = source;
        _toVolume = to;
        _fadeStartTime = Time.time;
        _fadeTime = fadeLength;
        IsEnable = true;
        // Applies the start value at once, since elapsed time is 0. E.g. Fade(0, 1, 2) reports 0
        // now, 0.25 after 0.5 s, and 1 after 2 s, when the fade ends.
        _UpdateVolume();
    }

    public void OnUpdate()
    {
        _UpdateVolume();
    }

    private void _UpdateVolume()
    {
        float t = _GetFadeValue(Time.time - _fadeStartTime, _fadeTime);

        float currentValue = Mathf.Lerp(_sourceVolume, _toVolume, t);

        if (onUpdate != null)
        {
            onUpdate(currentValue);
        }

        // onFinish runs on every call made after t reaches 1, not only the first, so IsEnable is
        // the signal for whether to keep calling.
        if (t >= 1)
        {
            IsEnable = false;

            if (onFinish != null)
            {
                onFinish();
            }
        }
    }

    private float _GetFadeValue(float t, float dt)
    {
        // A zero or negative length jumps to the target once any time has passed. On the call that
        // starts it, elapsed time is 0, so it finishes on the next OnUpdate.
        if (dt <= 0)
        {
            return t > 0 ? 1 : 0;
        }

        return Mathf.Clamp(t / dt, 0, 1);
    }

    private void _Reset()
    {
        _sourceVolume = 0;
        _toVolume = 0;
        _fadeStartTime = 0;
        _fadeTime = 0;
    }
}
