/*
 * Runs one pooled board character through its whole life and shows it on the board: it can be a
 * hero, a summoner or an ancient. OnSpawn caches the BoxCollider that OnInit then writes to, so
 * OnSpawn has to run before the first OnInit. OnInit resets the per-use flags, loads the config
 * rows, rebuilds the buff, move and effect-display helpers, and then calls _Appear either at once
 * or after a born_delay timer. _Appear builds the skill, define, UI and shader helpers and enters
 * the Appear state. Update ticks those helpers every frame, and OnHit, the selection handlers and
 * the move callbacks drive state changes and broadcasts through Messenger. Most visual effects are
 * pooled FxBase objects, each held in its own field and unspawned before it is replaced.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using MSG;
using UnityEngine;

/// <summary>
/// 棋盘角色基类
/// 角色：
/// 英雄
/// 加利
/// 怪
/// 等
/// 继承IPoolObject是为了使用对象池
/// 继承MonoBehaviour是为了挂接在角色的容器GameObject上
/// </summary>
public class CharacterBase : MonoBehaviour, IPoolObject
{
    #region 成员引用/成员变量
    
    /// <summary>
    /// Model root. OnInit hides it during a born delay or a preload, _Appear scales it, DoShake
    /// shakes it, and most effects are parented to it.
    /// </summary>
    public Transform RootTrans;
    public List<GameObject> BodyObjs;                                                               // 角色的Body
    public Animator Animator;                                                                       // 得到角色身上的Animator组件(动画控制)
    public CharacterAnimaEvent CharacterAnimaEvent;                                                 // 动画事件
    public Transform WeaponRoot;                                                                    // 武器的容器(GameObject)
    public Transform PointTrans;                                                                    // 冒血文字点   
    public int ID { get; set; }                                                                     // 角色唯一标示
    /// <summary>
    /// OnInit sets this to CHARACTER on every use, so any value assigned before that is
    /// overwritten.
    /// </summary>
    public POOLOBJ_TYPE PoolType { get; set; }                                                      // 角色池子类型(必须初始化)
    public CharacterDefine CharacterDefine { get { return _characterDefine; } }                     // 角色定义逻辑
    public CharacterMoveBase CharacterMoveBase { get { return _characterMoveBase; } }               // 移动逻辑
    public CharacterSkillBase CharacterSkillBase { get { return _characterSkillBase; } }            // 技能逻辑
    public CharacterUIBase CharacterUIBase { get { return _characterUIBase; } }                      // UI表现
    public CharacterShaderBase CharacterShaderBase { get { return _characterShaderBase; } }         // Shader表现
    public CharacterUtilData CharacterUtilData;                                                     // 角色工具数据
    /// <summary>
    /// Filled in OnInit from data.CardId. The setter lets outside code swap the row after spawn.
    /// </summary>
    public CardConfig.card CardData { get { return _card; } set { _card = value; } }                // 卡牌数据
    public HeroConfig.hero HeroAttributeData { get { return _heroAttribute; } set { _heroAttribute = value; } }// 角色属性数据
    /// <summary>
    /// Filled in OnInit from data.ModelId. It supplies born_delay, scale, scale_summon, texie_born
    /// and the born display settings.
    /// </summary>
    public ResModelConfig.resmodel ResModel { get { return _resModel; } set { _resModel = value; } }// 角色模型配置表
    /// <summary>
    /// The array is captured once, on the first OnInit, from the DynamicBone components on
    /// RootTrans. It stays null if RootTrans was null at that moment.
    /// </summary>
    public DynamicBone[] DynamicBones { get { return _dynamicBones; } }                             // 角色骨骼挂接的DynamicBones脚本引用信息
    public PoolBase Pool { get { return _pool; } set { _pool = value; } }                           // 所属对象池
    private CharacterDefine _characterDefine;                                                       // 角色定义逻辑
    private CharacterMoveBase _characterMoveBase;                                                   // 移动逻辑
    private CharacterSkillBase _characterSkillBase;                                                 // 技能逻辑
    private CharacterUIBase _characterUIBase;                                                       // 角色UI表现
    private CharacterShaderBase _characterShaderBase;                                               // 角色shader表现
    private CardConfig.card _card;                                                                  // 卡牌数据
    private HeroConfig.hero _heroAttribute;                                                         // 角色属性数据
    private ResModelConfig.resmodel _resModel;                                                      // 模型配置数据
    public DynamicBone[] _dynamicBones;                                                             // 角色骨骼挂接的DynamicBones脚本引用信息
    
    /// <summary>
    /// Guards the one-time capture in OnInit. Later pool reuses keep the DynamicBones and RootTrans
    /// pose recorded the first time.
    /// </summary>
    private bool _load = false;                                                                     // 是否加载
    private PoolBase _pool;                                                                         // 所属对象池
    #endregion
    
    #region 角色状态监视器s
    
    /// <summary>
    /// Created lazily in _InitStateDic, so it is null until the first _Appear. ChangeState logs and
    /// returns while it is null, and Update and LateUpdate skip it.
    /// </summary>
    protected StateMachine<CharacterBase> m_StateMachine;                                           // 角色状态机
    /// <summary>
    /// Maps each CharacterStateType to its state object. _InitStateDic clears it and refills it
    /// with new instances on every _Appear.
    /// </summary>
    protected Dictionary<CharacterStateType, IState<CharacterBase>> m_CharacterStateDic = new Dictionary<CharacterStateType, IState<CharacterBase>>();                                                                          // 角色全部状态监视器-States
    
    #endregion

    /// <summary>
    /// Per-frame order is buffs, then skills, then movement, then the state machine, then the born
    /// effect display. After those it checks whether a deferred death display may now run.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.I))
        {
            PlayBornTest();
        }
        
        // 逻辑更新
        if (_buffCtrl != null)
            _buffCtrl.OnUpdate();                                                                   // Buff更新
        if (_characterSkillBase != null)
            _characterSkillBase.Update();                                                           // 技能逻辑控制
        if (_characterMoveBase != null) 
            _characterMoveBase.Update();
        // The state machine ticks only after ChangeState has given it a current state, which first
        // happens in _Appear through _SetDefaultState.
        if (m_StateMachine != null && m_StateMachine.CurrentState != null) 
            m_StateMachine.OnUpdate();
        if (_bornEffDisplayBase != null)
            _bornEffDisplayBase.Update();

        // Runs every frame so that a death display requested through HandleDieDisplay waits until
        // the battle-wide bullet, skill-notify and trigger locks have cleared.
        DieDisplayLogic();
    }

    /// <summary>
    /// Sends the appear broadcasts at most once per spawn. OnInit resets _broadcastAppear, so a
    /// reused pooled instance broadcasts again.
    /// </summary>
    public void BroadcastAppear()
    {
        if (!_broadcastAppear)
        {
            // Sends the character's current grid index, so CharacterMoveBase must already exist.
            // OnInit creates it.
            Messenger.Broadcast<Vector2Int>(MSG_BATTLE.ON_SELF_ENTER_BATTLE_FIELD.ToString(), this.CharacterMoveBase.CurIndex);
            Messenger.Broadcast(MSG_BATTLE.MSG_BATTLE_CHARACTER_APPEAR_END_TOTAL.ToString()); 
                   
            _broadcastAppear = true;
        }
    }
    
    /// <summary>
    /// Unity runs LateUpdate after every Update, so the state's late step sees the positions and
    /// animation that this frame's Update already set.
    /// </summary>
    private void LateUpdate()
    {
        if (m_StateMachine != null && m_StateMachine.CurrentState != null)
            m_StateMachine.OnLateUpdate();                                                          // 角色动画表现更新
    }

    /// <summary>
	/// 角色生命周期管理|被对象池的Spawn使用
	/// </summary>
	public void OnSpawn()
    {
        gameObject.SetActive(true);
        // Re-parents under the scene's character container, because a previous OnUnSpawn may have
        // left the object elsewhere.
        transform.parent = BattleMono.Instance.SceneMono.CharacterMono.transform;

        if (CharacterAnimaEvent != null)
        {
            CharacterAnimaEvent.OnSpawn(this);
        }

        // OnInit writes _boxCollider.center without a null check, so this lookup must already have
        // run.
        _boxCollider = GetComponent<BoxCollider>();
        
        // Every call in this class passes level 10. Combined with OnInit resetting _level to 0,
        // the level check inside SetBoxColliderEnable passes on each of these calls.
        SetBoxColliderEnable(true, 10);
    }

    /// <summary>
    /// While a piece on a CanSwap grid is held, its collider is lifted out of the way.
    /// OnGetMouseButtonUp puts it back when the button is released.
    /// </summary>
    public void OnGetMouseButton(uint playerId)
    {
        // 如果是战场上的可以交换的棋子，设备碰撞器失效
        if (GetGrid().GridStateType == GridStateType.CanSwap)
        {
            SetBoxColliderEnable(false, 10);
        }
    }
    
    public void OnGetMouseButtonUp(uint playerId)
    {
        // 如果是战场上的可以交换的棋子，设备碰撞器失效
        if (GetGrid().GridStateType == GridStateType.CanSwap)
        {
            SetBoxColliderEnable(true, 10);
        }
    }

    /// <summary>
    /// When true and ResModel.texie_born is non-empty, OnInit plays that TeXie at the character's
    /// position as it spawns.
    /// </summary>
    private bool _bornAndSkillTeXie = false;

    public bool BornAndSkillTeXie
    {
        get { return _bornAndSkillTeXie; }
        set { _bornAndSkillTeXie = value; }
    }

    private bool _playNewBorn = false;

    public bool PlayNewBorn
    {
        get { return _playNewBorn; }
    }


    /// <summary>
    /// Backed by _playBornSound, which OnInit sets from its playBornSound argument.
    /// </summary>
    public bool PlayBornSound
    {
        get { return _playBornSound; }
    }

    /// <summary>
	/// 角色生命周期管理|被对象池的Spawn使用
	/// </summary>
	public void OnInit(CharacterUtilData data, PoolBase pool, bool preload = false, bool playBornFx = false, bool playDynamicBone = true, bool playBornSound = true, bool bornAndSkillTeXie = false, bool playNewBorn = false)
    {
        // Runs only on the first OnInit of this instance. Later pool reuses skip the component
        // lookup and the pose capture.
        if (!_load)
        {
            if (RootTrans != null)
            {
                _dynamicBones = RootTrans.GetComponents<DynamicBone>();
            }

            // DoShake resets RootTrans.localPosition to this cached position before each shake, so
            // repeated shakes start from the first pose and do not drift.
            _oldRootPos = RootTrans.transform.localPosition;
            _oldRootRot = RootTrans.transform.localEulerAngles;
            _oldRootScale = RootTrans.transform.localScale;

            _load = true;
        }
        
        // The pooled instance keeps its old field values between uses, so each per-spawn flag is
        // reset here from the arguments.
        BanAppearSound = false;
        _broadcastAppear = false;
        _dieingDisplay = false;
        _playBornFx = playBornFx;
        _playDynamicBone = playDynamicBone;
        _playBornSound = playBornSound;
        _bornAndSkillTeXie = bornAndSkillTeXie;
        _playNewBorn = playNewBorn;
        // Stops a born-display timer still pending from the previous use, so it cannot fire
        // against this spawn's data.
        if (_delayIndex != 0)
            TimerManager.Instance.Stop(_delayIndex);
        // Disabling ignores _playDynamicBone, so the bones always start off. Only an enable call
        // checks that flag.
        SetDynamicBoneActive(false);
        // Marks this instance as holding no share of Lock_IDLE_TO_DIE_Count. LockIdleToDie(true)
        // can then count it again after a later death.
        _calLockIdleToDie = false;
        Animator.speed = 1;
        Animator.gameObject.SetActive(true);
        PoolType = POOLOBJ_TYPE.CHARACTER;
        Hitting = false;
        // -1 is the "not yet captured" marker, so the base x scale is read once. Example: base 1.0
        // with resModel.scale 1.5 gives 1.5 in _Appear, and a summoner with scale_summon 0.8 gets
        // 1.2.
        if (_oldScale == -1)
            _oldScale = RootTrans.localScale.x;
        _beTauntedToFx = null;
        // Resetting the last applied collider level lets any later SetBoxColliderEnable call take
        // effect.
        _level = 0;
        // Puts the collider center back at y 0, the enabled position, which undoes a y 500 lift
        // left from the previous use. This path skips the dead check.
        _boxCollider.center = new Vector3(_boxCollider.center.x, 0, _boxCollider.center.z);
        
        CharacterUtilData = data;

        // Effect state is rebuilt per spawn, so taunt, move and attack flags from the previous use
        // do not carry over.
        CharacterUtilData.CharacterEffState = new CharacterEffState(this);
        
        Pool = pool;
    
        // 模型ID和数据
        _card = CardConfig.FindcardById(data.CardId, false);                        // 卡牌数据
        // Hero attributes are looked up by the card id, not by a separate hero id.
        _heroAttribute = HeroConfig.FindheroById(data.CardId, true);                // 英雄属性数据
        _resModel = ResModelConfig.FindresmodelById(data.ModelId, false);           // 模型数据
        
        // Runs after the three config rows are loaded, because it receives this character and can
        // read them.
        CharacterUtilData.SetDynamicsData(this);
        
        ChangeOperateStateType(CharacterOperateStateType.Normal);
        
        InitCharacterMaterial();
        
        // InitBuff creates a new BuffControl on every spawn. Update ticks it, and OnUnSpawn and
        // OnDestroy call RemoveAllBuffs on it.
        InitBuff();
        _bornEffDisplayBase = new CharacterEffDisplayBase(this);
        
        // The move helper is rebuilt per spawn and placed on SpawnIndex. CurIndex is also set
        // directly, and GetGrid and the broadcasts read it.
        _characterMoveBase = new CharacterMoveBase(this, 5);                                // 构建角色基础移动表现
        
        CharacterMoveBase.Assign(CharacterUtilData.SpawnIndex, null);
        _characterMoveBase.CurIndex = CharacterUtilData.SpawnIndex;
        
        // With preload set, the model stays hidden and _Appear does not run. No skill, define or
        // state objects are built for this spawn.
        if (!preload)
        {
            // A nonzero born_delay hides the model and sets Lock_HeroAppearing until _Appear runs
            // on the timer. _Appear clears the lock again. If the timer is stopped first, in
            // OnUnSpawn or OnDestroy, that path clears it.
            if (_resModel != null && _resModel.born_delay != 0)
            {
                RootTrans.gameObject.SetActive(false);
                Singleton<BattleManager>.Instance.Lock_HeroAppearing = true;
                if (BornAndSkillTeXie && !string.IsNullOrEmpty(ResModel.texie_born))
                {
                    // Keeps the current x and z rotation and sets yaw to 90 for the local player's
                    // characters and -90 for the opponent's.
                    var euler = new Vector3(transform.eulerAngles.x, this.CharacterUtilData.PlayerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id ? 90 : -90, transform.eulerAngles.z);
                    TeXieController.UseTeXie(ResModel.texie_born, transform.position, euler, null, null);
                }

                // The handle is kept so that OnUnSpawn and OnDestroy can stop the timer and
                // release Lock_HeroAppearing. The callback zeroes the handle before _Appear, so
                // those paths then see nothing pending.
                _appearCallIndex = TimerManager.Instance.Excute(_resModel.born_delay, () =>
                {
                    _appearCallIndex = 0;
                    _Appear(); // 通过技能获得的召唤表现
                });
            }
            else
            {
                if (BornAndSkillTeXie && !string.IsNullOrEmpty(ResModel.texie_born))
                {
                    var euler = new Vector3(transform.eulerAngles.x, this.CharacterUtilData.PlayerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id ? 90 : -90, transform.eulerAngles.z);
                    TeXieController.UseTeXie(ResModel.texie_born, transform.position, euler, null, null);
                }

                // No delay, so the character appears within OnInit. _Appear still clears
                // Lock_HeroAppearing, although this path never set it.
                _Appear(); // 通过技能获得的召唤表现
            }
        }
        else
        {
            RootTrans.gameObject.SetActive(false);
        }

        // Independent of preload: the born display is scheduled after born_display_delay even for
        // a hidden preloaded character.
        if (_playBornFx)
        {
            PlayBornTest();
        }
    }

    /// <summary>
    /// 角色生命周期管理|在对象池被Unspawn之后调用
    /// </summary>
    public void OnUnSpawn()
    {
        gameObject.SetActive(false);
        // Ends any born effect display still playing, so it stops along with the deactivated
        // object.
        _bornEffDisplayBase.End();
        if (_delayIndex != 0)
            TimerManager.Instance.Stop(_delayIndex);

        // Removed from the scene list only while in battle and only if it is listed, so a
        // character spawned outside battle is not looked up.
        if (Singleton<BattleManager>.Instance.IsEnterBattle &&
            Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Contains(this))
        {
            Singleton<BattleManager>.Instance.SceneCharacterControl.RemoveCharacter(this);
        }

        // Cleared unconditionally on every unspawn, whichever character set it.
        Singleton<BattleManager>.Instance.Lock_Appear = false;

        // A TouchRotate component added to this object is ended and destroyed, so the pooled
        // instance comes back without it.
        var touchRotate = GetComponent<TouchRotate>();
        if (touchRotate != null)
        {
            touchRotate.End();
            Destroy(touchRotate);
        }
        
        BuffCtrl.RemoveAllBuffs();
        
        // An appear still waiting on its timer is cancelled here. Lock_HeroAppearing is released
        // because _Appear will now never run to release it.
        if (_appearCallIndex != 0)
        {
            TimerManager.Instance.Stop(_appearCallIndex);
            _appearCallIndex = 0;
            Singleton<BattleManager>.Instance.Lock_HeroAppearing = false;
        }
	            
        // If the local player's input still has this character selected, the selection is cleared
        // so it does not point at an object now back in the pool.
        if (Singleton<BattleManager >.Instance.BattleMode != null
            && Singleton<BattleManager>.Instance.BattleMode.BattleInputBases.ContainsKey(Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id))
        {
            // Only the local player's input entry is checked; other players' selections are left
            // as they are.
            var charinputbase = Singleton<BattleManager >.Instance.BattleMode.BattleInputBases[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].CurSelect as CharacterBase;
            if (charinputbase != null)
            {
                if (charinputbase.Equals(this))
                {
                    Singleton<BattleManager >.Instance.BattleMode.BattleInputBases[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].CurSelect = null;
                }
            }
        }
        
        RecycleAllFxs();
    }

    public void RecycleAllFxs()
    {
        // The true argument includes inactive children, so hidden effects are collected as well.
        var fxes = transform.GetComponentsInChildren<FxBase>(true);
        if (fxes != null)
        {
            for(var i=0; i<fxes.Length; i++)
            {
                // Only effects that came from a pool are returned and detached from this
                // transform. An effect without a Pool stays as a child.
                if (fxes[i].Pool != null)
                {
                    fxes[i].Pool.UnSpawn(fxes[i]);
                    fxes[i].transform.SetParent(null);
                }
            }
        }

        if (BuffCtrl != null)
        {
            // Tells the buff control to drop its effect references after they have been recycled
            // above.
            BuffCtrl.SetFxNull();
        }
    }

    public void SetData()
    {
    }

    /// <summary>
    /// 角色出生
    /// </summary>
    private void _Appear()
    {
        // Re-shows the FxCharFlag children that OnDieDisplay hides, so a reused instance gets its
        // markers back.
        FxCharFlag[] flags = transform.GetComponentsInChildren<FxCharFlag>(true);
        for (var i = 0; i < flags.Length; i++)
        {
            if (flags[i] != null)
            {
                flags[i].gameObject.SetActive(true);
            }
        }
        
        RootTrans.gameObject.SetActive(true);
        // Example: resModel.scale 1.2 with a captured base of 1.0 gives a uniform scale of 1.2. A
        // summoner with scale_summon 0.5 then gets 0.6.
        RootTrans.transform.localScale = new Vector3(_resModel.scale * _oldScale, _resModel.scale * _oldScale, _resModel.scale * _oldScale);
        if (CharacterUtilData.CharacterType == CharacterType.Summoner)
            RootTrans.transform.localScale = new Vector3(_resModel.scale * _oldScale * _resModel.scale_summon, _resModel.scale * _oldScale * _resModel.scale_summon, _resModel.scale * _oldScale * _resModel.scale_summon); // 后续读取模型记录表中的出生定身位置

        // Skills are built on appear, not in OnInit, so _characterSkillBase stays null until the
        // first _Appear.
        _characterSkillBase = new CharacterSkillBase(this, true);

        // 角色定义逻辑
        if (CharacterUtilData.CharacterType == CharacterType.Summoner)
            _characterDefine = new CharacterDefine();
        else if (CharacterUtilData.CharacterType == CharacterType.Hero)
            _characterDefine = new CharacterDefine();
        else if (CharacterUtilData.CharacterType == CharacterType.Ancient)
            _characterDefine = new CharacterDefineAncient();
        _characterDefine.Init(this);

        // The UI prefab is instantiated only once per instance and reused across pool cycles. The
        // shader helper below is created once in the same way.
        if (_characterUIBase == null)
            _characterUIBase = Instantiate(Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/CharacterUICtrl", true, false)).GetComponent<CharacterUIBase>();
        
        if (_characterShaderBase == null)
        {
            _characterShaderBase = new CharacterShaderBase();
        }
        
        // Passes UnSpawnInBattle to the shader helper as a callback, which lets the shader side
        // return this character to its pool.
        _characterShaderBase.OnLoad(this, null, UnSpawnInBattle);
        _characterShaderBase.Init();

        _characterUIBase.Init(this);
        // Places the UI object 0.17 units up in its local space.
        _characterUIBase.transform.localPosition = new Vector3(0f, 0.17f, 0f);
        
        // States are rebuilt first so that _SetDefaultState can enter Appear from the fresh
        // dictionary.
        _InitStateDic(); 
        _SetDefaultState();

        _AppearFinish();
        InitFeiShowFx();
        _updateGroupFxDisplay();

        // Releases the appear lock that OnInit set on the delayed path.
        Singleton<BattleManager>.Instance.Lock_HeroAppearing = false;
        
        // If the TeXie1 lock is already on, the UI is told at once, so a character that appears in
        // the middle of a TeXie matches the rest.
        if (Singleton<BattleManager>.Instance.Lock_TeXie1)
        {
            CharacterUIBase.OnTeXieStart();
        }
    }

    /// <summary>
    /// Re-runs every display refresh in one pass: fei effect, camp effect, facing, round-operate
    /// effects, taunt, then the UI icons and background.
    /// </summary>
    public void UpdateDisplay()
    {
        InitFeiShowFx();
        _updateGroupFxDisplay();
        _characterMoveBase.ResetRotation();
        OnUpdateRoundOperate();
        ReCalHaunt();
        
        if (_characterUIBase != null && _characterUIBase._characterUIPropertyItem != null)
        {
            _characterUIBase._characterUIPropertyItem.SkillIconItem.UpdateDisplay();
            _characterUIBase._characterUIPropertyItem.UpdateBacDisplay();
        }
    }
    /// <summary>
    /// 出生结束的表现逻辑
    /// </summary>
    private void _AppearFinish()
    {
        // Other listeners learn through this broadcast that the appear setup has completed.
        Messenger.Broadcast<CharacterBase>(MSG_UI.MSG_UI_CHARACTER_APPEAR_FINISH.ToString(), this);
    }

    public void OnClear()
    {
        // Destroying the GameObject triggers OnDestroy, which unspawns the character back to its
        // pool and clears buffs and timers.
        Destroy(gameObject);
    }

    /// <summary>
    /// 如果出生失败后续点场景
    /// </summary>
    public bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        // The battle mode decides whether the click counts. ResetSelect passes reallyClick false
        // to test selectability and only selects when this returns true.
        _onClick = Singleton<BattleManager>.Instance.BattleMode.OnClickCharacter(this, playerId, reallyClick);

        return _onClick;
    }

    /// <summary>
    /// 点击到对象是否可点击到UI
    /// <param name="playerId">点击操作的玩家ID</param>
    /// </summary>
    public void OnTouch(uint playerId)
    {
        // Forwards the touch to the UI of every listed character, with this as the touched one, so
        // each UI can react to it.
        for(var i=0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
        {
            if (Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i] != null
                && Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i].CharacterUIBase != null)
            {
                Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i].CharacterUIBase.OnTouch(playerId, this);
            }
        }
    }

    /// <summary>
    /// 执行角色操作类型(主要用作在英雄选中到英雄的情况)
    /// </summary>
    public void OnClick(uint playerId)
    {
        // This character is a valid target. Either a pending card is played on it or the selected
        // character attacks it.
        if(CharacterOperateStateType == CharacterOperateStateType.CanBeNormalAttackedOrMagicAttacked)
        {
            // 使用武技操作
            var kickOutCardTotalData = Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue;
            // A pending card whose type is 2 is sent as a use request on this character. The
            // pending card is then cleared, the field reset, the tooltip closed and the operate
            // state set to None.
            if (kickOutCardTotalData != null && kickOutCardTotalData.Card.card.type == 2)
            {
                Singleton<ProxyBattle>.Instance.MSG_ACTION_USE_REQ(kickOutCardTotalData.Card.GetReallyCost(),
                    kickOutCardTotalData.Index, kickOutCardTotalData.Skill, this, kickOutCardTotalData.noNeedChoose);

                Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue = null;
                
                Singleton<BattleManager>.Instance.SceneOperateControl.ResetBattleField();
                
                TooltipUI.Instance.CloseLoopTooltip();

                Singleton<BattleManager>.Instance.SceneOperateControl.ChangeSceneOperateState(playerId,
                    SceneOperateStateType.None);
            }
            // 是英雄的攻击
            else
            {
                var characters = Singleton<BattleManager>.Instance.SceneCharacterControl.GetOperateStateCharacters(CharacterOperateStateType.CanAttack); // 可以进行普通攻击的角色 真时
                // The attacker is whatever this player's input currently has selected. The request
                // goes from its grid index to this one, with this character's HeroIndex.
                var curCharacter = Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[playerId].CurSelect as CharacterBase; // 当前选中的角色(可能是召唤师)
                
                if(curCharacter != null)
                {
                    Singleton<ProxyBattle>.Instance.MSG_ACTION_ATTACK_REQ(curCharacter.CharacterMoveBase.CurIndex, CharacterMoveBase.CurIndex,
                        (uint)CharacterUtilData.HeroIndex, 0);
                    TooltipUI.Instance.CloseLoopTooltip();
                }
                // 选择可能被攻击的英雄的详细信息
                else
                {
                    // With no attacker selected, the click only opens the target's details, and
                    // the scene operate state is reset.
                    Messenger.Broadcast<IPoolObject>(MSG_UI.SELECT_CAN_BE_ATTACKED_BY_HERO_CARD.ToString(), this);
                    Singleton<BattleManager>.Instance.SceneOperateControl.ResetAll();
                }

                Singleton<BattleManager>.Instance.SceneOperateControl.ChangeSceneOperateState(playerId, SceneOperateStateType.None);
            }
        }
        else if (CharacterOperateStateType == CharacterOperateStateType.CanBeTakeSkilled)
        {
            Messenger.Broadcast<IPoolObject>(MSG_UI.SELECT_CAN_BE_ATTACKED_BY_HERO_CARD.ToString(), this);
        }
        else
        {
            // Clicking a non-target while in attack or skill mode cancels that mode and restores
            // the character remembered by OnSelect as the selection.
            if(Singleton<BattleManager>.Instance.SceneOperateControl.SceneOperateStateTypes[playerId] == SceneOperateStateType.UseAttack
                || Singleton<BattleManager>.Instance.SceneOperateControl.SceneOperateStateTypes[playerId] == SceneOperateStateType.UseTakeSkill)
            {
                Singleton<BattleManager>.Instance.SceneOperateControl.ResetAll();

                Messenger.Broadcast<uint>(MSG_UI.NOTIFY_CANCLE_CURL_UP.ToString(), playerId);
                
                IPoolObject reSelect = Singleton<BattleManager>.Instance.SceneOperateControl.ReSelectCharWhenMovedOrSpawn;
                if (reSelect != null && Singleton<BattleManager>.Instance.BattleMode != null && Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase != null)
                {
                    // CurSelect is cleared before SelectCharacterMonitor is called with the
                    // remembered character.
                    Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.CurSelect = null;
                    Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.SelectCharacterMonitor(reSelect);
                }
            }
            
            var currentSelectTarget = Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[playerId].CurSelect as CharacterBase;
            // Shows the "cannot attack" tip only when all of these hold: the selection cannot
            // attack, this character belongs to another player, it is the local round, and the
            // selection is not an ancient.
            if (currentSelectTarget != null && !currentSelectTarget.CharacterUtilData.CharacterEffState.CanNormalAttack && playerId != CharacterUtilData.PlayerId
                && Singleton<BattleManager>.Instance.BattleMode.IsSelfRound && currentSelectTarget.CharacterUtilData.CharacterType!=CharacterType.Ancient)
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip_2, TextUtil.NoAttack);
                Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.Vox, "Voice_attacked");
            }
        }
    }

    /// <summary>
    /// 执行完角色(敌我)拖拽操作后的处理
    /// 在容器Scripts的BattlePhysicsRaycast的OnCharacterDrop方法中调用而来
    /// 执行角色操作类型(主要用作在英雄选中到英雄的情况)
    /// </summary>
    public void OnHold(uint playerId)
    {

    }

    /// <summary>
    /// 角色状态转换
    /// </summary>
    public void ChangeState(CharacterStateType stateType, bool force = true)
    {
        // Before the first _Appear there is no state machine, so the request is logged and
        // dropped.
        if (m_StateMachine == null)
        {
            RENMERIODebuger.LogError(GetType() + string.Format("/ChangeState()/gameObject.name == {0}, m_StateMachine == null, name ==", gameObject.name));
            return;
        }

        // Types with no entry in the dictionary are ignored without a log.
        if(!m_CharacterStateDic.ContainsKey(stateType))
        {
            return;
        }

        // With the default force=true the state is re-entered even if it is already current. For
        // example, two hits in a row run the Hit state's entry twice.
        if (m_StateMachine.CurrentState != m_CharacterStateDic[stateType] || force)
            m_StateMachine.ChangeState(m_CharacterStateDic[stateType]);//第一次时m_StateMachine.CurrentState为NULL
    }

    /// <summary>
    /// 初始化角色状态监视器字典
    /// </summary>
    private void _InitStateDic()
    {
        // The machine is created once per instance. Only the state objects are replaced on later
        // appears.
        if (m_StateMachine == null)
            m_StateMachine = new StateMachine<CharacterBase>(this);

        // Cleared first, because Add throws on a key that already exists and _InitStateDic runs on
        // every _Appear.
        m_CharacterStateDic.Clear();
        m_CharacterStateDic.Add(CharacterStateType.Appear, new CharacterAppearState());
        m_CharacterStateDic.Add(CharacterStateType.Idle, new CharacterIdleState());
        m_CharacterStateDic.Add(CharacterStateType.Moving, new CharacterMovingState());
        m_CharacterStateDic.Add(CharacterStateType.Skill, new CharacterSkillState());
        m_CharacterStateDic.Add(CharacterStateType.Dead, new CharacterDeadState());
        m_CharacterStateDic.Add(CharacterStateType.Hit, new CharacterHitState());
    }

    /// <summary>
    /// 设置默认状态
    /// </summary>
    protected virtual void _SetDefaultState()
    {
        // Virtual, so a subclass can choose a different first state. The base class always starts
        // in Appear.
        ChangeState(CharacterStateType.Appear);
    }


    #region 回合逻辑

    /// <summary>
    /// 回合开始逻辑
    /// </summary>
    public void OnRoundStart(uint playerId, bool reConnect = false)
    {
        // The operate state goes back to Normal before the move, skill and UI helpers run their
        // round start, so they begin from a clean state.
        ChangeOperateStateType(CharacterOperateStateType.Normal);

        _characterMoveBase.OnRoundStart(playerId);
        // Needs _characterSkillBase, which exists only after _Appear.
        _characterSkillBase.OnRoundStart(playerId, reConnect);
        _characterUIBase.OnRoundStart(playerId);
        HandleCharacterOperate();
    }

    /// <summary>
    /// 回合结束logic
    /// </summary>
    public void OnRoundEnd()
    {
        // Only movement and skills have round-end steps; UI and buffs are not called here.
        _characterMoveBase.OnRoundEnd();
        _characterSkillBase.OnRoundEnd();
    }

    #endregion

    /// <summary>
    /// 阵营FX刷新
    /// </summary>
    private void _updateGroupFxDisplay()
    {
        // The old camp effect is always removed first, so repeated calls replace it instead of
        // stacking.
        if (_groupFx != null)
        {
            _groupFx.Pool.UnSpawn(_groupFx);
            _groupFx = null;
        }
        
        // Only heroes in battle get a camp effect. It uses the self variant when GroupId matches
        // the local camp and the opponent variant otherwise.
        if(CharacterUtilData.CharacterType != CharacterType.Hero)
            return;

        if (!Singleton<BattleManager>.Instance.IsEnterBattle)
        {
            return;
        }
        FxUtilData fxUtilData = new FxUtilData();
        fxUtilData.FxType = FxType.Normal;
        fxUtilData.ParentTrans = RootTrans;
        _groupFx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(
            CharacterUtilData.GroupId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id
                ? FxUtil.FxGroupSelf
                : FxUtil.FxGroupOppo, fxUtilData) as FxBase;
    }

    /// <summary>
    /// Selection ring created by OnSelect and returned to its pool by OnUnSelect.
    /// </summary>
    private FxBase _selectedFx;
    private FxBase _groupFx;

    /// <summary>
    /// 角色被选中，响应表现
    /// 1、选中特效
    /// 2、血条显示
    /// </summary>
    public void OnSelect()
    {
        // Summoners never get a selection ring. An existing ring is kept, so selecting again does
        // not create a second one.
        if(_selectedFx == null && CharacterUtilData.CharacterType!=CharacterType.Summoner)
        {
            FxUtilData tempData = new FxUtilData();
            tempData.FxType = FxType.Normal;
            tempData.ParentTrans = transform;
            _selectedFx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(
                CharacterUtilData.GroupId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id
                    ? FxUtil.FxGridSelectedSelf
                    : FxUtil.FxGridSelectedOppo, tempData) as FxBase;

        }

        // Remembered so that OnCharacterMoveEnd and the cancel branch of OnClick can select this
        // character again.
        Singleton<BattleManager>.Instance.SceneOperateControl.ReSelectCharWhenMovedOrSpawn = this;

        if (CharacterUIBase != null)
        {
            CharacterUIBase.OnSelectCharacter(true);
        }
    }

    /// <summary>
    /// 角色不再被选中
    /// </summary>
    public void OnUnSelect()
    {
        // The ring is returned to its pool. ReSelectCharWhenMovedOrSpawn is left pointing here.
        if(_selectedFx != null)
        {
            _selectedFx.Pool.UnSpawn(_selectedFx);
            _selectedFx = null;
        }

        if (CharacterUIBase != null)
        {
            CharacterUIBase.OnSelectCharacter(false);
        }
    }

    /// <summary>
    /// 改变操作状态
    /// </summary>
    /// <param name="type"></param>
    public void ChangeOperateStateType(CharacterOperateStateType type)
    {
        CharacterOperateStateType = type;
    }
    
    #region Unity 常用逻辑事件


    /// <summary>
    /// 角色对象销毁
    /// </summary>
    private void OnDestroy()
    {
        // Unspawns first. The buffs and the appear timer are then handled here as well, since
        // OnDestroy can come without a prior OnUnSpawn.
        UnSpawnInBattle();
        
        if(BuffCtrl != null)
            BuffCtrl.RemoveAllBuffs();
                
        if (_appearCallIndex != 0)
        {
            TimerManager.Instance.Stop(_appearCallIndex);
            _appearCallIndex = 0;
            Singleton<BattleManager>.Instance.Lock_HeroAppearing = false;
        }
    }
    #endregion


    #region 状态相关参数
    /// <summary>
    /// Read by OnClick(uint) to choose between the target, skill-target and default branches. It is
    /// set only through ChangeOperateStateType.
    /// </summary>
    public CharacterOperateStateType CharacterOperateStateType;                                     // 当前角色操作状态值
    private bool _onClick;                                                                          // 角色可点击状态

    private bool _playBornFx;
    public bool HitAnim = true;
    /// <summary>
    /// Timer handle for a delayed _Appear, with 0 meaning none pending. The callback, OnUnSpawn and
    /// OnDestroy zero it.
    /// </summary>
    private int _appearCallIndex;
    public bool Hitting;
    /// <summary>
    /// Makes BroadcastAppear a one-shot. OnInit resets it.
    /// </summary>
    public bool _broadcastAppear;
    public bool BanAppearSound;
    /// <summary>
    /// Backed by _hitOverCallback, the same field OnHit stores its callback in, so outside code can
    /// read or replace it.
    /// </summary>
    public System.Action HitOverCallback { get { return _hitOverCallback; } set { _hitOverCallback = value; } }
    
    #endregion

    /// <summary>
    /// 是否处于IDLE
    /// </summary>
    /// <returns></returns>
    public bool InIdle()
    {
        // A plain type test on the current state, so a subclass of CharacterIdleState also counts
        // as idle.
        if (m_StateMachine.CurrentState is CharacterIdleState)
        {
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// 作用于陷阱修改Character生命
    /// </summary>
    /// <param name="addHp"></param>
    public void AddHealth(int addHp)
    {
        // Applies a signed delta and clamps only at 0. Example: 3 with -5 gives 0, and there is no
        // upper cap against MaxHelth.
        CharacterUtilData.CurHealth += addHp;
        if (CharacterUtilData.CurHealth < 0)
        {
            CharacterUtilData.CurHealth = 0;
        }

        var stateIdle = m_StateMachine.CurrentState as CharacterIdleState;
        if (stateIdle != null)
        {
            // Tells the idle state to restart its hit-handling timing after the health change.
            stateIdle.ResetHandleHitTime = true;
        }
    }

    /// <summary>
    /// 作用于陷阱修改Character生命
    /// </summary>
    /// <param name="curHp"></param>
    public void UpdateHealth(int curHp)
    {
        // Sets an absolute value instead of a delta. Below 0 is raised to 0, and the idle state's
        // hit timing is reset the same way as in AddHealth.
        CharacterUtilData.CurHealth = curHp;
        if (CharacterUtilData.CurHealth < 0)
        {
            CharacterUtilData.CurHealth = 0;
        }
        
        var stateIdle = m_StateMachine.CurrentState as CharacterIdleState;
        if (stateIdle != null)
        {
            stateIdle.ResetHandleHitTime = true;
        }
    }

    /// <summary>
    /// 播放角色受到攻击表现
    /// </summary>
    /// <param name="addHp">攻击或减血量</param>
    public void OnHit(int addHp, int curHp, Action overCallback, bool needBloodText = true, bool reallyDie = true, bool forcePlayHitAnim = true)
    {
        // For a character already dead, the callback still runs, so the caller's hit sequence
        // completes even though nothing is shown.
        if (CharacterUtilData.IsDie())
        {
            RENMERIODebuger.LogError("已经判断死亡 : return");
            if (overCallback != null)
            {
                overCallback();
            }

            return;
        }

        if (CharacterUtilData.CharacterType == CharacterType.Summoner && addHp<0)
        {
            //添加召唤师受击特效
            var percent = (float) Mathf.Abs(addHp) / CharacterUtilData.MaxHelth*100;
            if (GameConfig.Instance != null && GameConfig.Instance.BattleSummonerHit != null)
            {
                List<BattleSummonerHit> list = GameConfig.Instance.BattleSummonerHit;
                // Sorts the shared config list in place. The first entry whose Value is at or
                // below the percentage wins, so which threshold applies depends on the order that
                // BattleSummonerHit's comparison produces.
                list.Sort();
                foreach (var summonerHit in list)
                {
                    if (percent >= summonerHit.Value)
                    {
                        // The previous shake effect is always dropped. An entry with an empty
                        // FxName therefore just clears it.
                        if (_fxShake != null)
                        {
                            _fxShake.Pool.UnSpawn(_fxShake);
                            _fxShake = null;
                        }
                        if (!string.IsNullOrEmpty(summonerHit.FxName))
                        {
                            var fxUtilData = new FxUtilData();
                            fxUtilData.FxType = FxType.Normal;
                            fxUtilData.ParentTrans = RootTrans;
                            fxUtilData.Character = this;
                            _fxShake = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(summonerHit.FxName, fxUtilData) as FxBase;
                        }

                        break;
                    }
                }
            }
        }

        if (needBloodText)
        {
            // The fly text gets the signed amount, so damage and healing go through the same
            // message.
            Messenger.Broadcast<int, GameObject>(MSG_UI.MSG_UI_FLYTEXT.ToString(), addHp, gameObject);
        }

        // Kept in _hitOverCallback. If the character survives, it is left for whatever ends the
        // hit. On death it is invoked below in both branches.
        _hitOverCallback = overCallback;
        UpdateHealth(curHp);

        // Death bookkeeping runs as soon as health reaches 0: the card goes to MuChang, taunt is
        // turned off, the character leaves its grid and its collider is lifted.
        if (CharacterUtilData.CurHealth <= 0)
        {
            {
                if (CharacterUtilData != null)
                {
                    Singleton<ProxyRoom>.Instance.HandCardToMuChang(CharacterUtilData.PlayerId,
                        (uint) CharacterUtilData.CardId,
                        CharacterUtilData.LevelId, (uint) CharacterUtilData.CardIndex);
                }

                CharacterUtilData.CharacterEffState.Taunt = false;
                var grid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(CharacterMoveBase.CurIndex);
                if (grid != null)
                {
                    grid.OnPopCharacter(this, false);
                }
                SetBoxColliderEnable(false, 10);
                if (reallyDie)
                {
                    // Only a real death is reported through OnHitDie. Either branch then invokes
                    // and clears the callback.
                    Singleton<ProxyRoom>.Instance.OnHitDie(CharacterUtilData.PlayerId,CharacterUtilData.CardIndex,CharacterUtilData.CardId);
                    if (_hitOverCallback != null)
                    {
                        _hitOverCallback();
                        _hitOverCallback = null;
                    }
                }
                else
                {
                    if (_hitOverCallback != null)
                    {
                        _hitOverCallback();
                        _hitOverCallback = null;
                    }
                }
                
                // Re-evaluates taunt for this character after Taunt was switched off above.
                BattleUtil.HandleTaunt(this); 
                    
                Messenger.Broadcast(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_DIE_AT_SOON.ToString());
            }
        }

        // Damage equal to KillFighterDamage skips these damage broadcasts. Healing never sends
        // them.
        if(addHp<0 && addHp != BattleUtil.KillFighterDamage)
        {
            Messenger.Broadcast<Vector2Int>(MSG_BATTLE.ON_SELF_DAMAGE.ToString(), CharacterMoveBase.CurIndex);
            Messenger.Broadcast(MSG_BATTLE.ON_ANY_DAMAGE.ToString());
        }
        
        if (CharacterUtilData.CurHealth <= 0)
        {
            // No state change while a skill is running or when addHp is not negative. At 0 health,
            // forcePlayHitAnim picks Hit over Dead, and reallyDie does not affect the choice.
            if (!_characterSkillBase.Skilling && addHp < 0)
            {
                if (reallyDie)
                {
                    if (forcePlayHitAnim)
                    {
                        ChangeState(CharacterStateType.Hit);
                    }
                    else
                    {
                        ChangeState(CharacterStateType.Dead);
                    }
                }
                else
                {
                    if (forcePlayHitAnim)
                    {
                        ChangeState(CharacterStateType.Hit);
                    }
                    else
                    {
                        ChangeState(CharacterStateType.Dead);
                    }
                }
            }
        }
        else
        {
            // A survivor takes the same guards. It goes to Hit when reallyDie is true and to Dead
            // otherwise.
            if (!_characterSkillBase.Skilling && addHp < 0)
            {
                if (reallyDie)
                {
                    ChangeState(CharacterStateType.Hit);
                }
                else
                {
                    ChangeState(CharacterStateType.Dead);
                }
            }
        }
        
        CharacterPropertyUpdateType updateType = CharacterPropertyUpdateType.ToHealth;
        // Example: Cur 8 with Max 10 gives ReduceHealth. Cur 12 with Max 12 and InitMaxHealth 10
        // gives AddHealth. Cur 10 with Max 10 and InitMaxHealth 10 gives ToHealth.
        if(CharacterUtilData.CurHealth<CharacterUtilData.MaxHelth)
        {   
            updateType = CharacterPropertyUpdateType.ReduceHealth;
        }
        else if(CharacterUtilData.MaxHelth > CharacterUtilData.InitMaxHealth)
        {
            updateType = CharacterPropertyUpdateType.AddHealth;
        }
        else
        {
            updateType = CharacterPropertyUpdateType.ToHealth;
        }
        
        OnCharacterPropertyUpdate(updateType);

    }

    public void OnCharacterPropertyUpdate(CharacterPropertyUpdateType type)
    {
        // The broadcast always goes out. The UI and effect refresh waits until the UI exists,
        // which happens after the first _Appear.
        Messenger.Broadcast<CharacterBase>(MSG_UI.MSG_UI_ON_CHARACTER_PROPERTY_UPDATE.ToString(), this);
        if(_characterUIBase == null)
        {
            return;
        }
        _characterUIBase.OnCharacterPropertyUpdate(type);
        UpdateMoveableFxDisplay();
        UpdateAttackableFxDisplay();
    }

    public void OnCharacterStartMove()
    {
        // The move and attack effects are removed for the duration of the move. OnCharacterMoveEnd
        // rebuilds them at the new grid.
        _characterUIBase.OnCharacterStartMove();

        if (_moveableFx != null)
        {
            _moveableFx.Pool.UnSpawn(_moveableFx);
            _moveableFx = null;
        }

        if (_attackableFx != null)
        {
            _attackableFx.Pool.UnSpawn(_attackableFx);
            _attackableFx = null;
        }

    }

    public void OnCharacterMoveEnd()
    {

        _characterMoveBase.ResetRotation();

        Messenger.Broadcast(MSG_BATTLE.MSG_BATTLE_CHARACTER_MOVE_END_TOTAL.ToString());

        var effectedByZhanLingFei = false;
        // Ending on an Energe or a Card grid sends the matching per-player broadcast. Both cases
        // play one shared sound.
        if (GetGrid().GridType == GridType.Energe)
        {
            Messenger.Broadcast<uint>(MSG_UI.ON_ZHANGLING_FEI_BY_MOVE.ToString(), CharacterUtilData.PlayerId);
            effectedByZhanLingFei = true;
        }
        else if (GetGrid().GridType == GridType.Card)
        {
            Messenger.Broadcast<uint>(MSG_UI.ON_ZHANGLING_CARD_BY_MOVE.ToString(), CharacterUtilData.PlayerId);
            effectedByZhanLingFei = true;
        }

        if (effectedByZhanLingFei)
        {
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_feidianjihuo");   
        }

        Messenger.Broadcast<Vector2Int>(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_MOVE.ToString(), CharacterMoveBase.CurIndex);

        _characterUIBase.OnCharacterMoveEnd();
        ReCalHaunt();

        // Re-selects this character only if it is the remembered selection and belongs to the
        // local player.
        if (Singleton<BattleManager>.Instance.SceneOperateControl.ReSelectCharWhenMovedOrSpawn == this
            && CharacterUtilData.PlayerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            var id = Singleton<BattleManager>.Instance.SceneOperateControl.ReSelectCharWhenMovedOrSpawn;
            Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[CharacterUtilData.PlayerId].CurSelect = null;
            Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[CharacterUtilData.PlayerId].SelectCharacterMonitor(id);
        }

        UpdateMoveableFxDisplay();
        UpdateAttackableFxDisplay();

        // The current selection is refreshed and the second move-end broadcast is sent only after
        // the effects have been rebuilt.
        Singleton<BattleManager>.Instance.BattleMode.RefreshCurSelect(Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
        Messenger.Broadcast<uint>(MSG_BATTLE.MSG_BATTLE_CHARACTER_MOVE_END_TOTAL2.ToString(), CharacterUtilData.PlayerId);
        
    }

    public void ReCalHaunt()
    {
        // A taunting character re-applies its taunt and then refreshes every character that can be
        // taunted. Its own taunted state is refreshed in every case.
        if(CharacterUtilData.CharacterEffState.Taunt == true)
        {
            BattleUtil.HandleTaunt(this);
            var characters = Singleton<BattleManager>.Instance.SceneCharacterControl.GetCharacterForBeTaunted();//添加或栓除表现
            for (var i = 0; i < characters.Count; i++)
            {
                var character = characters[i];
                BattleUtil.HandleTaunted(character);
            }
        }

        BattleUtil.HandleTaunted(this);
    }

    private bool _dieingDisplay = false;

    public void HandleDieDisplay()
    {
        // Only sets a flag. DieDisplayLogic runs the actual display later, from Update.
        _dieingDisplay = true;
    }

    public void DieDisplayLogic()
    {
        // Waits until no bullet lock is on, the skill-notify count is at or below 0 and no trigger
        // lock is on. The flag is then cleared so the display runs once.
        if (_dieingDisplay && !Singleton<BattleManager>.Instance.Lock_Bullet && Singleton<BattleManager>.Instance.Lock_SkillNotifyFx_Count <= 0 && !Singleton<BattleManager>.Instance.Lock_TriggerSkillToUpdate)
        {
            OnDieDisplay();
            _dieingDisplay = false;
        }
    }
    
    /// <summary>
    /// 展示死亡表现
    /// 当英雄回归牧场和死亡都处理完了之后调用
    /// </summary>
    public void OnDieDisplay()
    {
        if (CharacterUtilData.CardId == 517004)
        {
            UnityEngine.Debug.LogError("OnDieDisplay : 517004 : " + Time.time);
        }
        
        // Releases the hit-animation lock, starts the shader's dissolve, recycles the attached
        // effects and hides the FxCharFlag markers that _Appear shows again.
        Singleton<BattleManager>.Instance.Lock_HitAnim = false;
        _characterShaderBase.OnDie();//死亡溶解表现
        RecycleAllFxs();
        
        FxCharFlag[] flags = transform.GetComponentsInChildren<FxCharFlag>(true);
        for (var i = 0; i < flags.Length; i++)
        {
            if (flags[i] != null)
            {
                flags[i].gameObject.SetActive(false);
            }
        }
    }


    private BuffControl _buffCtrl;
    public BuffControl BuffCtrl { get { return _buffCtrl; } }

    /// <summary>
    /// 初始化Buff
    /// </summary>
    private void InitBuff()
    {
        // Created fresh on every OnInit. Update ticks it through _buffCtrl.
        _buffCtrl = new BuffControl();
        _buffCtrl.Init(this);
    }
    #region Box Collider


    private BoxCollider _boxCollider;
    public BoxCollider BoxCollider { get { return _boxCollider; } }
    /// <summary>
    /// 设置碰撞器开关
    /// </summary>
    /// <param name="active"></param>
    public void SetBoxColliderEnable(bool active, int level = 10)
    {
        // A dead character is never re-enabled, though it can still be disabled.
        if (active && CharacterUtilData.IsDie())
        {
            return;
        }

        // A call takes effect only if its level is at least the last applied one. Example: after a
        // level 10 call, a level 5 call is ignored until OnInit resets _level to 0.
        if (_boxCollider != null && level >= _level)
        {
            if (!active)
            {
                // Disabling leaves the component enabled and moves its center 500 units up.
                // Enabling puts the center back to y 0.
                _boxCollider.center = new Vector3(_boxCollider.center.x, 500, _boxCollider.center.z);
            }
            else
            {
                _boxCollider.center = new Vector3(_boxCollider.center.x, 0, _boxCollider.center.z);
            }
            _level = level;
        }
    }
    #endregion


    #region 移动

    public void _moveCallback()
    {
        // Forwards to the move helper's ObjMove.MoveToCallback.
        _characterMoveBase.ObjMove.MoveToCallback();
    }


    #region BUG

    private float _bugTiming = 0;
    /// <summary>
    /// Last level applied by SetBoxColliderEnable. OnInit resets it to 0.
    /// </summary>
    private int _level = 0;

    private void BugUpdate()
    {
        _bugTiming += Time.deltaTime;
        if (_bugTiming > 0.4f)
        {
        }
    }
    #endregion

    #endregion

    private FxBase _beTauntedToFx;

    private FxBase _stateBuff;
    private FxBase _stateDeBuff;
    private bool _needZeng;
    private bool _needJian;

    /// <summary>
    /// Returns null before the move helper exists or outside battle. Otherwise it returns the scene
    /// grid at the character's current index.
    /// </summary>
    public SceneGrid GetGrid()
    {
        if (_characterMoveBase == null)
        {
            return null;
        }
        if (!Singleton<BattleManager>.Instance.IsEnterBattle)
        {
            return null;
        }
        return Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(_characterMoveBase.CurIndex);
    }

    /// <summary>
    /// 当格子被改变了
    /// </summary>
    /// <param name="stateType"></param>
    public void OnChangeGridState(GridStateType stateType)
    {
        // Forwards grid state changes to the type-specific define object, which exists only after
        // _Appear.
        _characterDefine.OnChangeGridState(stateType);
    }

    /// <summary>
    /// 当角色被战斗管理器-棋盘管理器分配到格子上时
    /// </summary>
    public void OnAssignCharacterNoAncient()
    {
        _characterDefine.OnAssignCharacterNoAncient();
        // While the character stands on a grid, its collider is lifted. OnPopCharacterNoAncient
        // restores it when the character is taken off.
        SetBoxColliderEnable(false, 10);
    }
    
    /// <summary>
    /// 当角色被战斗管理器-棋盘管理器拿下格子时
    /// </summary>
    public void OnPopCharacterNoAncient()
    {
        _characterDefine.OnPopCharacterNoAncient();
        SetBoxColliderEnable(true, 10);
    }

    /// <summary>
    /// 角色回合操作刷新
    /// </summary>
    public void OnUpdateRoundOperate()
    {
        // The UI step is skipped before the first _Appear. The move effect is updated even then,
        // and it returns early without a grid.
        if(_characterUIBase != null)
        {
            _characterUIBase.OnUpdateRoundOperate();
        }        
        
        UpdateMoveableFxDisplay();
        UpdateAttackableFxDisplay();
    }

    /// <summary>
    /// 重置神将/召唤师选择状态，如果可以x操作则选中，如果不可以则取消选中
    /// CanMove || CanNormalAttack
    /// </summary>
    public void ResetSelect()
    {
        if (!Singleton<BattleManager>.Instance.IsEnterBattle)
        {
            return;
        }
        // A character that can neither attack nor move resets all of its player's grids and all
        // characters to Normal, instead of being selected.
        if (!CharacterUtilData.CharacterEffState.CanNormalAttack && !CharacterUtilData.CharacterEffState.CanMove)
        {
            Singleton<BattleManager>.Instance.SceneControl.MapControl.ChangeAllGridStateType(GridStateType.Normal, CharacterUtilData.PlayerId);
            Singleton<BattleManager>.Instance.SceneCharacterControl.ChangeCharactersOperateState(CharacterOperateStateType.Normal);
        }
        else
        {
            // Set as the pending selection first. It becomes the current selection and the current
            // character only if the battle mode accepts OnClick(false).
            Singleton<BattleManager>.Instance.SceneOperateControl.SetWillSelectObj(CharacterUtilData.PlayerId, this);
            if (OnClick(false))
            {
                Singleton<BattleManager>.Instance.SceneOperateControl.SetCurSelectObj(CharacterUtilData.PlayerId, this);
                Singleton<BattleManager>.Instance.SceneOperateControl.SetCurCharacter(CharacterUtilData.PlayerId, this);
            }
        }
        UpdateMoveableFxDisplay();
        UpdateAttackableFxDisplay();
        // Unlike OnUpdateRoundOperate, this also refreshes the UI flag that shows whether the
        // character can attack.
        UpdateBackAttackableFxDisplay();
    }

    public void OnBeTauntTo(bool enabled)
    {
        if (enabled)
        {
            // Only one taunt-hit effect exists at a time. Enabling twice keeps the first one.
            if (_beTauntedToFx == null)
            {
                FxUtilData fxUtilData = new FxUtilData();
                fxUtilData.FxType = FxType.Normal;
                fxUtilData.ParentTrans = RootTrans;
                fxUtilData.Character = this;
                _beTauntedToFx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxBuffTauntHit, fxUtilData) as FxBase;
            }
        }
        else
        {
            if (_beTauntedToFx != null)
            {
                _beTauntedToFx.Pool.UnSpawn(_beTauntedToFx);
                _beTauntedToFx = null;
            }
        }
        // Facing is reset on both enable and disable.
        _characterMoveBase.ResetRotation();
    }

    public void HandleStateBuff()
    {
        // Both flags are recomputed from scratch. Example: attack 5 with InitMaxAttack 3 and
        // MaxHelth 8 with InitMaxHealth 10 sets both flags, so the buff and debuff effects are
        // shown together.
        _needZeng = false;
        if(CharacterUtilData.CurAttack > CharacterUtilData.InitMaxAttack)
        {
            _needZeng = true;
        }
        else if (CharacterUtilData.MaxHelth > CharacterUtilData.InitMaxHealth)
        {
            _needZeng = true;
        }

        _needJian = false;
        if (CharacterUtilData.CurAttack < CharacterUtilData.InitMaxAttack)
        {
            _needJian = true;
        }
        else if (CharacterUtilData.MaxHelth < CharacterUtilData.InitMaxHealth)
        {
            _needJian = true;
        }
        

        // Each effect is created only if it is missing and removed only if it exists, so repeated
        // calls do not stack effects.
        if (_needZeng)
        {
            if (_stateBuff == null)
            {
                FxUtilData fxUtilData = new FxUtilData();
                fxUtilData.FxType = FxType.Normal;
                fxUtilData.ParentTrans = RootTrans;
                _stateBuff = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxBuffStateBuff, fxUtilData) as FxBase;
            }
        }
        else
        {
            if (_stateBuff != null)
            {
                _stateBuff.Pool.UnSpawn(_stateBuff);
                _stateBuff = null;
            }
        }

        if (_needJian)
        {
            if (_stateDeBuff == null)
            {
                FxUtilData fxUtilData = new FxUtilData();
                fxUtilData.FxType = FxType.Normal;
                fxUtilData.ParentTrans = RootTrans;
                _stateDeBuff = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxBuffStateDeBuff, fxUtilData) as FxBase;
            }
        }
        else
        {
            if (_stateDeBuff != null)
            {
                _stateDeBuff.Pool.UnSpawn(_stateDeBuff);
                _stateDeBuff = null;
            }
        }
    }


    /// <summary>
    /// Move-hint effect under RootTrans. UpdateMoveableFxDisplay keeps it in line with CanMove and
    /// the round, and OnCharacterStartMove removes it.
    /// </summary>
    private FxBase _moveableFx;

    private string _willMoveableFxName;

    //是否表现为重新生成
    private bool _willChange;

    private FxBase _attackableFx;
    private string _willAttackableFxName;
    private FxBase _backattackableFx;
    private string _willBackattackableFxName;
    
    public void UpdateMoveableFxDisplay()
    {
        // Without a grid, the method returns and any existing effect is kept as it is.
        if (GetGrid() == null)
        {
            return;
        }
        if (!CharacterUtilData.CharacterEffState.CanMove)
        {
            if (_moveableFx != null)
            {
                _moveableFx.Pool.UnSpawn(_moveableFx);
                _moveableFx = null;
            }
            return;
        }

        // The hint is removed on the other side's round, even if the character could still move.
        if (!BattleUtil.IsCharacterRound(this))
        {
            if (_moveableFx != null)
            {
                _moveableFx.Pool.UnSpawn(_moveableFx);
                _moveableFx = null;
            }
            return;
        }

        _willMoveableFxName = CharacterUtilData.GroupId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id
                ? FxUtil.FxGridMoveableSelf
                : FxUtil.FxGridMoveableOppo;
        _willChange = false;
        // If the live effect's name does not match the wanted self or opponent name, it is removed
        // so that the right one is created.
        if (_moveableFx != null && _moveableFx.name.Equals(_willMoveableFxName) == false)
        {
            if (_moveableFx != null)
            {
                _moveableFx.Pool.UnSpawn(_moveableFx);
                _moveableFx = null;
                _willChange = true;
            }
        }
        // If there is no effect at all, it is created as well. A matching existing one is left
        // alone.
        if (_willChange == false)
        {
            if (_moveableFx == null)
            {
                _willChange = true;
            }
        }
        if (_willChange)
        {
            FxUtilData fxUtilData = new FxUtilData();
            fxUtilData.FxType = FxType.Normal;
            fxUtilData.ParentTrans = RootTrans;
            // Placed at RootTrans's local origin.
            fxUtilData.Pos = new Vector3(0, 0, 0);
            fxUtilData.space = Space.Self;
            _moveableFx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(_willMoveableFxName, fxUtilData) as FxBase;
        }
    }


    /// <summary>
    /// 攻击可释放特效
    /// </summary>
    public void UpdateAttackableFxDisplay()
    {

    }

    public void UpdateBackAttackableFxDisplay()
    {
        if(_characterUIBase != null && _characterUIBase._characterUIPropertyItem != null)
        {
            // Forwards to the property item's can-attack flag, once the UI and its property item
            // exist.
            _characterUIBase._characterUIPropertyItem.UpdateCanAttackFlagDisplay();
        }
    }

    public BattleFeiSumonerLogic BattleFeiSummonerLogic { get { return _battleFeiSummonerLogic; } }

    public bool FeiShow = false;
    public void InitFeiShowFx()
    {
        // Reset before the early returns, so a non-summoner or a character outside battle ends
        // with FeiShow false.
        FeiShow = false;//必须
        if(_feiShowFx != null)
        {
            _feiShowFx.Pool.UnSpawn(_feiShowFx);
            _feiShowFx = null;
        }
        
        // Only summoners in battle get the fei root effect, 1 unit up in RootTrans's local space.
        if (CharacterUtilData.CharacterType != CharacterType.Summoner)
            return;

        if(!Singleton<BattleManager>.Instance.IsEnterBattle)
            return;//必须

        FeiShow = true;//必须true

        FxUtilData fxUtilData = new FxUtilData();
        fxUtilData.FxType = FxType.Normal;
        fxUtilData.ParentTrans = RootTrans;
        fxUtilData.Pos = new Vector3(0, 1, 0);//HARD高度调整
        fxUtilData.space = Space.Self;
        _feiShowFx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxFeiRootInSummoner, fxUtilData) as FxBase;
        // The fei logic comes from the effect just created. AssignFei and PopFei forward to it.
        _battleFeiSummonerLogic = _feiShowFx.GetComponent<BattleFeiSumonerLogic>();
    }

    private FxBase _feiShowFx;

    private BattleFeiSumonerLogic _battleFeiSummonerLogic;

    public void AssignFei(BattleFeiItem item)
    {
        // Does nothing when no fei effect exists, which is the case for non-summoners and for
        // characters outside battle.
        if(_feiShowFx == null)
        {
            return;
        }
        _battleFeiSummonerLogic.Assign(item);
    }

    public void PopFei(BattleFeiItem item)
    {
        if (_feiShowFx == null)
        {
            return;
        }
        _battleFeiSummonerLogic.Pop(item);
    }

    private void InitCharacterMaterial()
    {
        for (var i = 0; i < CharacterMaterials.Count; i++)
        {
            // Each material switches according to whether a battle is active. This runs on every
            // OnInit.
            CharacterMaterials[i].ChangeMaterial(Singleton<BattleManager>.Instance.IsEnterBattle);
        }
    }

    /// <summary>
    /// 主要修改某些按钮状态的Material
    /// </summary>
    public List<CharacterMaterial> CharacterMaterials;

    #region 角色动画状态机获取

    private AnimatorStateInfo _animatorStateInfo;                                                   // 角色动画状态信息
    private bool _calLockIdleToDie;
    private Vector3 _oldRootPos;
    private Vector3 _oldRootRot;
    private Vector3 _oldRootScale;
    /// <summary>
    /// -1 means not captured yet. OnInit sets it once from RootTrans.localScale.x, and _Appear
    /// multiplies model scales by it.
    /// </summary>
    private float _oldScale = -1f;

    #region 动画时长

    /// <summary>
    /// 获取指定名称的动画时长
    /// </summary>
    /// <param name="clipName">动画名称</param>
    /// <returns></returns>
    public float GetAnimClipLength(string clipName)
    {
        // Linear search by exact name over every clip in the runtime controller. Returns 0 when
        // there is no match, so callers cannot tell a missing clip from a zero-length one.
        for (int i = 0; i < Animator.runtimeAnimatorController.animationClips.Length; ++i)
        {
            if (Animator.runtimeAnimatorController.animationClips[i].name == clipName)
            {
                return Animator.runtimeAnimatorController.animationClips[i].length;
            }
        }

        return 0;
    }

    /// <summary>
    /// 获取指定状态动画的长度
    /// </summary>
    /// <param name="stateName"></param>
    /// <returns></returns>
    public float GetStateAnimClipLength(string stateName)
    {
        // Reads layer 0 only, and only while its current state has the given name under "Base
        // Layer". During a transition that has not yet arrived, this returns 0.
        if (Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer." + stateName))
        {
            var clips = Animator.GetCurrentAnimatorClipInfo(0);
            if (clips != null)
            {
                // Returns the length of the first non-null clip playing in that state.
                for (int i = 0; i < clips.Length; ++i)
                {
                    var clip = clips[i].clip;
                    if (clip != null)
                    {
                        return clip.length;
                    }
                }
            }
        }

        return 0;
    }

    #endregion

    #endregion
    
    /// <summary>
    /// 角色消失
    /// </summary>
    public void UnSpawnInBattle() 
    {
        // Both battle locks this character may hold are released before it goes back to the pool:
        // the hit animation lock and its share of the idle-to-die count.
        Singleton<BattleManager>.Instance.Lock_HitAnim = false;

        LockIdleToDie(false);

        // Characters with no pool set are not unspawned here.
        if (Pool != null)
            Pool.UnSpawn(this);
        
        if (_characterSkillBase != null)
        {
            // The skill helper is notified after the pool unspawn. It is skipped for characters
            // that never appeared.
            _characterSkillBase.OnUnSpawnInBattle();
        }

    }

    public void OnHitEnd()
    {
        // Ends a hit: the global hit lock and Hitting are cleared, and the character returns to
        // Idle.
        Singleton<BattleManager>.Instance.Lock_HitAnim = false;
        Hitting = false;
        ChangeState(CharacterStateType.Idle);
    }

    private System.Action _hitOverCallback;
    private FxBase _fxShake;

    /// <summary>
    /// 后置0回合要等待这个值归零才开始回合
    /// </summary>
    /// <param name="start"></param>
    public void LockIdleToDie(bool start)
    {
        // Adds one to the shared count only for a dead, listed character in battle, and only once
        // thanks to the flag. Example: two start calls still raise the count by 1.
        if (start && CharacterUtilData.IsDie() && Singleton<BattleManager>.Instance.IsEnterBattle && Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Contains(this) && !_calLockIdleToDie)
        {
            Singleton<BattleManager>.Instance.Lock_IDLE_TO_DIE_Count++;
            _calLockIdleToDie = true;
        }

        // Gives back the share only if this character took one, so a stop call without a matching
        // start leaves the count unchanged.
        if (!start && _calLockIdleToDie)
        {
            Singleton<BattleManager>.Instance.Lock_IDLE_TO_DIE_Count--;
            _calLockIdleToDie = false;
        }
    }
    
    public void OnHitShake()
    {
        // A brief color flash followed by a short horizontal shake of the model root.
        CharacterShaderBase.ChangeColorMutiply(1.2f, 0.05f, 2);
        DoShake(0.2f, new Vector3(0.05f, 0f, 0.05f), 40, 0f, false, false);
        
    }
    
    public void DoShake(float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
    {
        // Running tweens on the root are killed without completing, and the position is reset to
        // the cached pose, so each shake starts from the same place.
        RootTrans.transform.DOKill(false);
        RootTrans.transform.localPosition = _oldRootPos;
        RootTrans.transform.DOShakePosition(duration, strength, vibrato, randomness, snapping, fadeOut);
    }
    
    private CharacterEffDisplayBase _bornEffDisplayBase;
    #region 临时表演专用
    public CharacterEffDisplayBase BornEffDisplayBase { get { return _bornEffDisplayBase; } }

    public void PlayBornTest()
    {
        if (_resModel != null)
        {
            // The handle is kept so that OnInit and OnUnSpawn can stop a pending born display.
            _delayIndex = TimerManager.Instance.Excute(_resModel.born_display_delay, () =>
            {
                MSG.TargetData td = new TargetData();
                // The born display is triggered with a hero target type and this object's layer.
                td.t_type = (uint)TARGET_TYPE.TARGET_HERO;
                _bornEffDisplayBase.Trigger(null, null, EffectDisplayConfig.FindeffectdisplayById(_resModel.born_display_id),
                    td, null, null, null, null, true, gameObject.layer);
            });
        }
    }
    #endregion

    public void SetDynamicBoneActive(bool enable)
    {
        // An enable request is ignored when the spawn turned dynamic bones off. A disable always
        // applies.
        if (enable)
        {
            if (!_playDynamicBone)
            {
                return;
            }
        }
        
        if (DynamicBones != null)
        {
            for (int i = 0; i < DynamicBones.Length; ++i)
            {
                // Only components whose state differs are changed, and null entries are skipped.
                if (DynamicBones[i] != null && DynamicBones[i].enabled != enable)
                    DynamicBones[i].enabled = enable;
            }
        }
    }

    /// <summary>
    /// 外拓0-出生效果关闭
    /// </summary>
    private bool _playDynamicBone = true;
    private bool _playBornSound = true;
    /// <summary>
    /// Handle of the born-display timer started by PlayBornTest. OnInit and OnUnSpawn stop it.
    /// </summary>
    private int _delayIndex;
    /// <summary>
    /// 逻辑无关
    /// 召唤师第一个神将出生时候的播放提示
    /// </summary>
    public void OnCharacterFei()
    { 

        // Any previous feidian effect is removed first, so only one is attached to this transform
        // at a time.
        if (_fxFeiDian != null)
        {
            _fxFeiDian.Pool.UnSpawn(_fxFeiDian);
            _fxFeiDian = null;
        }
        FxUtilData fxUtilData = new FxUtilData();
        fxUtilData.FxType = FxType.Normal;
        fxUtilData.ParentTrans = transform;
        fxUtilData.space = Space.Self;
        _fxFeiDian = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.fx_com_feidian, fxUtilData) as FxBase;
    }

    private FxBase _fxFeiDian;

    public void OnCharacterAddCard()
    {
        // Replaces any previous chouka effect in the same way, attached to this transform in local
        // space.
        if (_fxAddCard != null)
        {
            _fxAddCard.Pool.UnSpawn(_fxAddCard);
            _fxAddCard = null;
        }
        FxUtilData fxUtilData = new FxUtilData();
        fxUtilData.FxType = FxType.Normal;
        fxUtilData.ParentTrans = transform;
        fxUtilData.space = Space.Self;
        _fxAddCard = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.fx_com_chouka, fxUtilData) as FxBase;
    }

    private FxBase _fxAddCard;
    
    /// <summary>
    /// 当回合开始时后-新手引导要控制
    /// </summary>
    public void HandleCharacterOperate()
    {

    }

    /// <summary>
    /// Explicit IPoolObject member that reads and writes the Unity object name.
    /// </summary>
    string IPoolObject.name
    {
        get
        {
            return this.name;
        }

        set
        {
            this.name = value;
        }
    }
    
}
