/*
 * Plays a story as a chain of config rows. Play records the music, stores the finish callback and
 * locks battle input. Only from Complete does it load the first row, set Play and preload
 * character models, then open PoltUI and broadcast the update message. Commands then report
 * through messages: a step-complete for the current row sets StepComplete, and a next for it loads
 * row nextId, sets Play and broadcasts the update again. Stop can come from a message, a missing
 * row or a disabled story. It resets state, cancels preloading, closes the UI, restores the music,
 * unlocks battle and runs the callback once.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NorlaLix;
using static AudioManager;

public class PoltManager : Singleton<PoltManager>
{
    //剧情管理器状态
    public enum PoltStatus
    {
        Start,
        Play,
        StepComplete,
        Complete
    }


    //当前剧情管理器状态
    public PoltStatus Status { get; private set; }

    public CharacterPool CharacterPool { get; private set; }

    PoltConfig.polt _curPolt;

    public PoltConfig.polt CurPolt
    {
        get
        {
            return _curPolt;
        }
    }

    System.Action _onComplete;

    /// <summary>
    /// Stop increments this; a preload coroutine compares it with the value captured at its start
    /// and quits on a difference, so a stopped story never opens its UI later.
    /// </summary>
    int _preLoadVersion;

    List<int> modelIds = new List<int>();

    List<int> checkIds = new List<int>();

    public override void Init()
    {
        base.Init();
        Status = PoltStatus.Complete;
        CharacterPool = new CharacterPool();
        AddListener();
    }

    public override void Remove()
    {
        base.Remove();
        ReleaseListener();
    }

    public void AddListener()
    {
        Messenger.AddListener<int>( MSG_POLT.MSG_POLT_STEP_COMPLETE.ToString(), OnStepComplete );
        Messenger.AddListener<int, int>( MSG_POLT.MSG_POLT_NEXT.ToString(), OnNext );
        Messenger.AddListener( MSG_POLT.MSG_POLT_STOP.ToString(), Stop );
    }

    public void ReleaseListener()
    {
        Messenger.RemoveListener<int>( MSG_POLT.MSG_POLT_STEP_COMPLETE.ToString(), OnStepComplete );
        Messenger.RemoveListener<int, int>( MSG_POLT.MSG_POLT_NEXT.ToString(), OnNext );
        Messenger.RemoveListener( MSG_POLT.MSG_POLT_STOP.ToString(), Stop );
    }

    /// <summary>
    /// 播放剧情
    /// </summary>
    public void Play( int id, Action onComplete )
    {
        // Music is recorded before any early return, because Stop always plays the recorded music
        // back.
        AudioManager.Instance.RecordMusic();
        _onComplete = onComplete;
        if ( !GameConfig.Instance.PoltEnable )
        {
            Stop();
            return;
        }

        if ( BattleManager.Instance.BattleMode != null )
        {
            BattleManager.Instance.BattleMode.BanOperateBattle = true;
        }

        // A call during a running story ends here, with the callback above already stored.
        if ( Status == PoltStatus.Complete )
        {
            Status = PoltStatus.Start;
            _curPolt = PoltConfig.FindpoltById( id, false );
            if ( _curPolt == null )
            {
                Stop();
                return;
            }

            Status = PoltStatus.Play;
            PreLoad( id );
        }
    }

    /// <summary>
    /// 下一条剧情
    /// </summary>
    public void Next( int id )
    {
        // Next acts only after the current step has reported completion; a next message in any
        // other state is ignored.
        if ( Status == PoltStatus.StepComplete )
        {
            _curPolt = PoltConfig.FindpoltById( id, false );
            if ( _curPolt == null )
            {
                Stop();
                return;
            }

            Status = PoltStatus.Play;
            Messenger.Broadcast( MSG_POLT.MSG_POLT_UPDATE.ToString() );
        }
    }

    /// <summary>
    /// 停止剧情播放
    /// </summary>
    public void Stop()
    {
        _curPolt = null;
        _preLoadVersion++;
        Status = PoltStatus.Complete;
        UIManager.Instance.CloseUI( UIType.PoltUI );

        if ( CharacterPool != null )
        {
            CharacterPool.Clear();
        }
        AudioManager.Instance.PlayRecordMusic();
        Messenger.Broadcast( MSG_POLT.MSG_POLT_STOP_TOTAL.ToString() );

        if ( BattleManager.Instance.BattleMode != null )
        {
            BattleManager.Instance.BattleMode.BanOperateBattle = false;
        }

        // The callback is cleared before it runs, so later Stop calls do not invoke it again.
        System.Action onComplete = _onComplete;
        _onComplete = null;
        if ( onComplete != null )
        {
            onComplete();
        }
    }

    protected void OnNext( int id, int nextId )
    {
        // Messages from a command that is not the current row are ignored, for example the pending
        // timer of a step left running by Stop, which sets _curPolt to null.
        if ( _curPolt != null && _curPolt.id == id )
        {
            Next( nextId );
        }
    }

    protected void OnStepComplete( int id )
    {
        if ( _curPolt != null && _curPolt.id == id )
        {
            Status = PoltStatus.StepComplete;
        }
    }

    /// <summary>
    /// 预加载
    /// </summary>
    private void PreLoad( int startId )
    {
        // The local list is the field itself, as GetModelIds returns it, so PreLoad_Model reads
        // the ids collected here.
        List<int> modelIds = GetModelIds( startId );
        if ( modelIds != null && modelIds.Count > 0 )
        {
            //预加载模型
            CoroutineInstance.Instance().StartCoroutine( PreLoad_Model() );
        }
        else
        {
            PreLoadOver();
        }
    }

    IEnumerator PreLoad_Model()
    {
        int version = _preLoadVersion;
        for ( int i = 0, iMax = modelIds.Count; i < iMax; i++ )
        {
            RENMERIODebuger.LogWarning( "预加载模型：" + modelIds[ i ] );
            // Each model is spawned and at once handed back to its pool, so it already exists
            // before the UI opens.
            CharacterBase character = CharacterPool.SpawnCharacter( modelIds[ i ], true );
            if ( character != null )
            {
                character.Pool.UnSpawn( character );
            }
            // Models load one per frame; after each yield the captured version is checked, so a
            // Stop in between ends the coroutine without calling PreLoadOver.
            yield return null;
            if ( version != _preLoadVersion )
            {
                yield break;
            }
        }

        PreLoadOver();
    }

    void PreLoadOver()
    {
        UIManager.Instance.OpenUI( UIType.PoltUI );
        Messenger.Broadcast( MSG_POLT.MSG_POLT_UPDATE.ToString() );
    }

    /// <summary>
    /// 获取所需模型id
    /// </summary>
    public List<int> GetModelIds( int id )
    {
        modelIds.Clear();
        checkIds.Clear();
        AddModelId( id );
        checkIds.Clear();
        return modelIds;
    }

    /// <summary>
    /// Collects distinct non-negative character ids from Character rows, starting at poltId and
    /// recursing to poltId + 1 until it reaches an Over row or a missing id. For example, rows 10
    /// Character id 5, 11 Text, 12 Character id 5 and 13 Over give [5]. Recursion depth grows with
    /// the number of rows scanned.
    /// </summary>
    public void AddModelId( int poltId )
    {
        if ( !checkIds.Contains( poltId ) )
        {
            int nextPoltId = poltId + 1;

            PoltConfig.polt polt = PoltConfig.FindpoltById( poltId, false );
            if ( polt != null )
            {
                string cmd = PoltUtil.ParseCommand( polt );
                if ( cmd == PoltCommandParser.IdCharacter )
                {
                    PoltCharacterArg pf = new PoltCharacterArg( polt );
                    if ( pf.CharacterId > -1 )
                    {
                        if ( !modelIds.Contains( pf.CharacterId ) )
                        {
                            modelIds.Add( pf.CharacterId );
                        }
                    }

                    AddModelId( nextPoltId );
                }
                else if ( cmd == PoltCommandParser.IdOver )
                {
                    return;
                }
                else
                {
                    AddModelId( nextPoltId );
                }
            }
        }
    }
}
