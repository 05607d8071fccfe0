/*
 * Drives a bounded series of reconnect attempts for one socket type through
 * GameSocketManager.ReConnect, using TimerManager to wait a set interval after each failure.
 * Success is forwarded at once, and the fail callback runs once the attempt count is used up. End
 * silences any late result, fires the end callback once and stops a pending retry timer.
 */
using System;

public class ReconnectHelper
{
    private int _count;
    private int _reconnectCount;
    private float _reconnectInterval;
    private GameSocketType _gameSocketType;
    private Action<GameSocketType, object> _successCallback;
    private Action<GameSocketType, object> _failCallback;
    private Action<GameSocketType, object> _endCallback;
    private bool _end;
    private int timerIndex;

    /// <summary>
    /// Resets all state and starts attempt one; with the defaults, three failures spaced three
    /// seconds apart end in the fail callback.
    /// </summary>
    public void Reconnect(GameSocketType gameSocketType, Action<GameSocketType, object> successCallback, Action<GameSocketType, object> failCallback,  Action<GameSocketType, object> endCallback , int reconnectCount = 3, float reconnectInterval = 3.0f)
    {
        _reconnectCount = reconnectCount;
        _reconnectInterval = reconnectInterval;
        _end = false;
        _gameSocketType = gameSocketType;
        _successCallback = successCallback;
        _failCallback = failCallback;
        _endCallback = endCallback;
        _count = 0;

        _reconnect();
    }

    private void _reconnect()
    {
        _count++;
        Singleton<GameSocketManager>.Instance.ReConnect(_gameSocketType, ReconnectSuccess, ReconnectFail, string.Empty);
    }

    private void ReconnectSuccess(object obj)
    {
        if (_end)
        {
            return;
        }
        if (_successCallback != null)
        {
            _successCallback(_gameSocketType, obj);
        }
    }

    private void ReconnectFail(object obj)
    {
        if (_end)
        {
            return;
        }
        // _count is incremented before each attempt, so with reconnectCount 3 the third failure
        // sees 3 >= 3 and gives up instead of scheduling a fourth try.
        if (_count >= _reconnectCount)
        {
            _failCallback(_gameSocketType, obj);
        }
        else
        {
            timerIndex = TimerManager.Instance.Excute(_reconnectInterval, _reconnect);
        }
    }

    public void End()
    {
        _end = true;
        if (_endCallback != null)
        {
            _endCallback(_gameSocketType, null);
            _endCallback = null;
        }
        if (timerIndex != 0)
        {
            TimerManager.Instance.Stop(timerIndex);
        }
    }
}
