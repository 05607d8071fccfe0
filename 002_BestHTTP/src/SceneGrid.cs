/*
 * A pooled battle-map cell. Init places it from its static grid row, and CreateOtherObj loads its
 * visual model as a child. The pool calls OnInit once, then OnSpawn and OnUnSpawn on each reuse;
 * these reset the state, buffs, character references and pooled effects. ChangeGridState records
 * the state and the player who set it, then calls Render, which returns effects that no longer
 * match and spawns the ones the state needs. Four battle messages make an empty cell recompute
 * which character groups stand on both opposite sides of it.
 */
using System.Collections.Generic;
using UnityEngine;
using static BattleGridConfig;
using static BattleSceneConfig;

public class SceneGrid : MonoBehaviour, IPoolObject
{
    /// <summary>
    /// Visual model created by CreateOtherObj as a child of this grid. Init destroys it, so it has
    /// to be created again after each Init.
    /// </summary>
    protected GameObject _otherObj;
    protected battlegrid _data;
    protected battlescene _sceneData;
    protected GridType _gridType;
    /// <summary>
    /// Camp id used to find this grid's side in CreateOtherObj. Init resets it to 0, and subclasses
    /// may fill it in.
    /// </summary>
    public int _group;
    /// <summary>
    /// Tracks whether the Messenger handlers are registered, so OnSpawn does not add them twice and
    /// OnDestroy only removes handlers that were added.
    /// </summary>
    protected bool _addListener;
    /// <summary>
    /// Zero-based column and row, taken from the one-based values in the static data.
    /// </summary>
    public Vector2Int GridIndex;
    public Vector3 GridPos;
    /// <summary>
    /// Where characters stand: GridPos raised by Height.
    /// </summary>
    public Vector3 CharPos;
    /// <summary>
    /// Current display state, written by ChangeGridState and reset to Normal by OnSpawn.
    /// </summary>
    public GridStateType GridStateType;
    private CharacterBase _character;
    /// <summary>
    /// Last non-null character attached here. It survives a plain pop and is only cleared by a
    /// total pop or a respawn, and GetDefaultCharacter(true) can return it.
    /// </summary>
    private CharacterBase _canLiuCharacter;
    /// <summary>
    /// Vertical offset for characters and effects, read from the model's FloatValueScript when the
    /// model has one.
    /// </summary>
    public float Height;
    protected BoxCollider _collider;
    private PoolBase _pool;
    /// <summary>
    /// Result of the last NeedChangeGridState call.
    /// </summary>
    protected bool _changed;
    /// <summary>
    /// Player whose ChangeGridState call last went through. A different player counts as a change
    /// even when the state is the same.
    /// </summary>
    private uint _changeByPlayerId;
    private FxBase _moveableFx;
    /// <summary>
    /// Scratch values for Render's replace-or-create logic on the move effect.
    /// </summary>
    private string _willMoveableFxName;
    private bool _willChangeMoveableFx;
    protected FxBase _attackableFx;
    /// <summary>
    /// Scratch values for ShowAttackerFx's replace-or-create logic.
    /// </summary>
    protected string _willAttackableFxName;
    protected bool _willChangeAttackableFx;
    private FxBase _canAssignFx;
    private FxBase _preAssignFx;
    private BuffControl _buffCtrl;
    private GridSummonPointBuff _gridSummonPointBuff;
    /// <summary>
    /// Groups found in matching pairs on opposite sides of this cell. OnInit creates the empty
    /// list, and each listened message replaces it.
    /// </summary>
    protected List<int> _externSpawnGroupIds;

    public POOLOBJ_TYPE PoolType { get; set; }

    public battlegrid Data
    {
        get { return _data; }
    }

    public battlescene SceneData
    {
        get { return _sceneData; }
    }

    public GridType GridType
    {
        get { return _gridType; }
    }

    public int Group
    {
        get { return _group; }
    }

    /// <summary>
    /// Only the exact value 1 allows movement; any other value blocks it.
    /// </summary>
    public bool CanMoveByStaticData()
    {
        return _data.can_move == 1;
    }

    public bool CanAttackByStaticData()
    {
        return _data.can_atk == 1;
    }

    /// <summary>
    /// Subclasses that add handlers must call this base method, and must mirror their additions in
    /// ReleaseListener.
    /// </summary>
    public virtual void AddListener()
    {
        _addListener = true;
        Messenger.AddListener(MSG_BATTLE.MSG_BATTLE_CHARACTER_MOVE_END_TOTAL.ToString(), OnBattleCharacterMoveEndTotal);
        Messenger.AddListener(MSG_BATTLE.MSG_BATTLE_CHARACTER_APPEAR_END_TOTAL.ToString(), OnBattleCharacterAppearEndTotal);
        Messenger.AddListener(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_DIE_AT_SOON.ToString(), OnBattleHaveHeroDieAtSoon);
        Messenger.AddListener<uint>(MSG_BATTLE.ON_BATTLE_ROUND_START.ToString(), OnBattleRoundStart);
    }

    /// <summary>
    /// Removes the same delegates that AddListener registered; removal matches on these exact
    /// method groups.
    /// </summary>
    public virtual void ReleaseListener()
    {
        _addListener = false;
        Messenger.RemoveListener(MSG_BATTLE.MSG_BATTLE_CHARACTER_MOVE_END_TOTAL.ToString(), OnBattleCharacterMoveEndTotal);
        Messenger.RemoveListener(MSG_BATTLE.MSG_BATTLE_CHARACTER_APPEAR_END_TOTAL.ToString(), OnBattleCharacterAppearEndTotal);
        Messenger.RemoveListener(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_DIE_AT_SOON.ToString(), OnBattleHaveHeroDieAtSoon);
        Messenger.RemoveListener<uint>(MSG_BATTLE.ON_BATTLE_ROUND_START.ToString(), OnBattleRoundStart);
    }

    /// <summary>
    /// Each of the four message handlers recomputes the extern spawn groups, because moves,
    /// appearances, deaths and round starts can all change who stands next to this cell.
    /// </summary>
    private void OnBattleCharacterMoveEndTotal()
    {
        _externSpawnGroupIds = GetExternSpawnGroupIds();
    }

    private void OnBattleCharacterAppearEndTotal()
    {
        _externSpawnGroupIds = GetExternSpawnGroupIds();
    }

    private void OnBattleHaveHeroDieAtSoon()
    {
        _externSpawnGroupIds = GetExternSpawnGroupIds();
    }

    private void OnBattleRoundStart(uint playerId)
    {
        _externSpawnGroupIds = GetExternSpawnGroupIds();
    }

    /// <summary>
    /// Chooses a prefab, instantiates it under the grid, and takes Height from it. A summoner grid
    /// first tries a pedestal model; otherwise, or if that fails, the prefab is named by the grid
    /// type number.
    /// </summary>
    public virtual void CreateOtherObj()
    {
        GameObject prefab = null;
        MSG.PlayerVSData side = null;
        // Takes the first side whose player's camp equals _group. If no side matches, side stays
        // null and the pedestal lookup is skipped.
        foreach (MSG.PlayerVSData item in Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides)
        {
            if (Singleton<ProxyRoom>.Instance.GetPlayerData(item.player_id).camp_id == _group)
            {
                side = item;
                break;
            }
        }

        if (_gridType == GridType.SummonerGrid)
        {
            string pedestalName = string.Empty;
            if (side != null)
            {
                PedestalConfig.pedestal pedestal = PedestalConfig.FindpedestalById((int)side.pedestal_id, true);
                if (pedestal != null)
                {
                    pedestalName = pedestal.model;
                }
            }
            // A non-empty configured test name replaces the pedestal name even when the side's
            // pedestal was found.
            if (!string.IsNullOrEmpty(GameConfig.Instance.Test_TaiZiName))
            {
                pedestalName = GameConfig.Instance.Test_TaiZiName;
            }
            if (!string.IsNullOrEmpty(pedestalName))
            {
                prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/Pedestal/" + pedestalName, true, false);
            }
        }

        if (prefab == null)
        {
            // For example, a grid type with enum value 3 loads "Prefabs/Scene/<current scene>/3".
            string prefabName = ((int)_gridType).ToString();
            if (_gridType == GridType.AncientGrid)
            {
                // An ancient grid whose side belongs to the other camp loads the prefab named "6"
                // instead of its own type number.
                MSG.PlayerBattleData playerData = side != null ? Singleton<ProxyRoom>.Instance.GetPlayerData(side.player_id) : null;
                if (side != null && playerData != null && playerData.camp_id != Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
                {
                    prefabName = "6";
                }
            }
            prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/" + ResourceType.Scene.ToString() + "/" + Singleton<BattleManager>.Instance.BattleMode.CurBattleScene.ToString() + "/" + prefabName, true, false);
        }

        // Nothing loaded: no model is made, and Height and CharPos keep their current values.
        if (prefab == null)
        {
            return;
        }

        _otherObj = Instantiate(prefab);
        _otherObj.transform.parent = transform;
        _otherObj.transform.localPosition = Vector3.zero;

        if (_otherObj.GetComponent<FloatValueScript>() != null)
        {
            Height = _otherObj.GetComponent<FloatValueScript>().Value;
            CharPos = new Vector3(GridPos.x, GridPos.y, GridPos.z);
            CharPos += new Vector3(0f, Height, 0f);
        }

        // Own-camp pedestals turn to -90 degrees of yaw and the other camp's to +90.
        if (_gridType == GridType.SummonerGrid)
        {
            if (_group == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
            {
                _otherObj.transform.localEulerAngles = new Vector3(0f, -90f, 0f);
            }
            else
            {
                _otherObj.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
            }
        }

        // Includes inactive children, so every part of the model moves to the "Scene" layer.
        Transform[] children = _otherObj.GetComponentsInChildren<Transform>(true);
        if (children != null)
        {
            for (int i = 0; i < children.Length; i++)
            {
                children[i].gameObject.layer = LayerMask.NameToLayer("Scene");
            }
        }

        // A nonzero InFixScene keeps the model but hides it.
        if (_sceneData.InFixScene != 0)
        {
            _otherObj.gameObject.SetActive(false);
        }

        // Registers every MeshRenderer under the grid, not only those of the new model.
        SceneModelMono.Instance.AddToSceneRenders(GetComponentsInChildren<MeshRenderer>());
    }

    public CharacterBase Character
    {
        get { return _character; }
        set { _character = value; }
    }

    /// <summary>
    /// Called on each reuse. It returns a leftover attack effect, clears both character references,
    /// makes a new summon point buff, and registers the listeners only if they are not already
    /// registered.
    /// </summary>
    public void OnSpawn()
    {
        gameObject.SetActive(true);
        GridStateType = GridStateType.Normal;
        _collider = GetComponent<BoxCollider>();
        if (_attackableFx != null)
        {
            _attackableFx.Pool.UnSpawn(_attackableFx);
            _attackableFx = null;
        }
        Character = null;
        _canLiuCharacter = null;
        InitGridSummonPointBuff();
        if (!_addListener)
        {
            AddListener();
        }
    }

    /// <summary>
    /// Creating the list here means ExternSpawnGroupIds is not null before the first battle message
    /// arrives.
    /// </summary>
    public void OnInit(PoolBase pool)
    {
        PoolType = POOLOBJ_TYPE.SCENE_GRID;
        _pool = pool;
        InitExternSpawn();
    }

    /// <summary>
    /// The buff control is created here, and Update depends on it. With Width 5 and spacing J,
    /// index x=0 gives x = 0*J - 2*J = -2J, or with the map mirrored (5-1-0)*J - 2*J = 2J; z is
    /// mirrored in the same way against Height.
    /// </summary>
    public virtual void Init(battlegrid data, battlescene sceneData)
    {
        _data = data;
        _sceneData = sceneData;
        _group = 0;
        InitBuff();
        GridIndex = new Vector2Int(_data.column - 1, _data.row - 1);
        gameObject.name = string.Format("Grid:{0}", GridIndex.ToString());

        MapControl mapControl = Singleton<BattleManager>.Instance.SceneControl.MapControl;
        if (Singleton<ProxyRoom>.Instance.MapMirror)
        {
            GridPos = new Vector3((mapControl.Width - 1 - GridIndex.x) * BattleUtil.GridJianJu - (mapControl.Width - 1) / 2f * BattleUtil.GridJianJu, 0f, (mapControl.Height - 1 - GridIndex.y) * BattleUtil.GridJianJu);
        }
        else
        {
            GridPos = new Vector3(GridIndex.x * BattleUtil.GridJianJu - (mapControl.Width - 1) / 2f * BattleUtil.GridJianJu, 0f, GridIndex.y * BattleUtil.GridJianJu);
        }

        CharPos = new Vector3(GridPos.x, GridPos.y, GridPos.z);
        CharPos += new Vector3(0f, Height, 0f);
        _gridType = (GridType)_data.grid_type;
        transform.localPosition = GridPos;

        // The old model goes away here; SetData in a subclass rebuilds it.
        if (_otherObj != null)
        {
            Destroy(_otherObj.gameObject);
        }
    }

    public virtual void SetData()
    {
    }

    /// <summary>
    /// Renders with player 0 and no delay.
    /// </summary>
    public virtual void SetDataLate()
    {
        Render(0u, 0);
    }

    /// <summary>
    /// Removes the grid from the map, clears its buffs, and returns every pooled FxBase under it,
    /// inactive ones included, before clearing the effect fields. Listeners stay registered while
    /// the grid sits in the pool.
    /// </summary>
    public void OnUnSpawn()
    {
        gameObject.SetActive(false);
        Singleton<BattleManager>.Instance.SceneControl.MapControl.RemoveSceneGrid(this);
        if (_buffCtrl != null)
        {
            _buffCtrl.RemoveAllBuffs();
        }

        FxBase[] fxs = transform.GetComponentsInChildren<FxBase>(true);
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
        _moveableFx = null;
        _attackableFx = null;
        _canAssignFx = null;
        _preAssignFx = null;
        OnUnSpawn1();
    }

    public virtual void OnUnSpawn1()
    {
    }

    /// <summary>
    /// Destroying the object runs OnDestroy, which releases the listeners.
    /// </summary>
    public void OnClear()
    {
        Destroy(gameObject);
    }

    public virtual void OnDestroy()
    {
        if (_addListener)
        {
            ReleaseListener();
        }
        if (_buffCtrl != null)
        {
            _buffCtrl.RemoveAllBuffs();
        }
        Singleton<BattleManager>.Instance.SceneControl.MapControl.RemoveSceneGrid(this);
    }

    /// <summary>
    /// With null, Character is cleared but _canLiuCharacter is kept. With a character, its local y
    /// is snapped to Height.
    /// </summary>
    public virtual void OnAttachCharacter(CharacterBase character)
    {
        Character = character;
        if (character != null)
        {
            _canLiuCharacter = character;
        }
        if (character != null)
        {
            character.transform.localPosition = new Vector3(character.transform.localPosition.x, Height, character.transform.localPosition.z);
        }
    }

    public void OnPopCharacter(CharacterBase character, bool totalPop = false)
    {
        // Does nothing unless the given character is the current occupant.
        if (character != null && character == GetDefaultCharacter(false))
        {
            OnAttachCharacter(null);
            if (totalPop)
            {
                _canLiuCharacter = null;
            }
        }
    }

    public bool OnClick(bool reallyClick = true, uint playerId = 0u)
    {
        return Singleton<BattleManager>.Instance.BattleMode.OnClickSceneGrid(this, playerId);
    }

    /// <summary>
    /// An argument typed uint selects this overload, while OnClick() selects the bool version. A
    /// move or swap state only clears the operate state. CanUse with a pending card of type 2 sends
    /// a use request aimed at this grid; otherwise the grid is broadcast as a selection. Failing
    /// both, an attack or skill state is cancelled, and the stored character is selected again.
    /// </summary>
    public void OnClick(uint playerId)
    {
        SceneOperateControl operateControl = Singleton<BattleManager>.Instance.SceneOperateControl;
        if (GridStateType == GridStateType.CanMove || GridStateType == GridStateType.CanSwap)
        {
            operateControl.ChangeSceneOperateState(playerId, SceneOperateStateType.None);
        }
        else if (GridStateType == GridStateType.CanUse)
        {
            BattleCardTotalData cardData = Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue;
            if (cardData != null && cardData.Card.card.type == 2)
            {
                Singleton<ProxyBattle>.Instance.MSG_ACTION_USE_REQ(cardData.Card.GetReallyCost(), cardData.Index, cardData.Skill, this, cardData.noNeedChoose);
                Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue = null;
                operateControl.ResetBattleField();
                TooltipUI.Instance.CloseLoopTooltip();
            }
            else
            {
                Messenger.Broadcast<IPoolObject>(MSG_UI.SELECT_CAN_BE_ATTACKED_BY_HERO_CARD.ToString(), this);
                operateControl.ResetAll();
            }
            operateControl.ChangeSceneOperateState(playerId, SceneOperateStateType.None);
        }
        else if (operateControl.SceneOperateStateTypes[playerId] == SceneOperateStateType.UseAttack || operateControl.SceneOperateStateTypes[playerId] == SceneOperateStateType.UseTakeSkill)
        {
            operateControl.ResetAll();
            Messenger.Broadcast<uint>(MSG_UI.NOTIFY_CANCLE_CURL_UP.ToString(), playerId);
            IPoolObject reSelect = operateControl.ReSelectCharWhenMovedOrSpawn;
            if (reSelect != null && Singleton<BattleManager>.Instance.BattleMode != null && Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase != null)
            {
                Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.CurSelect = null;
                Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.SelectCharacterMonitor(reSelect);
            }
        }
    }

    public void OnTouch(uint playerId)
    {
    }

    public void OnHold(uint playerId)
    {
    }

    /// <summary>
    /// For example, if player 1 set CanMove, a later CanMove from player 2 is still a change.
    /// </summary>
    public virtual bool NeedChangeGridState(GridStateType stateType, uint playerId)
    {
        _changed = GridStateType != stateType || _changeByPlayerId != playerId;
        return _changed;
    }

    /// <summary>
    /// dontRender skips only Render; the state, the player and the character box update are still
    /// applied.
    /// </summary>
    public virtual void ChangeGridState(GridStateType stateType, uint playerId, bool forceExcute = false, int param1 = 0, bool dontRender = false)
    {
        if (!NeedChangeGridState(stateType, playerId) && !forceExcute)
        {
            return;
        }

        GridStateType = stateType;
        _changeByPlayerId = playerId;
        if (!dontRender)
        {
            Render(playerId, param1);
        }
        Singleton<BattleManager>.Instance.SceneControl.MapControl.UpdateCharacterBoxStates(this);
    }

    /// <summary>
    /// Requires Init to have created _buffCtrl.
    /// </summary>
    private void Update()
    {
        _buffCtrl.OnUpdate();
    }

    /// <summary>
    /// Effects that no longer fit the state are returned first, and the assign and use effects are
    /// always cleared before the branch for the current state runs. A move or swap state needs the
    /// acting player's selected character; without one it returns after only enabling the collider.
    /// </summary>
    public virtual void Render(uint playerId, int param1 = 0)
    {
        if (GridStateType != GridStateType.CanBeAttackChar && _attackableFx != null)
        {
            _attackableFx.Pool.UnSpawn(_attackableFx);
            _attackableFx = null;
        }

        if (GridStateType != GridStateType.CanMove && GridStateType != GridStateType.CanSwap)
        {
            if (_moveableFx != null)
            {
                _moveableFx.Pool.UnSpawn(_moveableFx);
                _moveableFx = null;
            }
        }

        ResetCanAssignOrUseFx();

        if (GridStateType == GridStateType.CanMove || GridStateType == GridStateType.CanSwap)
        {
            _collider.enabled = true;
            CharacterBase selected = Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[playerId].CurSelect as CharacterBase;
            if (selected == null)
            {
                return;
            }

            _willMoveableFxName = selected.CharacterUtilData.GroupId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id ? FxUtil.FxGridMoveableGrid_Self : FxUtil.FxGridMoveableGrid_Oppo;
            _willChangeMoveableFx = false;

            // Compares against the effect object's name, so a pooled effect has to be named after
            // the effect it shows.
            if (_moveableFx != null && !_moveableFx.gameObject.name.Equals(_willMoveableFxName) && selected.CharacterUtilData.CharacterEffState.CanMove)
            {
                _moveableFx.Pool.UnSpawn(_moveableFx);
                _moveableFx = null;
                _willChangeMoveableFx = true;
            }

            if (!_willChangeMoveableFx && _moveableFx == null && selected.CharacterUtilData.CharacterEffState.CanMove)
            {
                _willChangeMoveableFx = true;
            }

            if (_willChangeMoveableFx)
            {
                FxUtilData fxData = new FxUtilData();
                fxData.FxType = FxType.Normal;
                fxData.ParentTrans = transform;
                fxData.Pos = new Vector3(0f, Height, 0f);
                fxData.space = Space.Self;
                _moveableFx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(_willMoveableFxName, fxData) as FxBase;
            }

            if (_moveableFx != null)
            {
                Delay delay = _moveableFx.GetComponent<Delay>();
                if (delay != null)
                {
                    // Staggers the effect start by param1; for example, param1 3 gives a delay of
                    // 0.24 seconds.
                    delay.delayTime = param1 * 0.08f;
                    delay.DestroyDualTime = 0f;
                    delay.Play();
                }
            }
        }
        else if (GridStateType == GridStateType.CanAssign)
        {
            _collider.enabled = true;
            // ShowCanAssignOrUseFx clears the pre-assign effect, so ShowPreAssignFx has to run
            // after it.
            ShowCanAssignOrUseFx();
            ShowPreAssignFx();
        }
        else if (GridStateType == GridStateType.CanUse)
        {
            _collider.enabled = true;
            ShowAttackerFx(playerId);
            ShowCanAssignOrUseFx();
        }
        else if (GridStateType == GridStateType.CanBeAttackChar)
        {
            _collider.enabled = true;
            ShowAttackerFx(playerId);
            // An occupant of a targeted grid has its UI layer raised.
            CharacterBase character = GetDefaultCharacter(false);
            if (character != null)
            {
                character.CharacterUIBase.UpdateLayer(true);
            }
        }
    }

    public void OnRoundStart(uint roundPlayerId)
    {
    }

    /// <summary>
    /// The current occupant always wins; the lingering character is returned only when asked for
    /// and when no one occupies the grid.
    /// </summary>
    public CharacterBase GetDefaultCharacter(bool containCanLiu = false)
    {
        if (Character != null)
        {
            return Character;
        }
        if (containCanLiu && _canLiuCharacter != null)
        {
            return _canLiuCharacter;
        }
        return null;
    }

    public virtual CharacterBase GetAncient()
    {
        return null;
    }

    /// <summary>
    /// The effect name is fixed. An existing effect with that name is kept, any other is returned,
    /// and a new one is made when none is left.
    /// </summary>
    public void ShowAttackerFx(uint playerId)
    {
        _willAttackableFxName = FxUtil.FxGridAtktar;
        _willChangeAttackableFx = false;

        if (_attackableFx != null && !_attackableFx.gameObject.name.Equals(_willAttackableFxName))
        {
            _attackableFx.Pool.UnSpawn(_attackableFx);
            _attackableFx = null;
            _willChangeAttackableFx = true;
        }

        if (!_willChangeAttackableFx && _attackableFx == null)
        {
            _willChangeAttackableFx = true;
        }

        if (_willChangeAttackableFx)
        {
            FxUtilData fxData = new FxUtilData();
            fxData.FxType = FxType.Normal;
            fxData.ParentTrans = transform;
            fxData.Pos = new Vector3(0f, Height, 0f);
            fxData.space = Space.Self;
            _attackableFx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(_willAttackableFxName, fxData) as FxBase;
        }
    }

    /// <summary>
    /// Always recreates the effect, after clearing both this effect and the pre-assign effect.
    /// </summary>
    public void ShowCanAssignOrUseFx()
    {
        ResetCanAssignOrUseFx();
        FxUtilData fxData = new FxUtilData();
        fxData.FxType = FxType.Normal;
        fxData.ParentTrans = transform;
        fxData.Pos = new Vector3(0f, Height, 0f);
        fxData.space = Space.Self;
        _canAssignFx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxCanAssignOrUse, fxData) as FxBase;
    }

    public void ShowPreAssignFx()
    {
        FxUtilData fxData = new FxUtilData();
        fxData.FxType = FxType.Normal;
        fxData.ParentTrans = transform;
        // Unlike the other effects, this one sits at the grid origin and is not raised by Height.
        fxData.Pos = Vector3.zero;
        fxData.space = Space.Self;
        _preAssignFx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxPreAssign, fxData) as FxBase;
    }

    public void ResetCanAssignOrUseFx()
    {
        if (_canAssignFx != null)
        {
            _canAssignFx.Pool.UnSpawn(_canAssignFx);
            _canAssignFx = null;
        }
        if (_preAssignFx != null)
        {
            _preAssignFx.Pool.UnSpawn(_preAssignFx);
            _preAssignFx = null;
        }
    }

    public BuffControl BuffCtrl
    {
        get { return _buffCtrl; }
    }

    /// <summary>
    /// A fresh control per Init, bound to this grid.
    /// </summary>
    private void InitBuff()
    {
        _buffCtrl = new BuffControl();
        _buffCtrl.Init(this);
    }

    public GridSummonPointBuff GridSummonPointBuff
    {
        get { return _gridSummonPointBuff; }
        set { _gridSummonPointBuff = value; }
    }

    private void InitGridSummonPointBuff()
    {
        _gridSummonPointBuff = new GridSummonPointBuff();
    }

    /// <summary>
    /// The summon point buff calls below require OnSpawn to have created the buff.
    /// </summary>
    public void ExcuteGridSummmonerBuff(int playerId, int buffId)
    {
        _gridSummonPointBuff.Excute(playerId, buffId);
    }

    public void EndGridSummonerBuff(int playerId, int buffId)
    {
        _gridSummonPointBuff.End(playerId, buffId);
    }

    public bool UsingGridSummonPointBuff()
    {
        return _gridSummonPointBuff.Using;
    }

    public bool CanFindPlayerId(int playerId)
    {
        return _gridSummonPointBuff.CanFindPlayerId(playerId);
    }

    public List<int> ExternSpawnGroupIds
    {
        get { return _externSpawnGroupIds; }
    }

    private void InitExternSpawn()
    {
        _externSpawnGroupIds = new List<int>();
    }

    /// <summary>
    /// Returns -1 for a missing grid, a grid whose static data blocks both movement and attack, or
    /// an empty grid; otherwise returns the occupant's GroupId.
    /// </summary>
    private int _getCharacterGroup(Vector2Int index)
    {
        SceneGrid grid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(index);
        if (grid == null)
        {
            return -1;
        }
        if (!grid.CanMoveByStaticData() && !grid.CanAttackByStaticData())
        {
            return -1;
        }
        if (grid.GetDefaultCharacter(false) == null)
        {
            return -1;
        }
        return (int)grid.GetDefaultCharacter(false).CharacterUtilData.GroupId;
    }

    /// <summary>
    /// Returns an empty list for an occupied, summoner or ancient grid. A group is added when both
    /// vertical neighbours, or both horizontal ones, hold that same group. For example, up 1, down
    /// 1, left 2 and right -1 give [1], while both pairs in group 1 give [1, 1].
    /// </summary>
    private List<int> GetExternSpawnGroupIds()
    {
        if (GetDefaultCharacter(false) != null)
        {
            return new List<int>();
        }
        if (GridType == GridType.SummonerGrid || GridType == GridType.AncientGrid)
        {
            return new List<int>();
        }

        List<int> groupIds = new List<int>();
        MapControl mapControl = Singleton<BattleManager>.Instance.SceneControl.MapControl;

        int upGroup = -1;
        Vector2Int upIndex = GridIndex + new Vector2Int(0, 1);
        // Keeps the upper index below the map height; the right check does the same against the
        // width.
        if (upIndex.y + 1 <= mapControl.Height)
        {
            upGroup = _getCharacterGroup(upIndex);
        }

        int downGroup = -1;
        Vector2Int downIndex = GridIndex + new Vector2Int(0, -1);
        if (downIndex.y >= 0)
        {
            downGroup = _getCharacterGroup(downIndex);
        }

        int leftGroup = -1;
        Vector2Int leftIndex = GridIndex + new Vector2Int(-1, 0);
        if (leftIndex.x >= 0)
        {
            leftGroup = _getCharacterGroup(leftIndex);
        }

        int rightGroup = -1;
        Vector2Int rightIndex = GridIndex + new Vector2Int(1, 0);
        if (rightIndex.x + 1 <= mapControl.Width)
        {
            rightGroup = _getCharacterGroup(rightIndex);
        }

        if (upGroup != -1 && upGroup == downGroup)
        {
            groupIds.Add(upGroup);
        }
        if (leftGroup != -1 && leftGroup == rightGroup)
        {
            groupIds.Add(leftGroup);
        }
        return groupIds;
    }

    /// <summary>
    /// The pool interface's name maps to the GameObject name.
    /// </summary>
    string IPoolObject.name
    {
        get { return base.name; }
        set { base.name = value; }
    }
}
