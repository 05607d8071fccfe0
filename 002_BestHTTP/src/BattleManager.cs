/*
 * Runs one battle session from start to end. EnterBattle builds new scene, character, effect,
 * operate and mode controllers and notifies the battle-related singletons in a fixed order.
 * RemoveBattle tears them down, clears all lock flags and counters, and hands control back through
 * the socket manager. Between the two calls, other code raises and lowers the public lock flags
 * and counters while animations, effects and dialogs play, and HaveOtherLock folds them into one
 * busy answer. The character queries scan SceneCharacterControl.AllCharacters and skip dead
 * characters, while Update and LateUpdate stay inert until EnterBattle has completed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleManager : Singleton<BattleManager>, IBattleManager
{
    private SceneControl _sceneControl;
    private SceneCharacterControl _sceneCharacterControl;
    private SceneFxControl _sceneFxControl;
    private SceneOperateControl _sceneOperateControl;
    private BattleModeBase _battleMode;
    /// <summary>
    /// Set only as the last step of EnterBattle and cleared first in RemoveBattle, so it blocks a
    /// second entry, makes a removal without an entry do nothing, and gates Update and LateUpdate.
    /// </summary>
    private bool _enterBattle;
    /// <summary>
    /// When true at removal time, RemoveBattle skips opening the activity. Both EnterBattle and
    /// RemoveBattle reset it to false, so it only affects one removal.
    /// </summary>
    public bool RemoveBattleToLogin;

    /// <summary>
    /// Lock flags are set and cleared by other battle code. HaveOtherLock reads every flag except
    /// Lock_TeXie2, which RemoveBattle only clears.
    /// </summary>
    public bool Lock_TriggerSkillToUpdate;
    private bool _lockHeroAppearing;
    private float _lockHeroAppearingTiming;
    public bool Lock_BuffExternFxDelay;
    private bool _lock_hitAnim;
    public bool Lock_TeXie1;
    public bool Lock_TeXie2;
    public bool Lock_ChangeCard;
    private bool _lock_appear;
    public bool Lock_HitFxDelay;
    public bool Lock_RoundBegining;
    public bool Lock_SummonerHitting;
    /// <summary>
    /// Counters count as a lock while above zero, so nested holders can increment and decrement
    /// them independently. RemoveBattle resets them to zero.
    /// </summary>
    public int Lock_DelayHitWhenHit_Count;
    public int Lock_EFFECT_TYPE_Count;
    public int Lock_IDLE_TO_DIE_Count;
    public int Lock_SkillNotifyFx_Count;
    private bool _lock_playersReady;
    public bool Lock_Dialog;
    public bool Lock_SummonEnter;
    public bool Lock_BattleVsFx;
    public bool Lock_BattleCameraAdaptTo;
    public bool Lock_GridAddCard;
    private bool _lock_Bullet;
    public bool Lock_HandleFieldCard;
    public bool Lock_StageWinCondition;

    public SceneControl SceneControl
    {
        get
        {
            return this._sceneControl;
        }
    }

    public SceneCharacterControl SceneCharacterControl
    {
        get
        {
            return this._sceneCharacterControl;
        }
    }

    /// <summary>
    /// Unlike the other controller getters, this one creates its controller lazily, so it never
    /// returns null even before the first battle. EnterBattle then replaces it with a fresh
    /// instance.
    /// </summary>
    public SceneFxControl SceneFxControl
    {
        get
        {
            if (this._sceneFxControl == null)
            {
                this._sceneFxControl = new SceneFxControl();
            }
            return this._sceneFxControl;
        }
    }

    public SceneOperateControl SceneOperateControl
    {
        get
        {
            return this._sceneOperateControl;
        }
    }

    public BattleModeBase BattleMode
    {
        get
        {
            return this._battleMode;
        }
    }

    public bool IsEnterBattle
    {
        get
        {
            return this._enterBattle;
        }
    }

    /// <summary>
    /// Returns false without side effects if a battle is already active. If any step throws, the
    /// flag stays false, so IsEnterBattle and Update never see a half-built battle.
    /// </summary>
    public bool EnterBattle()
    {
        if (this._enterBattle)
            return false;
        Singleton<ResourcesManager>.Instance.OnEnterBattle();
        this.RemoveBattleToLogin = false;
        // Clearing timers before the new controllers exist keeps callbacks scheduled outside the
        // battle from firing against the new scene.
        TimerManager.Instance.Clear();
        this._sceneControl = new SceneControl();
        this._sceneControl.OnEnterBattle();
        this._sceneControl.CreateScene();
        this._sceneCharacterControl = new SceneCharacterControl();
        this._sceneCharacterControl.OnEnterBattle();
        this._sceneFxControl = new SceneFxControl();
        this._sceneFxControl.OnEnterBattle();
        Singleton<ProxyStage>.Instance.OnEnterBattle();
        // The battle proxy takes the room's socket type, so the room must be set up before
        // entering battle.
        Singleton<ProxyBattle>.Instance.OnEnterBattle(Singleton<ProxyRoom>.Instance.SocketType);
        Singleton<ProxyHeartBeat>.Instance.OnEnterBattle();
        Singleton<GuideManager>.Instance.OnEnterBattle();
        this._battleMode = new BattleModeBase();
        this._battleMode.OnEnterBattle();
        this._sceneOperateControl = new SceneOperateControl();
        this._sceneOperateControl.OnEnterBattle();
        BattleMono.Instance.OnEnterBattle();
        Singleton<BattlePlaybackManager>.Instance.OnEnterBattle();
        this._enterBattle = true;
        return true;
    }

    /// <summary>
    /// The controllers are not nulled here, so the getters keep returning the finished battle's
    /// instances until the next EnterBattle replaces them.
    /// </summary>
    public void RemoveBattle()
    {
        if (!this._enterBattle)
            return;
        // Cleared before teardown, so Update stops at once and a later EnterBattle is not refused
        // even if a teardown step throws.
        this._enterBattle = false;
        Singleton<ProxyUser>.Instance.NeedReconnectBattle = false;
        Singleton<ProxyUser>.Instance.ReconnectBattle = false;
        Singleton<ProxyHeartBeat>.Instance.OnRemoveBattle();
        Singleton<ProxyStage>.Instance.OnRemoveBattle();
        Singleton<ProxyBattle>.Instance.OnRemoveBattle();
        Singleton<ProxyRoom>.Instance.OnRemoveBattle();
        Singleton<ProxyBattle>.Instance.NeedChangeCard = false;
        TimerManager.Instance.Clear();
        Singleton<ResourcesManager>.Instance.OnRemoveBattle();
        this._sceneControl.OnRemoveBattle();
        this._sceneCharacterControl.OnRemoveBattle();
        this._sceneFxControl.OnRemoveBattle();
        this._sceneOperateControl.OnRemoveBattle();
        this._battleMode.OnRemoveBattle();
        BattleMono.Instance.OnRemoveBattle();
        Singleton<GuideManager>.Instance.OnRemoveBattle();
        Singleton<BattlePlaybackManager>.Instance.OnRemoveBattle();
        Singleton<GameSocketManager>.Instance.OnRemoveBattle();
        Singleton<UIManager>.Instance.CloseUI(UIType.GuideUI, false, false);
        Singleton<PoltManager>.Instance.Stop();

        // Every lock is reset so that leftovers from an interrupted animation or effect cannot
        // leave the next battle permanently busy.
        Lock_TriggerSkillToUpdate = false;
        Lock_HeroAppearing = false;
        Lock_BuffExternFxDelay = false;
        Lock_HitAnim = false;
        Lock_HitFxDelay = false;
        Lock_Appear = false;
        Lock_ChangeCard = false;
        Lock_SummonerHitting = false;
        Lock_RoundBegining = false;
        Lock_PlayersReady = false;
        Lock_Dialog = false;
        Lock_SummonEnter = false;
        Lock_BattleVsFx = false;
        Lock_BattleCameraAdaptTo = false;
        Lock_GridAddCard = false;
        Lock_Bullet = false;
        Lock_HandleFieldCard = false;
        Lock_StageWinCondition = false;

        Lock_DelayHitWhenHit_Count = 0;
        Lock_EFFECT_TYPE_Count = 0;
        Lock_IDLE_TO_DIE_Count = 0;
        Lock_SkillNotifyFx_Count = 0;

        Lock_TeXie1 = false;
        Lock_TeXie2 = false;

        // The activity opens only when the removal is not a return to login. The flag is then
        // cleared for the next removal.
        if (!Singleton<BattleManager>.Instance.RemoveBattleToLogin)
        {
            Singleton<ProxyActivity>.Instance._OpenActivity();
        }
        Singleton<BattleManager>.Instance.RemoveBattleToLogin = false;

        // Called last, after all battle state has been torn down.
        Singleton<GameSocketManager>.Instance.ReturnTo();
    }

    /// <summary>
    /// Returns true at the first living character that is moving or being repelled. An empty
    /// character list gives false.
    /// </summary>
    public bool HaveCharacterMoving()
    {
        using (List<CharacterBase>.Enumerator enumerator = Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                CharacterBase current = enumerator.Current;
                if (!current.CharacterUtilData.IsDie())
                {
                    if (current.CharacterMoveBase.Moving || current.CharacterMoveBase.Repeling)
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Both branches reset the timer to zero, so every assignment, including re-setting true,
    /// restarts the three-second timeout that Update enforces.
    /// </summary>
    public bool Lock_HeroAppearing
    {
        get
        {
            return this._lockHeroAppearing;
        }
        set
        {
            this._lockHeroAppearing = value;
            if (this._lockHeroAppearing)
                this._lockHeroAppearingTiming = 0.0f;
            else
                this._lockHeroAppearingTiming = 0.0f;
        }
    }

    public bool Lock_HitAnim
    {
        get
        {
            return this._lock_hitAnim;
        }
        set
        {
            this._lock_hitAnim = value;
        }
    }

    public bool Lock_Appear
    {
        get
        {
            return this._lock_appear;
        }
        set
        {
            this._lock_appear = value;
        }
    }

    public bool Lock_PlayersReady
    {
        get
        {
            return this._lock_playersReady;
        }
        set
        {
            this._lock_playersReady = value;
        }
    }

    public bool Lock_Bullet
    {
        get
        {
            return this._lock_Bullet;
        }
        set
        {
            this._lock_Bullet = value;
        }
    }

    /// <summary>
    /// Checks the locks in order and returns true at the first one held. The two flags exempt only
    /// Lock_TeXie1 and ProxyBattle's summon trigger. For example, if only Lock_TeXie1 is set,
    /// HaveOtherLock(true) returns false while HaveOtherLock() returns true.
    /// </summary>
    public bool HaveOtherLock(bool ignoreTeXie = false, bool ignoreTriggerSummonerHero = false)
    {
        if (this.Lock_BuffExternFxDelay)
        {
            return true;
        }
        if (this.Lock_HeroAppearing)
        {
            return true;
        }
        if (this.Lock_TriggerSkillToUpdate)
        {
            return true;
        }
        if (this.Lock_HitAnim)
        {
            return true;
        }
        if (this.Lock_HitFxDelay)
        {
            return true;
        }
        if (this.Lock_TeXie1 && !ignoreTeXie)
        {
            return true;
        }
        if (this.Lock_Appear)
        {
            return true;
        }
        if (this.Lock_ChangeCard)
        {
            return true;
        }
        if (this.Lock_SummonerHitting)
        {
            return true;
        }
        if (this.Lock_RoundBegining)
        {
            return true;
        }
        if (this.Lock_PlayersReady)
        {
            return true;
        }
        if (this.Lock_Dialog)
        {
            return true;
        }
        if (this.Lock_SummonEnter)
        {
            return true;
        }
        if (this.Lock_BattleVsFx)
        {
            return true;
        }
        if (this.Lock_BattleCameraAdaptTo)
        {
            return true;
        }
        if (this.Lock_GridAddCard)
        {
            return true;
        }
        if (this.Lock_Bullet)
        {
            return true;
        }
        if (this.Lock_HandleFieldCard)
        {
            return true;
        }
        if (this.Lock_StageWinCondition)
        {
            return true;
        }
        if (this.Lock_DelayHitWhenHit_Count > 0)
        {
            return true;
        }
        if (this.Lock_EFFECT_TYPE_Count > 0)
        {
            return true;
        }
        if (this.Lock_IDLE_TO_DIE_Count > 0)
        {
            return true;
        }
        if (this.Lock_SkillNotifyFx_Count > 0)
        {
            return true;
        }
        // BattleMode is null until the first EnterBattle. This line is reached only when no lock
        // above is held, so calling before any battle fails here.
        if (Singleton<BattleManager>.Instance.BattleMode.BanOperateBattle)
        {
            return true;
        }
        if (Singleton<ProxyBattle>.Instance.Bool_TriggerSummonHero && !ignoreTriggerSummonerHero)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Dead characters are ignored, so a list that is empty or holds only dead characters counts as
    /// all idle.
    /// </summary>
    public bool AllCharacterInIdle()
    {
        using (List<CharacterBase>.Enumerator enumerator = Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                CharacterBase current = enumerator.Current;
                if (!current.CharacterUtilData.IsDie() && !current.InIdle())
                    return false;
            }
        }
        return true;
    }

    public bool HaveCharacterSkilling()
    {
        // Unlike the other scans, this one tolerates null or destroyed characters and missing data
        // or skill components, and skips them.
        using (List<CharacterBase>.Enumerator enumerator = Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                CharacterBase current = enumerator.Current;
                if ((UnityEngine.Object)current != (UnityEngine.Object)null && current.CharacterUtilData != null && !current.CharacterUtilData.IsDie() && current.CharacterSkillBase != null)
                {
                    // A character counts as busy while casting a skill or while running
                    // trigger-skill insert logic.
                    if (current.CharacterSkillBase.Skilling)
                        return true;
                    if (current.CharacterSkillBase.IsTriggerSkillInsertLogic)
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true at the first living character whose Hitting flag is set.
    /// </summary>
    public bool HaveCharacterHitting()
    {
        using (List<CharacterBase>.Enumerator enumerator = Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                CharacterBase current = enumerator.Current;
                if (!current.CharacterUtilData.IsDie() && current.Hitting)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Each frame drives the operate control first, then the battle mode, then the hero-appearing
    /// timeout.
    /// </summary>
    public override void Update()
    {
        if (!this._enterBattle)
            return;
        base.Update();
        this._sceneOperateControl.Update();
        this._battleMode.Update();
        // The timeout guards against a lock that is never released. At 60 fps, deltaTime is about
        // 0.0167, so after roughly 180 frames the timer reaches 3. The code then logs an error and
        // clears the lock so play can continue.
        if (Lock_HeroAppearing)
        {
            _lockHeroAppearingTiming += Time.deltaTime;
            if (_lockHeroAppearingTiming >= 3 )
            {
                Debug.LogError("容错处理");
                _lockHeroAppearingTiming = 0;
                Lock_HeroAppearing = false;
            }
        }
    }

    /// <summary>
    /// The battle mode runs before the operate control here, the reverse of the order in Update.
    /// </summary>
    public override void LateUpdate()
    {
        if (!this._enterBattle)
            return;
        base.LateUpdate();
        this._battleMode.LateUpdate();
        this._sceneOperateControl.LateUpdate();
    }
}
