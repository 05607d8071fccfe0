/*
 * Provides delayed callbacks from a fixed pool of Timer objects ticked by one MonoBehaviour.
 * TimerManager.Excute claims the first idle Timer, gives it the next key and starts it. Each Timer
 * runs its callback once its elapsed scaled time reaches its duration, then frees itself. Keys let
 * Stop cancel one specific start, and Clear idles every timer.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class Timer
{
    public int Index
    {
        get
        {
            return _index;
        }
        set
        {
            _index = value;
        }
    }

    public  float _time;                        //计时时间
    public  float _timing;                      //当前已过去的时间

    private Action _callback;                  //回调

    public Action Callback
    {
        get
        {
            return _callback;
        }
        set
        {
            _callback = value;
        }
    }

    public bool _using;

    public bool Using
    {
        get
        {
            return _using;
        }
        set
        {
            _using = value;
        }

    }
    
    
    /// <summary>
    /// 执行计时器
    /// </summary>
    /// <param name="time">时间</param>
    /// <param name="callback">回调</param>
    public void Excute(float time, Action callback)
    {
        _time = time;               //赋值时间
        Callback = callback;        //赋值回调
        _timing = 0;                //将已过去时间设为 0
        Using = true;               //状态变为激活

        // A zero duration runs the callback immediately and resets the index to -1, so
        // TimerManager.Excute returns -1 for it.
        if (_time == 0)
        {
            if (Callback != null)
            {
                Callback();
            }

            Using = false;
            _index = -1;
            return;
        }
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void Update()
    {
        if (!Using)                 
        {
            return;
        }

        // Scaled delta time is used, so delays such as the 1.5 s and 0.4 s effect waits stretch
        // while a TeXieTimer curve holds Time.timeScale below 1.
        _timing += UnityEngine.Time.deltaTime;              //累加当前已过去时间


        try
        {
            if (_timing >= _time)                               //如果当前已过去时间大于时间
            {
                if (Callback != null)                           //如果回调不为空
                {
                    // The callback runs while the timer is still marked in use, so an Excute call
                    // made inside the callback cannot claim this same timer.
                    Callback();                                 //执行回调

                }

                Using = false;                                  //设置状态为不激活
                _index = -1;

            }

        }
        catch (Exception e)
        {
            // A throwing callback is logged and the timer is freed, so the failure does not keep
            // the slot busy.
            RENMERIODebuger.LogError(e.ToString());
            _index = -1;
            Using = false;
        }
    }

    public int _index = -1;
}

public class TimerManager : MonoBehaviour
{
    private int _index;
    public static TimerManager Instance;

    private void Awake()
    {
        Instance = this;
        Init();
    }

    public List<Timer> Timers = new List<Timer>();

    public void Init()
    {
        Timers.Clear();
        _index = 0;

        // The loop starts at 1, which gives a pool of 49 timers, so a 50th concurrent request gets
        // -1.
        for (int i = 1; i < 50; i++)
        {
            Timer timer = new Timer();
            Timers.Add(timer);
        }
    }

    /// <summary>
    /// 执行计时器
    /// </summary>
    /// <param name="time">时间</param>
    /// <param name="callback">回调</param>
    public int Excute(float time, Action callback)
    {
        foreach (Timer timer in Timers)
        {
            if (!timer.Using)
            {

                // Keys only grow, so a key from an earlier call never matches a timer that is
                // reused later.
                _index++;

                timer.Index = _index;
                   
               
                timer.Excute(time, callback);
                return timer.Index;
            }
        }
        return -1;
    }

    public void Stop(int key)
    {
        foreach (Timer timer in Timers)
        {
            if (timer.Index == key)
            {
                timer.Using = false;
            }
        }
    }

    public void Clear()
    {
        foreach (Timer timer in Timers)
        {
            timer.Using = false;
        }
    }

    private void Update()
    {

        try
        {
            for (int i = 0; i < Timers.Count; i++)
            {
                var timer = Timers[i];
                if (timer.Using)
                {
                    timer.Update();
                }
            }
        }
        catch (Exception e)
        {
            RENMERIODebuger.LogError(e.ToString());
        }
    }
}
