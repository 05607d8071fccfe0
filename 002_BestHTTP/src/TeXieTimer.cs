/*
 * Drives Time.timeScale along AnimCurve over a span of unscaled seconds, then sets it back to 1.
 */
using UnityEngine;

/// <summary>
/// 特写计时器
/// </summary>
public class TeXieTimer : MonoBehaviour
{
    public bool BPlay;
    public AnimationCurve AnimCurve = new AnimationCurve();
    private float _scale = 1f;
    private float _timing;
    private bool _using;

    private void OnEnable()
    {
        if (BPlay)
        {
            _using = true;
            _timing = 0;
        }
    }

    /// <summary>
    /// A call while the timer is already running is ignored, so the first trigger's span wins.
    /// </summary>
    public void Trigger(float scale = 1f)
    {
        if(_using)
        {
            return;
        }

        // The curve's 0 to 1 range is stretched over scale seconds, so with scale 2 the curve is
        // read at 0.5 after 1 s.
        _scale = scale;
        _using = true;
        _timing = 0;
    }
    void Update()
    {
        if (!_using)
        {
            return;
        }

        // Uses unscaled delta, so the timer's own progress does not depend on the curve value.
        _timing += Time.unscaledDeltaTime;

        var value = AnimCurve.Evaluate(_timing / _scale);

        Time.timeScale = value;

        if (_timing >= _scale)
        {
            End();
        }
    }

    public void End()
    {
        _using = false;
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Disabling the timer mid-run puts timeScale back to 1.
    /// </summary>
    private void OnDisable()
    {
        if (_using)
        {
            Time.timeScale = 1f;
        }
    }
}
