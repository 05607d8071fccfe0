/*
 * Wraps one Action and runs it each time Update is called.
 */
using System;

/// <summary>
/// “线程”的监听队列
/// </summary>
public class ThreadMonitor
{
    private Action _action;

    public ThreadMonitor(Action action)
    {
        _action = action;
    }

    public void Update()
    {
        _action();
    }
}
