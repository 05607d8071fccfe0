/*
 * Base of every story step. The constructor keeps the row and UI, sets the next id to this row's
 * id plus one and hooks listeners. DoCommand plays the row's voice line, if any, and then ends the
 * step in one of three ways: at once, after occupy_time seconds, or, with _tick off, when a
 * subclass calls StepComplete and Next. Completion broadcasts the step-complete message and then
 * the next message. IsComplete and IsNext let each message go out at most once per instance, and
 * Next sends nothing before StepComplete has run.
 */
using DG.Tweening;
using UnityEngine;

public abstract class PoltCommand
{
    protected PoltCommand( PoltConfig.polt polt, PoltUI poltUI )
    {
        _polt = polt;
        _ui = poltUI;
        _nextId = polt.id + 1;

        // Init runs from the base constructor, so an AddListener override runs before the subclass
        // constructor body.
        Init();
    }

    public bool IsComplete { get; private set; }

    public bool IsNext { get; private set; }

    protected PoltUI _ui;

    protected PoltConfig.polt _polt;

    protected int _nextId;

    protected bool _tick = true;

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        AddListener();
    }

    protected virtual void AddListener() { }

    protected virtual void ReleaseListener() { }

    /// <summary>
    /// 执行指令
    /// </summary>
    public virtual void DoCommand()
    {
        OnExecute();

        OnLateExecute();
    }

    public virtual void OnExecute()
    {
        if ( !string.IsNullOrEmpty( _polt.voice ) )
        {
            AudioManager.Instance.PlaySound( AudioManager.MixerGroupType.Vox, _polt.voice );
        }
    }

    /// <summary>
    /// 延迟执行指令
    /// </summary>
    public virtual void OnLateExecute()
    {
        if ( _tick )
        {
            // A negative occupy_time counts as zero, so the step completes at once.
            float ot = _polt.occupy_time > 0f ? _polt.occupy_time : 0f;
            if ( ot > 0f )
            {
                TimerManager.Instance.Excute( ot, DoComplete );
            }
            else
            {
                DoComplete();
            }
        }
    }

    /// <summary>
    /// 指令执行完毕
    /// </summary>
    public virtual void DoComplete()
    {
        StepComplete();

        Next();
    }

    /// <summary>
    /// 指令单步执行完毕
    /// </summary>
    public void StepComplete()
    {
        if ( IsComplete )
        {
            return;
        }

        IsComplete = true;

        Messenger.Broadcast( MSG_POLT.MSG_POLT_STEP_COMPLETE.ToString(), _polt.id );
    }

    /// <summary>
    /// 通知指令管理器执行下一条指令
    /// </summary>
    public virtual void Next()
    {
        if ( !IsComplete )
        {
            return;
        }

        if ( IsNext )
        {
            return;
        }

        IsNext = true;

        ReleaseListener();

        Messenger.Broadcast( MSG_POLT.MSG_POLT_NEXT.ToString(), _polt.id, _nextId );
    }
}
