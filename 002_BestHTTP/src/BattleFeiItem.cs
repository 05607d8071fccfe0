/*
 * Drives a token that sits on one grid square, shown through five pooled effects and moved along
 * by a small state machine that battle messages push. Init must run first: it builds the states,
 * sets Empty and creates fresh hidden effects, and OnSpawn then subscribes the handlers that
 * OnUnSpawn removes. A round start moves an Empty token to Appear, which shows the token and picks
 * held or unheld by whether a character stands on the square; later moves and hero deaths pick
 * again. At round end a held token whose side may act goes to InSummoner, and Broken later takes
 * it from its carrier. GridSummonPointBuff separately tracks buff ids against player ids.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleFeiItem : MonoBehaviour, IPoolObject
{
    /// <summary>
    /// Init replaces all five effects, so any values set in the Inspector are only returned to
    /// their pools there.
    /// </summary>
    [Header("库位于场景底部对象")]
    public FxBase FxFeiObj;

    [Header("库位于带标记底盘下的对象")]
    public FxBase FxFeiInSummonerObj;

    [Header("没有占领他人带标记底盘上的库对象")]
    public FxBase FxFeiNoInSide;

    [Header("占领他人带标记底盘上的库对象")]
    public FxBase FxFeiInSide;

    [Header("库在占领者底盘下燃烧的对象")]
    public FxBase FxFeiDestroyInSummoner;

    /// <summary>
    /// Every effect is created under this scene object, and Appear and InSummoner put effects back
    /// at its origin.
    /// </summary>
    private Transform _battleSceneParent;
    /// <summary>
    /// This is the token's grid square, used for every GetSceneGrid lookup of who stands on it.
    /// </summary>
    private Vector2Int _index;

    /// <summary>
    /// 占领标记的所属目前ID
    /// </summary>
    public uint GroupId = 0;

    /// <summary>
    /// 占领标记的所属目前对应的底盘的所属ID
    /// 确保标记底盘ID消失后可以正确的判定标记底盘挂载的对象
    /// </summary>
    public uint GroupIdToSummoner = 0;

    /// <summary>
    /// OnDestroy gives the item back to this pool; it stays null unless Init received one.
    /// </summary>
    private ItemPool _pool;
    /// <summary>
    /// True while the four message handlers are subscribed, so that repeated OnSpawn or OnUnSpawn
    /// calls each act only once.
    /// </summary>
    private bool _adListener;

    /// <summary>
    /// _InitStateDic creates the machine once and keeps it across later Init calls; Update ticks it
    /// each frame.
    /// </summary>
    public StateMachine<BattleFeiItem> m_StateMachine;

    /// <summary>
    /// Holds one instance per state type and is rebuilt on each Init;
    /// ChangeState(BattleFeiStateType) looks states up here.
    /// </summary>
    protected Dictionary<BattleFeiStateType, IState<BattleFeiItem>> m_StateDic = new Dictionary<BattleFeiStateType, IState<BattleFeiItem>>();
    #region IPoolObject Impliment
    public POOLOBJ_TYPE PoolType { get; set; }

    public Transform BattleSceneParent
    {
        get
        {
            return _battleSceneParent;
        }
    }
    public Vector2Int Index
    {
        get
        {
            return _index;
        }
    }

    #endregion
    /// <summary>
    /// Order matters: _InitStateDic creates the machine and the states that _SetDefaultState reads,
    /// so swapping those two calls would leave nothing to change to.
    /// </summary>
    public void Init(Transform parent, Vector2Int index, ItemPool pool)
    {
        _InitStateDic();
        _SetDefaultState();
        _battleSceneParent = parent;
        _index = index;
        this._pool = pool;
        // Effects left from an earlier Init are returned to their own pools first, so a reused
        // item ends up holding only the five made below.
        if (FxFeiObj != null)
        {
            FxFeiObj.Pool.UnSpawn(FxFeiObj);
        }
        if (FxFeiInSummonerObj != null)
        {
            FxFeiInSummonerObj.Pool.UnSpawn(FxFeiInSummonerObj);
        }
        if (FxFeiNoInSide != null)
        {
            FxFeiNoInSide.Pool.UnSpawn(FxFeiNoInSide);
        }
        if (FxFeiInSide != null)
        {
            FxFeiInSide.Pool.UnSpawn(FxFeiInSide);
        }
        if (FxFeiDestroyInSummoner != null)
        {
            FxFeiDestroyInSummoner.Pool.UnSpawn(FxFeiDestroyInSummoner);
        }

        // Each effect is made under the scene parent at the world origin and then hidden; the
        // states place and show them later.
        FxUtilData data_0 = new FxUtilData();
        data_0.FxType = FxType.Normal;
        data_0.ParentTrans = _battleSceneParent;
        data_0.Pos = new Vector3(0, 0, 0);
        data_0.space = Space.World;
        FxFeiObj = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxFeiObj, data_0) as FxBase;
        FxFeiObj.gameObject.SetActive(false);

        FxUtilData data_1 = new FxUtilData();
        data_1.FxType = FxType.Normal;
        data_1.ParentTrans = _battleSceneParent;
        data_1.Pos = new Vector3(0, 0, 0);
        data_1.space = Space.World;
        // This is built from the same FxUtil.FxFeiObj entry as the token itself, giving a second
        // copy that InSummoner shows at the scene parent while the first copy can appear again.
        FxFeiInSummonerObj = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxFeiObj, data_1) as FxBase;
        FxFeiInSummonerObj.gameObject.SetActive(false);

        FxUtilData data_2 = new FxUtilData();
        data_2.FxType = FxType.Normal;
        data_2.ParentTrans = _battleSceneParent;
        data_2.Pos = new Vector3(0, 0, 0);
        data_2.space = Space.World;
        FxFeiNoInSide = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxFeiNoInSide, data_2) as FxBase;
        FxFeiNoInSide.gameObject.SetActive(false);

        FxUtilData data_3 = new FxUtilData();
        data_3.FxType = FxType.Normal;
        data_3.ParentTrans = _battleSceneParent;
        data_3.Pos = new Vector3(0, 0, 0);
        data_3.space = Space.World;
        FxFeiInSide = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxFeiInSide, data_3) as FxBase;
        FxFeiInSide.gameObject.SetActive(false);

        FxUtilData data_4 = new FxUtilData();
        data_4.FxType = FxType.Normal;
        data_4.ParentTrans = _battleSceneParent;
        data_4.Pos = new Vector3(0, 0, 0);
        data_4.space = Space.World;
        FxFeiDestroyInSummoner = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxFeiDestroyInSummoner, data_4) as FxBase;
        FxFeiDestroyInSummoner.gameObject.SetActive(false);
    }
    /// <summary>
    /// True when the side whose turn it is owns the token: on the local player's round GroupId must
    /// equal the local camp_id, and otherwise it must differ. With camp_id 2, a GroupId of 2 passes
    /// only on the local round and a GroupId of 3 only on the other side's round.
    /// </summary>
    private bool CanExcute()
    {
        bool can = false;
        if (Singleton<BattleManager>.Instance.BattleMode.IsSelfRound)
        {
            if (GroupId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
            {
                can = true;
            }
        }
        else
        {
            if (GroupId != Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
            {
                can = true;
            }
        }
        return can;
    }

    /// <summary>
    /// Broken runs first and does nothing unless the base effect is shown; the Empty check after it
    /// lets a token that is not yet on the board start appearing.
    /// </summary>
    private void OnRoundBegin(bool reConnect)
    {
        if (CanExcute())
        {
            Broken();
        }
        if ((m_StateMachine.CurrentState as BattleFeiStateBase).StateType == BattleFeiStateType.Empty)
        {
            ChangeState(BattleFeiStateType.Appear, true);
        }
    }
    /// <summary>
    /// Only a held token (ZhanLing) whose owning side passes CanExcute is carried off; unheld or
    /// appearing tokens stay where they are.
    /// </summary>
    private void OnRoundEnd()
    {
        if (!CanExcute()) return;
        if (m_StateMachine.CurrentState as BattleFeiZhanLingState != null)
        {
            ChangeState(BattleFeiStateType.InSummoner, true);
        }
    }
    /// <summary>
    /// 对战中出现英雄死亡即结束
    /// </summary>
    private void OnBattleHaveHeroDieAtSoon()
    {

        // A dead hero may leave the square empty, so held or unheld is worked out again from
        // whoever now stands there, as after a move.
        OnCharacterMoveEndTotal();
    }
    /// <summary>
    /// 战场全局
    /// </summary>
    private void OnCharacterMoveEndTotal()
    {

        // Tokens not on the board (Empty) or being carried (InSummoner) ignore moves. Any other
        // state is replaced by held or unheld, depending on the character now on the square, and
        // is passed to the machine again even if unchanged, because force is true.
        BattleFeiStateBase currentState = m_StateMachine.CurrentState as BattleFeiStateBase;
        if (currentState != null && (currentState.StateType == BattleFeiStateType.Empty || currentState.StateType == BattleFeiStateType.InSummoner))
        {
            return;
        }
        SceneGrid sceneGrid_feiIn = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(this.Index);
        if (sceneGrid_feiIn != null && sceneGrid_feiIn.GetDefaultCharacter() != null)
        {
            ChangeState(BattleFeiStateType.ZhanLing, true);
        }
        else
        {
            ChangeState(BattleFeiStateType.WeiZhanLing, true);
        }
    }
    public void OnUnSpawn()
    {
        // Passing true includes inactive children, so hidden effects parented here are also
        // returned; effects without a pool are left alone.
        FxBase[] fxs = this.transform.GetComponentsInChildren<FxBase>(true);
        if (fxs != null)
        {
            for (int i = 0; i < fxs.Length; i++)
            {
                if (fxs[i].Pool != null)
                {
                    fxs[i].Pool.UnSpawn(fxs[i]);
                }
            }
        }
        // Removal is skipped when nothing was added, which keeps a second OnUnSpawn harmless and
        // lets a later OnSpawn subscribe again.
        if (_adListener)
        {
            Messenger.RemoveListener<bool>(MSG_UI.MSG_UI_ON_ROUND_BEGIN.ToString(), OnRoundBegin);
            Messenger.RemoveListener(MSG_UI.MSG_UI_ON_HUIHE_END.ToString(), OnRoundEnd);
            Messenger.RemoveListener(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_DIE_AT_SOON.ToString(), OnBattleHaveHeroDieAtSoon);
            Messenger.RemoveListener(MSG_BATTLE.MSG_BATTLE_CHARACTER_MOVE_END_TOTAL.ToString(), OnCharacterMoveEndTotal);
            _adListener = false;
        }
    }

    #region StateMachine
    public void ChangeState(IState<BattleFeiItem> newState)
    {
        if (m_StateMachine != null)
        {
            m_StateMachine.ChangeState(newState);
        }
    }

    /// <summary>
    /// With force true (the default) the state is handed to the machine even when it is already
    /// current; with false the call is skipped in that case. stateType must be a key added in
    /// _InitStateDic, or the indexer throws KeyNotFoundException.
    /// </summary>
    public void ChangeState(BattleFeiStateType stateType, bool force = true)
    {
        if (m_StateMachine != null)
        {
            if (m_StateMachine.CurrentState != m_StateDic[stateType] || force)
            {
                m_StateMachine.ChangeState(m_StateDic[stateType]);
            }
        }
    }

    /// <summary>
    /// The machine is kept if it already exists, but the state instances are replaced every time,
    /// so anything held inside the old instances is dropped on each Init.
    /// </summary>
    private void _InitStateDic()
    {
        if (m_StateMachine == null)
        {
            m_StateMachine = new StateMachine<BattleFeiItem>(this);
        }
        m_StateDic.Clear();
        m_StateDic.Add(BattleFeiStateType.Empty, new BattleFeiEmptyState());
        m_StateDic.Add(BattleFeiStateType.Appear, new BattleFeiAppearState());
        m_StateDic.Add(BattleFeiStateType.ZhanLing, new BattleFeiZhanLingState());
        m_StateDic.Add(BattleFeiStateType.WeiZhanLing, new BattleFeiWeiZhanLingState());
        m_StateDic.Add(BattleFeiStateType.InSummoner, new BattleFeiInSummonerState());
    }
    /// <summary>
    /// This hands the Empty instance straight to the machine, without the force check of the enum
    /// overload.
    /// </summary>
    protected virtual void _SetDefaultState()
    {
        ChangeState(m_StateDic[BattleFeiStateType.Empty]);
    }
    #endregion

    #region IPoolObject Impliment
    public void OnSpawn()
    {
        if (!_adListener)
        {
            Messenger.AddListener<bool>(MSG_UI.MSG_UI_ON_ROUND_BEGIN.ToString(), OnRoundBegin);
            Messenger.AddListener(MSG_UI.MSG_UI_ON_HUIHE_END.ToString(), OnRoundEnd);
            Messenger.AddListener(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_DIE_AT_SOON.ToString(), OnBattleHaveHeroDieAtSoon);
            Messenger.AddListener(MSG_BATTLE.MSG_BATTLE_CHARACTER_MOVE_END_TOTAL.ToString(), OnCharacterMoveEndTotal);
            _adListener = true;
        }
    }
    public void OnClear()
    {

    }
    #endregion

    #region Trigger Impliment
    /// <summary>
    /// 用于点击移动实现
    /// </summary>
    /// <param name="reallyClick"></param>
    /// <param name="playerId"></param>
    /// <returns></returns>
    public bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        return false;
    }

    /// <summary>
    /// 用于第一次按下收集信息实现
    /// </summary>
    /// <param name="playerId"></param>
    public void OnTouch(uint playerId)
    {
    }
    /// <summary>
    /// 用于第二次点击实现范围点技能
    /// 弹出技能面板
    /// </summary>
    public void OnClick(uint playerId)
    {
    }

    public void OnHold(uint playerId)
    {
    }
    #endregion
    /// <summary>
    /// 库被破坏
    /// </summary>
    public void Broken()
    {
        // Nothing happens unless the base effect from InSummoner is shown, so calling Broken on a
        // token that was never carried does nothing.
        if (!FxFeiInSummonerObj.gameObject.activeSelf) { return; }
        //播放动画
        FxFeiDestroyInSummoner.gameObject.SetActive(false);
        FxFeiDestroyInSummoner.gameObject.SetActive(true);
        FxFeiDestroyInSummoner.transform.parent = FxFeiInSummonerObj.transform;
        FxFeiDestroyInSummoner.transform.localPosition = Vector3.zero;
        FxFeiDestroyInSummoner.transform.localScale = Vector3.one;
        FxFeiDestroyInSummoner.transform.parent = null;
        FxFeiInSummonerObj.gameObject.SetActive(false);

        // The carrier is found through GroupIdToSummoner rather than GroupId, because ZhanLing
        // rewrites GroupId when the token is held again.
        CharacterBase characterBase = Singleton<BattleManager>.Instance.SceneCharacterControl.GetFeiShowCharacter(this.GroupIdToSummoner);
        if (characterBase != null)
        {
            characterBase.PopFei(this);
        }
    }

    /// <summary>
    /// Frames reach the machine only once it exists and has a state, and Init provides both.
    /// </summary>
    private void Update()
    {
        if (m_StateMachine == null)
        {
            return;
        }
        if (m_StateMachine != null && m_StateMachine.CurrentState != null)
        {
            m_StateMachine.OnUpdate();
        }
    }

    /// <summary>
    /// When the GameObject is destroyed, the item is handed back to the pool Init gave it; without
    /// Init, nothing is done.
    /// </summary>
    private void OnDestroy()
    {
        if (_pool != null)
        {
            _pool.UnSpawn(this);
        }
    }
    #region ipool
    /// <summary>
    /// This explicit IPoolObject member is mapped onto the Unity object name.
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
    #endregion
}

/// <summary>
/// StateType lets BattleFeiItem read the current state's kind without type tests; the base class
/// reports None.
/// </summary>
public class BattleFeiStateBase : StateBase<BattleFeiItem>
{
    public virtual BattleFeiStateType StateType
    {
        get
        {
            return BattleFeiStateType.None;
        }
    }

    /// <summary>
    /// base.OnUpdate runs first each frame, and subclasses put their per-frame work in OnExecute.
    /// </summary>
    public override void OnUpdate()
    {
        base.OnUpdate();
        this.OnExecute();
    }

    protected virtual void OnExecute()
    {
    }
}

public class BattleFeiEmptyState : BattleFeiStateBase
{
    public override BattleFeiStateType StateType
    {
        get
        {
            return BattleFeiStateType.Empty;
        }
    }
    public override void OnEnter(BattleFeiItem t)
    {
        base.OnEnter(t);
    }

    protected override void OnExecute()
    {
        base.OnExecute();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}

public class BattleFeiAppearState : BattleFeiStateBase
{
    public override BattleFeiStateType StateType
    {
        get
        {
            return BattleFeiStateType.Appear;
        }
    }
    public override void OnEnter(BattleFeiItem t)
    {
        // Both square markers are hidden so that neither shows during the delay before the token
        // appears.
        base.OnEnter(t);
        this.m_Owner.FxFeiNoInSide.gameObject.SetActive(false);
        this.m_Owner.FxFeiInSide.gameObject.SetActive(false);
    }

    protected override void OnExecute()
    {
        base.OnExecute();
        // Waits until m_Timer passes 0.5, then shows the token on the scene parent and at once moves to
        // held or unheld depending on who stands on the square.
        if (this.m_Timer > 0.5f)
        {
            this.m_Owner.FxFeiObj.gameObject.SetActive(true);
            this.m_Owner.FxFeiObj.transform.parent = this.m_Owner.BattleSceneParent;
            this.m_Owner.FxFeiObj.transform.localPosition = new Vector3(0, 0, 0);
            //在战旗上
            SceneGrid sceneGrid_feiIn = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(this.m_Owner.Index);
            if (sceneGrid_feiIn != null && sceneGrid_feiIn.GetDefaultCharacter() != null)
            {
                this.m_Owner.ChangeState(BattleFeiStateType.ZhanLing, true);
            }
            else
            {
                this.m_Owner.ChangeState(BattleFeiStateType.WeiZhanLing, true);
            }
        }
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
public class BattleFeiZhanLingState : BattleFeiStateBase
{
    public override BattleFeiStateType StateType
    {
        get
        {
            return BattleFeiStateType.ZhanLing;
        }
    }
    public override void OnEnter(BattleFeiItem t)
    {
        base.OnEnter(t);
        // GroupId is taken from the character on the square. If no character is found, GroupId
        // keeps its old value, and the in-side marker is still shown.
        SceneGrid sceneGrid_feiIn = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(this.m_Owner.Index);
        if (sceneGrid_feiIn != null)
        {
            var character = sceneGrid_feiIn.GetDefaultCharacter();
            if (character != null)
            {
                this.m_Owner.GroupId = character.CharacterUtilData.GroupId;
            }
        }

        this.m_Owner.FxFeiNoInSide.gameObject.SetActive(false);
        this.m_Owner.FxFeiInSide.gameObject.SetActive(true);
    }

    protected override void OnExecute()
    {
        base.OnExecute();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
public class BattleFeiWeiZhanLingState : BattleFeiStateBase
{
    public override BattleFeiStateType StateType
    {
        get
        {
            return BattleFeiStateType.WeiZhanLing;
        }
    }
    public override void OnEnter(BattleFeiItem t)
    {
        base.OnEnter(t);
        // GroupId is left as it was, so an unheld token still records its last holder.
        this.m_Owner.FxFeiNoInSide.gameObject.SetActive(true);
        this.m_Owner.FxFeiInSide.gameObject.SetActive(false);
    }

    protected override void OnExecute()
    {
        base.OnExecute();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}

public class BattleFeiInSummonerState : BattleFeiStateBase
{
    public override BattleFeiStateType StateType
    {
        get
        {
            return BattleFeiStateType.InSummoner;
        }
    }
    public override void OnEnter(BattleFeiItem t)
    {
        base.OnEnter(t);
        // This is saved before anything else, since Broken later relies on this copy rather than
        // on GroupId.
        this.m_Owner.GroupIdToSummoner = this.m_Owner.GroupId;
        // The base effect is shown at the scene parent's origin, while the token and both markers
        // are hidden.
        this.m_Owner.FxFeiInSummonerObj.transform.parent = this.m_Owner.BattleSceneParent;
        this.m_Owner.FxFeiInSummonerObj.transform.localPosition = new Vector3(0, 0, 0);
        this.m_Owner.FxFeiInSummonerObj.gameObject.SetActive(true);
        this.m_Owner.FxFeiObj.gameObject.SetActive(false);
        this.m_Owner.FxFeiNoInSide.gameObject.SetActive(false);
        this.m_Owner.FxFeiInSide.gameObject.SetActive(false);

        CharacterBase characterBase = Singleton<BattleManager>.Instance.SceneCharacterControl.GetFeiShowCharacter(this.m_Owner.GroupIdToSummoner);
        // GetFeiShowCharacter is checked for null here, as in Broken.
        if (characterBase != null)
        {
            characterBase.AssignFei(m_Owner);
        }

        // The character standing on the token's square is told through OnCharacterFei;
        // SceneControl and MapControl are checked before they are used.
        if (Singleton<BattleManager>.Instance.SceneControl != null && Singleton<BattleManager>.Instance.SceneControl.MapControl != null)
        {
            SceneGrid sceneGrid_feiIn = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(this.m_Owner.Index);
            if (sceneGrid_feiIn != null && sceneGrid_feiIn.GetDefaultCharacter() != null)
            {
                sceneGrid_feiIn.GetDefaultCharacter().OnCharacterFei();
            }
        }
    }

    protected override void OnExecute()
    {
        base.OnExecute();
        // Once m_Timer reaches 0.6, the token starts appearing on its square again while its copy stays
        // shown at the base.
        if (this.m_Timer >= 0.6f)
        {
            this.m_Owner.ChangeState(BattleFeiStateType.Appear, true);
        }
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
public class BattleFeiDestroyState : BattleFeiStateBase
{
    public override BattleFeiStateType StateType
    {
        get
        {
            return BattleFeiStateType.Destroy;
        }
    }
    public override void OnEnter(BattleFeiItem t)
    {
        base.OnEnter(t);
        this.m_Owner.FxFeiDestroyInSummoner.gameObject.SetActive(true);
        // The destroy effect follows the base effect every frame until m_Timer passes 1, then the token
        // appears again.
        this.m_Owner.FxFeiDestroyInSummoner.transform.position = this.m_Owner.FxFeiInSummonerObj.transform.position;
        // The token on the board is hidden while the burn effect plays.
        this.m_Owner.FxFeiObj.gameObject.SetActive(false);
    }

    protected override void OnExecute()
    {
        base.OnExecute();
        this.m_Owner.FxFeiDestroyInSummoner.transform.position = this.m_Owner.FxFeiInSummonerObj.transform.position;
        if (this.m_Timer > 1f)
        {
            this.m_Owner.ChangeState(BattleFeiStateType.Appear, true);
        }
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}

/// <summary>
/// Records which player applied each buff on a grid summon point, keeping one player id per buff
/// id, with the latest call winning. Using is true while any buff is recorded.
/// </summary>
public class GridSummonPointBuff
{
    private bool _using;
    private Dictionary<int, int> _buffIds = new Dictionary<int, int>();
    public bool Using
    {
        get { return _using; }
    }
    public Dictionary<int, int> BuffIds
    {
        get { return _buffIds; }
    }
    /// <summary>
    /// Adding and then indexing overwrites the player: Excute(1, 7) followed by Excute(2, 7) leaves
    /// {7: 2} with Count 1, so CanFindPlayerId(1) becomes false.
    /// </summary>
    public void Excute(int playerId, int buffId)
    {
        if (!_buffIds.ContainsKey(buffId))
        {
            _buffIds.Add(buffId, playerId);
        }
        _buffIds[buffId] = playerId;
        if (_buffIds.Count > 0)
        {
            _using = true;
        }
    }
    /// <summary>
    /// Removal goes by buffId alone, whichever player recorded it. An unknown buffId removes
    /// nothing, and Using turns false once the last buff is gone.
    /// </summary>
    public void End(int playerId, int buffId)
    {
        if (_buffIds.ContainsKey(buffId))
        {
            _buffIds.Remove(buffId);
        }
        if (_buffIds.Count <= 0)
        {
            _using = false;
        }
    }
    /// <summary>
    /// Scans the values one by one and returns true if any buff was last applied by playerId; an
    /// empty map gives false.
    /// </summary>
    public bool CanFindPlayerId(int playerId)
    {
        foreach (var pair in _buffIds)
        {
            if (pair.Value == playerId)
            {
                return true;
            }
        }
        return false;
    }
}
