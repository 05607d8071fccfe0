/*
 * Implements the per-state behaviour of a character's state machine on top of
 * StateBase<CharacterBase>, whose inherited m_Owner and m_Timer every state reads.
 * CharacterStateBase forwards OnUpdate to OnExecute and OnLateUpdate to OnLateExcute, so each
 * concrete state overrides those hooks. The states move among themselves through
 * m_Owner.ChangeState. Appear goes to Idle once the born clip length has passed, Skill goes back
 * to Idle when the skill stops being busy, and Idle moves to Dead half a second after entry if the
 * character's data reports death. They also share BattleManager flags: Lock_Appear and
 * Lock_HitAnim are set on entry and cleared on exit, while Dead waits for Lock_Bullet,
 * Lock_SkillNotifyFx_Count and Lock_TriggerSkillToUpdate to clear before it runs its death
 * handling.
 */
using UnityEngine;

/// <summary>
/// Adds nothing to StateBase; OnEnter and OnUpdate only call the base versions.
/// </summary>
public class CharacterGlobalState : StateBase<CharacterBase>
{
    public CharacterGlobalState()
    {
    }

    public override void OnEnter(CharacterBase t)
    {
        base.OnEnter(t);
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }
}

public class CharacterStateBase : StateBase<CharacterBase>
{
    public CharacterStateBase()
    {
    }

    /// <summary>
    /// Defaults to None; each concrete state overrides it with its own value.
    /// </summary>
    public virtual CharacterStateType StateType
    {
        get { return CharacterStateType.None; }
    }

    public override void OnUpdate()
    {
        // The base update runs first, so whatever StateBase does each frame is already done when
        // the subclass hook runs.
        base.OnUpdate();
        OnExecute();
    }


    public override void OnLateUpdate()
    {
        base.OnLateUpdate();
        OnLateExcute();
    }

    protected virtual void OnExecute()
    {
    }

    protected virtual void OnLateExcute()
    {
    }
}

public class CharacterIdleState : CharacterStateBase
{
    /// <summary>
    /// Arms the delayed death check in OnExecute. Setting it through the property also zeroes
    /// _handleHitTiming, so the half-second wait restarts from that moment.
    /// </summary>
    public bool _resetHandleHitTime = false;
    public bool ResetHandleHitTime
    {
        get { return _resetHandleHitTime;}
        set
        {
            _handleHitTiming = 0;
            _resetHandleHitTime = value;
        }    
    }

    private float _handleHitTiming = 0;

    public CharacterIdleState()
    {
    }

    public override CharacterStateType StateType
    {
        get { return CharacterStateType.Idle; }
    }

    public override void OnEnter(CharacterBase t)
    {
        base.OnEnter(t);
        // Tower and Ancient characters release this with LockIdleToDie(false) when they enter the
        // Dead state.
        m_Owner.LockIdleToDie(true);
        m_Owner.Animator.SetBool("standby",true);
        m_Owner.Animator.SetBool("hit",false);
        // Arms the death check that OnExecute runs once, after more than 0.5 s in Idle.
        _resetHandleHitTime = true;
        _handleHitTiming = 0;
        // Skilling is cleared only if the finished skill played an animation; setting it to false
        // also resets HasPlayAnim.
        if (m_Owner.CharacterSkillBase.HasPlayAnim)
        {
            m_Owner.CharacterSkillBase.Skilling = false;
        }
        
        m_Owner.SetDynamicBoneActive(true);
        m_Owner.HandleCharacterOperate();
        m_Owner.BroadcastAppear();
    }

    public override void OnExit()
    {
        base.OnExit();
        m_Owner.Animator.SetBool("standby",false);
        m_Owner.SetDynamicBoneActive(false);
    }

    protected override void OnExecute()
    {
        base.OnExecute();
        _handleHitTiming += Time.deltaTime;
        // The frame that first pushes the timer past 0.5 fires the check. With a deltaTime of 0.2
        // s, the totals are 0.2, 0.4 and 0.6, so it runs on the third frame. The flag is then
        // cleared, so the check runs once per arming.
        if (_resetHandleHitTime && _handleHitTiming > 0.5f)
        {
            _excuteDie();
            _resetHandleHitTime = false;
        }
    }
    private void _excuteDie()
    {
        // If the character is not dead or the battle has not been entered, nothing happens. The
        // check is still disarmed and only runs again after ResetHandleHitTime is set.
        if (m_Owner.CharacterUtilData.IsDie() && Singleton<BattleManager>.Instance.IsEnterBattle)
        {
            m_Owner.ChangeState(CharacterStateType.Dead, true);
        }
    }
}

public class CharacterSkillState : CharacterStateBase
{
    private string _animaName;
    private float _length;
    
    public CharacterSkillState()
    {
    }

    public override CharacterStateType StateType
    {
        get { return CharacterStateType.Skill; }
    }

    public override void OnEnter(CharacterBase t)
    {
        base.OnEnter(t);
        // These fields are cleared on every entry so that values from an earlier visit to this
        // state object do not carry over.
        _length = 0;
        _animaName = m_Owner.CharacterSkillBase.AnimaName;
        // AnimaName is set by CharacterSkillBase before it switches the character into this state.
        m_Owner.Animator.Play(_animaName, 0);
        _temp = false;
        _getLength = false;
        _frame = 0;
        Singleton<BattleManager>.Instance.BattleMode.RecommendedOperateHelper.OnSkillStart();
    }

    /// <summary>
    /// Leaves for idle once the skill is no longer busy. When no clip length is found by the second
    /// frame, the length stays 0 and the skill ends once m_Timer passes 0.
    /// </summary>
    protected override void OnExecute()
    {
        base.OnExecute();
        _frame++;
        // There is no return here, so the length lookup and the end check below still run in the
        // frame that leaves for Idle.
        if (!m_Owner.CharacterSkillBase.Skilling)
        {
            m_Owner.ChangeState(CharacterStateType.Idle, true);
        }
        // The clip length is looked up on each frame until it is found. _frame is incremented
        // first, so the first call sees 1 and the second sees 2. If the second lookup still
        // returns 0, _getLength is set and _length stays 0.
        if (!_getLength && !string.IsNullOrEmpty(_animaName))
        {
            _length = m_Owner.GetStateAnimClipLength(_animaName);
            if (_length > 0)
            {
                _getLength = true;
                // Restarts m_Timer so the clip length is measured from the point it was found.
                m_Timer = 0;
            }
            else if (_frame > 1)
            {
                _getLength = true;
            }
        }
        // _temp makes OnSkillEnd run only once per entry. OnSkillEnd clears Skilling, so on the
        // next frame the check above moves the character to Idle, unless an effect display is
        // still in use.
        if (!_temp && _getLength && m_Timer > _length)
        {
            m_Owner.CharacterSkillBase.OnSkillEnd();
            _temp = true;
        }
    }
    private bool _temp = false;
    private bool _getLength = false;
    private float _frame = 0;
    protected override void OnLateExcute()
    {
        base.OnLateExcute();
    }

    public override void OnExit()
    {
        m_Owner.Animator.SetBool("skill_1", false);
        base.OnExit();
        // Pairs with the OnSkillStart call made in OnEnter.
        Singleton<BattleManager>.Instance.BattleMode.RecommendedOperateHelper.OnSkillEnd();
    }
}

public class CharacterAppearState : CharacterStateBase
{
    public CharacterAppearState()
    {
    }

    private float _length;

    public override CharacterStateType StateType
    {
        get { return CharacterStateType.Appear; }
    }

    public override void OnEnter(CharacterBase t)
    {
        base.OnEnter(t);

        // Selection is reset only for characters in the local player's camp, and only when local
        // player data exists.
        if (Singleton<ProxyRoom>.Instance.GetMyPlayerData() != null)
        {
            if (m_Owner.CharacterUtilData.GroupId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
            {
                m_Owner.ResetSelect();
            }
        }

        // With FirstStandAnim set, OnExecute's condition is already true on the first frame, so
        // the state leaves at once.
        if (m_Owner.CharacterUtilData.FirstStandAnim)
        {
            m_Owner.Animator.Play("standby");
        }
        else if (m_Owner.PlayNewBorn)
        {
            m_Owner.Animator.Play("born1");
        }

        // Lock_Appear is cleared both when the clip time passes and in OnExit, so leaving early
        // does not leave it set.
        Singleton<BattleManager>.Instance.Lock_Appear = true;
        // The clip length is cached on this state object. It is measured on the first entry, using
        // "born1" or "born" depending on PlayNewBorn at that time, and later entries reuse that
        // value.
        if (_length == 0)
        {
            _length = m_Owner.GetAnimClipLength(m_Owner.PlayNewBorn ? "born1" : "born");
        }

        if (m_Owner.ResModel != null)
        {
            if (!string.IsNullOrEmpty(m_Owner.ResModel.born_sfx) && m_Owner.PlayBornSound && !m_Owner.BanAppearSound)
            {
            
                Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.Vox, m_Owner.ResModel.born_sfx);
            }
        }

        // BanAppearSound suppresses the born sound for one appearance only, because it is cleared
        // after each entry.
        m_Owner.BanAppearSound = false;
    }

    protected override void OnExecute()
    {
        base.OnExecute();
        if (m_Timer >= _length || m_Owner.CharacterUtilData.FirstStandAnim)
        {
            Singleton<BattleManager>.Instance.Lock_Appear = false;
            if (Singleton<ProxyRoom>.Instance.GetMyPlayerData() != null)
            {
                if (m_Owner.CharacterUtilData.GroupId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
                {
                    m_Owner.ResetSelect();
                    // The input monitor is re-pointed only when this character is the one
                    // SceneOperateControl marked for reselection.
                    if (Singleton<BattleManager>.Instance.SceneOperateControl.ReSelectCharWhenMovedOrSpawn == m_Owner)
                    {
                        Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[m_Owner.CharacterUtilData.PlayerId]
                            .SelectCharacterMonitor(m_Owner);
                    }
                }
            }
            // The switch to Idle happens before the taunt handling and the two position
            // broadcasts, which all use the character's current grid index.
            m_Owner.ChangeState(CharacterStateType.Idle, true);
            
            BattleUtil.HandleTaunted(m_Owner);
            Messenger.Broadcast<Vector2Int>(MSG_BATTLE.MSG_BATTLE_ON_BEFORE_SUMMON.ToString(),m_Owner.CharacterMoveBase.CurIndex);
            
            Messenger.Broadcast<Vector2Int>(MSG_BATTLE.MSG_BATTLE_ON_CHENGSHENG_ZHANHOU.ToString(), m_Owner.CharacterMoveBase.CurIndex);
            
            m_Owner.BroadcastAppear();
        }
    }

    public override void OnExit()
    {
        Singleton<BattleManager>.Instance.Lock_Appear = false;
        base.OnExit();
    }
}

public class CharacterMovingState : CharacterStateBase
{
    private AudioObject _audioObject;

    public CharacterMovingState()
    {
    }

    public override CharacterStateType StateType
    {
        get { return CharacterStateType.Moving; }
    }

    public override void OnEnter(CharacterBase t)
    {
        base.OnEnter(t);
        m_Owner.Animator.SetBool("run", true);
        m_Owner.Animator.SetBool("standby", false);
        
        m_Owner.OnCharacterStartMove();
        
        
        // Any walk sound still held is released before a new one starts. OnStart stores the
        // AudioObject the audio manager hands back, so OnExit can stop it.
        if (!string.IsNullOrEmpty(m_Owner.ResModel.sfx_walk))
        {
            _UnspawnAudioObj();
			Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.Sfx, m_Owner.ResModel.sfx_walk, -1, 1f, OnStart);
        }
    }

    protected override void OnExecute()
    {
        base.OnExecute();
    }

    public override void OnExit()
    {
        base.OnExit();
        m_Owner.Animator.SetBool("run", false);
        _UnspawnAudioObj();
    }

    private void OnStart(AudioObject audioObj)
    {
        _audioObject = audioObj;
    }

    private void _UnspawnAudioObj()
    {
        if (_audioObject != null)
        {
            if (_audioObject.IsPlaying)
            {
                // The sound is faded out with zero duration only while it is playing; the
                // reference is dropped either way.
                _audioObject.FadeOut(0.0f);
            }

            _audioObject = null;
        }
    }
}

public class CharacterDeadState : CharacterStateBase
{
    public CharacterDeadState()
    {
    }

    public override CharacterStateType StateType
    {
        get { return CharacterStateType.Dead; }
    }

    private bool _dieing = false;

    public override void OnEnter(CharacterBase t)
    {
        base.OnEnter(t);
        _dieing = false;
        // Towers and Ancients run the death handling immediately on entry. All other types set
        // _dieing and wait in OnExecute until the battle locks clear.
        if (m_Owner.CharacterUtilData.CharacterType != CharacterType.Tower &&
            m_Owner.CharacterUtilData.CharacterType != CharacterType.Ancient)
        {
            _dieing = true;
        }
        else
        {
            m_Owner.LockIdleToDie(false);
            _dieLogic();
        }
    }

    private void _dieLogic()
    {
        // The die-over message is sent before the battle check, so it goes out even when the
        // battle has not been entered.
        Messenger.Broadcast<Vector2Int>(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_DIE_OVER.ToString(),m_Owner.CharacterMoveBase.CurIndex);

        if (!Singleton<BattleManager>.Instance.IsEnterBattle)
        {
            return;
        }
        // The character is popped from the grid cell at its current index, if that cell exists,
        // and then removed from the scene's character control.
        SceneGrid _grid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(m_Owner.CharacterMoveBase.CurIndex);
        if (_grid != null)
        {
            _grid.OnPopCharacter(m_Owner, true);
        }
        if (Singleton<BattleManager>.Instance.IsEnterBattle)
        {
            Singleton<BattleManager>.Instance.SceneCharacterControl.RemoveCharacter(m_Owner);
        }
        Messenger.Broadcast<uint>(MSG_UI.ON_CHARACTER_DIE.ToString(),m_Owner.CharacterUtilData.PlayerId);
    }

    protected override void OnExecute()
    {
        base.OnExecute();
        // All three locks are checked on every frame. Once they are clear, the die display and die
        // logic run a single time, because _dieing is then cleared.
        if (_dieing)
        {
            if (!Singleton<BattleManager>.Instance.Lock_Bullet)
            {
                if (Singleton<BattleManager>.Instance.Lock_SkillNotifyFx_Count <= 0)
                {
                    if (!Singleton<BattleManager>.Instance.Lock_TriggerSkillToUpdate)
                    {
                        m_Owner.HandleDieDisplay();
                        _dieLogic();
                        _dieing = false;
                    }
                }
            }
        }
    }
}

public class CharacterHitState : CharacterStateBase
{
    private float _length;
    public CharacterHitState()
    {
    }

    public override CharacterStateType StateType
    {
        get { return CharacterStateType.Hit; }
    }

    public override void OnEnter(CharacterBase t)
    {
        base.OnEnter(t);
        // The "hit" clip length is measured on the first entry only and reused afterwards.
        if (_length == 0)
        {
            _length = m_Owner.GetAnimClipLength("hit");
        }

        // Ancient characters never have Hitting set by this state.
        if (m_Owner.CharacterUtilData.CharacterType != CharacterType.Ancient)
        {
            m_Owner.Hitting = true;
        }

        if (m_Owner.HitAnim)
        {
            m_Owner.Animator.SetBool("hit",true);
            m_Owner.Animator.SetBool("standby",false);
            m_Owner.Animator.Play("hit");
            // Lock_HitAnim stays set until OnExit clears it.
            Singleton<BattleManager>.Instance.Lock_HitAnim = true;
        }

        // When a tower is hit, every Ancient in the same group shakes.
        if (m_Owner.CharacterUtilData.CharacterType == CharacterType.Tower)
        {
            if (Singleton<BattleManager>.Instance != null)
            {
                var cc = Singleton<BattleManager>.Instance.SceneCharacterControl.GetCharacterByCharacterType(CharacterType.Ancient);
                if (cc != null)
                {
                    for (int i = 0; i < cc.Count; i++)
                    {
                        if (cc[i].CharacterUtilData.CharacterType == CharacterType.Ancient && cc[i].CharacterUtilData.GroupId == m_Owner.CharacterUtilData.GroupId)
                        {
                            cc[i].OnHitShake();
                        }
                    }
                }
            }


        }
    }

    /// <summary>
    /// The hit ends at once without a hit animation or when the animator is paused, otherwise when
    /// m_Timer passes the clip length.
    /// </summary>
    protected override void OnExecute()
    {
        base.OnExecute();
        // Each branch calls OnHitEnd and returns. OnHitEnd can be called again on later frames if
        // the state has not been left.
        if (!m_Owner.HitAnim)
        {
            m_Owner.OnHitEnd();
            return;
        }

        // An animator speed of 0 would stop the clip from advancing, so the hit ends at once
        // instead of waiting on m_Timer.
        if (m_Owner.Animator.speed == 0)
        {
            m_Owner.OnHitEnd();
            return;
        }
        if (m_Timer > _length)
        {
            m_Owner.OnHitEnd();
            return;
        }
    }

    public override void OnExit()
    {
        base.OnExit();
        m_Owner.Hitting = false;
        m_Owner.Animator.SetBool("hit",false);
        Singleton<BattleManager>.Instance.Lock_HitAnim = false;
        // The callback is invoked at most once, because it is nulled after the call.
        if (m_Owner.HitOverCallback != null)
        {
            m_Owner.HitOverCallback();
            m_Owner.HitOverCallback = null;
        }
    }
}
