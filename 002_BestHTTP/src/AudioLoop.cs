/// <summary>
/// Counts how many times a clip of the given length has played by accumulating frame deltas. Once
/// the count reaches the requested number of loops, it clears IsEnable and calls the finish
/// callback; SetData starts a run and OnUpdate must be fed the frame time.
/// </summary>
public class AudioLoop
{
    private int _loopCount;

    private float _clipLength;

    private float _timer;

    private int _curLoop;

    private System.Action _onFinish;

    public AudioLoop(System.Action onFinish)
    {
        _onFinish = onFinish;
    }

    public bool IsEnable { get; set; }

    public void SetData(int count, float clipLength)
    {
        _timer = 0;
        _curLoop = 0;
        _loopCount = count;
        _clipLength = clipLength;
        IsEnable = true;
        OnUpdate(0);
    }

    public void OnUpdate(float deltaTime)
    {
        _timer += deltaTime;

        if (_timer > _clipLength)
        {
            _timer = 0;
            _curLoop++;
            if (_curLoop >= _loopCount)
            {
                IsEnable = false;

                if (_onFinish != null)
                {
                    _onFinish();
                }
            }
        }
    }
}
