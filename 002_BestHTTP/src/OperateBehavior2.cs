/*
 * Handles drag-to-command input for one player in battle. Update runs each frame and first makes
 * sure the pointer effects and the BattleCurve exist, which happens once the active scene is the
 * battle scene. While the button is held, leaving a character that can still act starts an arrow
 * from it. During the arrow, the self or opponent pointer effect is placed over a hovered target
 * grid or attackable character. When the curve finishes, _arrowOverCallback sends a move request
 * for a CanMove or CanSwap grid. Init must run before Update, because Update reads _manager and
 * _inputManager.
 */
using DG.Tweening;
using UnityEngine;

public class OperateBehavior2
{
    /// <summary>
    /// _hit is the current raycast result and _oldHit is the previous frame's, compared to detect
    /// the cursor leaving an object.
    /// </summary>
    private IPoolObject _hit;
    private IPoolObject _oldHit;
    private bool _holdOn;
    /// <summary>
    /// True from the start of an arrow until release or MouseUp, which blocks a second arrow from
    /// starting.
    /// </summary>
    private bool _arrowingTo;
    /// <summary>
    /// The character the arrow started from; _arrowOverCallback uses it and then clears it.
    /// </summary>
    private CharacterBase _curArrowCharacter;




    private FxBase FxGridPointAtSelf;
    private FxBase FxGridPointAtOppo;
    /// <summary>
    /// Refers to FxGridPointAtSelf or FxGridPointAtOppo, chosen by the arrowed character's camp.
    /// </summary>
    private FxBase _curGridPointAt;
    /// <summary>
    /// Makes the setup in OnEnterBattle run once until OnRemoveBattle clears the flag.
    /// </summary>
    private bool _enterBattle;

    private BattleCurve _battleCurve;
    public BattleCurve BattleCurve {
        get { return _battleCurve; }
    }
    private BattleInputBase _manager;
    public BattleInputBase Manager {
        get { return _manager; }
    }
    public OperateBehavior2()
    {

    }
    private uint _playerId;
    /// <summary>
    /// _inputManager is taken from the CHARACTER entry of the manager's BattleInputTos and is only
    /// set while it is null.
    /// </summary>
    public void Init(BattleInputBase manager, uint playerId)
    {
        _manager = manager;
        _playerId = playerId;
        if (_inputManager == null)
        {
            _inputManager = _manager.BattleInputTos[POOLOBJ_TYPE.CHARACTER]._manager;
        }
    }

    /// <summary>
    /// Runs every frame from Update but returns early until the active scene is the battle scene.
    /// It then creates the pointer effects and the curve if they are missing and leaves the effects
    /// hidden.
    /// </summary>
    public void OnEnterBattle()
    {
        if (_enterBattle)
        {
            return;
        }
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != BattleManager.Instance.BattleMode.CurBattleScene)
        {
            return;
        }
        _arrowingTo = false;

        if (FxGridPointAtSelf == null)
        {
            FxUtilData fxUtilData = new FxUtilData();
            fxUtilData.FxType = FxType.Normal;
            fxUtilData.ParentTrans = null;
            FxGridPointAtSelf = BattleManager.Instance.SceneFxControl.CreateFx(FxUtil.FxGridPointAtSelf, fxUtilData) as FxBase;
        }
        FxGridPointAtSelf.gameObject.SetActive(false);


        if (FxGridPointAtOppo == null)
        {
            FxUtilData fxUtilData = new FxUtilData();
            fxUtilData.FxType = FxType.Normal;
            fxUtilData.ParentTrans = null;
            FxGridPointAtOppo = BattleManager.Instance.SceneFxControl.CreateFx(FxUtil.FxGridPointAtOppo, fxUtilData) as FxBase;
        }
        FxGridPointAtOppo.gameObject.SetActive(false);

        if (_battleCurve == null)
        {
            // The curve is instantiated from a prefab rather than drawn from a pool, so
            // OnRemoveBattle destroys it.
            _battleCurve = GameObject.Instantiate(ResourcesManager.Instance.ResourceLoader.LoadGameObject("Prefabs/Line", true, false)).GetComponent<BattleCurve>();
        }
        _battleCurve.Init(this);
        // The curve's collider stays off until the next mouse press.
        _battleCurve.Collider.enabled = false;

        _enterBattle = true;
    }

    public void OnRemoveBattle()
    {
        if (!_enterBattle)
        {
            return;
        }
        // The references are cleared after unspawning so that the next OnEnterBattle creates fresh
        // effects.
        if (FxGridPointAtSelf != null)
        {
            FxGridPointAtSelf.gameObject.SetActive(true);
            FxGridPointAtSelf.Pool.UnSpawn(FxGridPointAtSelf);
            FxGridPointAtSelf = null;
        }
        if (FxGridPointAtOppo != null)
        {
            FxGridPointAtOppo.gameObject.SetActive(true);
            FxGridPointAtOppo.Pool.UnSpawn(FxGridPointAtOppo);
            FxGridPointAtOppo = null;
        }
        if (_fxSwap != null)
        {
            _fxSwap.Pool.UnSpawn(_fxSwap);
            _fxSwap = null;
        }
        _enterBattle = false;


        if (_battleCurve != null)
        {
            GameObject.DestroyImmediate(_battleCurve.gameObject);
            _battleCurve = null;
        }
    }
    public void Update()
    {
        // Setup comes before the round and lock checks, so it happens as soon as the battle scene
        // is active.
        OnEnterBattle();

        // Input is ignored before the round begins, while operation is banned, or while
        // Lock_TeXie1 is set.
        if (!BattleManager.Instance.BattleMode.RoundBegin)
        {
            return;
        }

        if (BattleManager.Instance.BattleMode.BanOperateBattle)
        {
            return;
        }

        if (BattleManager.Instance.Lock_TeXie1) {
            return;
        }

        // A press enables the curve collider, a hold tracks the cursor, and a release resets the
        // whole state.
        if (_manager.BattleMouseInputCtrl.GetMouseButtonDown)
        {
           _battleCurve.Collider.enabled = true;
        }
        else if (_manager.BattleMouseInputCtrl.GetMouseButton)
        {
            _hit = _inputManager.HitRaycast();
            _holdOn = true;

            // An arrow starts when the held cursor moves off a character: the last hit was a
            // character, the current hit differs, and no arrow is active. Example: press on your
            // hero and drag onto a grid, and _oldHit is the hero while _hit is the grid, so the
            // arrow starts from the hero.
            if (_oldHit != null && _oldHit as CharacterBase != null && _hit != _oldHit && !_arrowingTo)
            {
                var hitCharacter = _oldHit as CharacterBase;
                // If it is not that character's round, the drag is cancelled through MouseUp.
                if (!BattleUtil.IsCharacterRound(hitCharacter))
                {
                    MouseUp();
                    return;
                }

                if (hitCharacter.CharacterUtilData.CharacterEffState.CanNormalAttack || hitCharacter.CharacterUtilData.CharacterEffState.CanMove)
                {
                    // Only starts when this player's scene operate state is None.
                    if (BattleManager.Instance.SceneOperateControl.SceneOperateStateTypes[_playerId] == SceneOperateStateType.None)
                    {
                        _curArrowCharacter = hitCharacter;
                        _battleCurve.ArrowTo(hitCharacter.PointTrans.position, _arrowOverCallback);
                        _arrowingTo = true;
                        // Chooses the self pointer when the character's group equals the local
                        // player's camp, and the opponent pointer otherwise.
                        if (_curArrowCharacter.CharacterUtilData.GroupId == ProxyRoom.Instance.GetMyPlayerData().camp_id)
                        {
                            _curGridPointAt = FxGridPointAtSelf;
                        }
                        else
                        {
                            _curGridPointAt = FxGridPointAtOppo;
                        }
                    }
                }

            }




            if (_arrowingTo)
            {
                var hit = _inputManager.HitRaycast();
                if (hit != null)
                {
                    SceneGrid grid = hit as SceneGrid;
                    if (grid != null)
                    {
                        // The pointer sits at the grid position raised by the grid's Height.
                        if (grid.GridStateType == GridStateType.CanMove || grid.GridStateType == GridStateType.CanSwap)
                        {
                            _curGridPointAt.transform.position = grid.transform.position + new Vector3(0, grid.Height, 0);

                            _curGridPointAt.gameObject.SetActive(true);

                            //如果是可交换的地块
                            var centerCharacter = (BattleManager.Instance.BattleMode.BattleInputBases[_playerId].CurSelect as CharacterBase);
                            if (centerCharacter != null)
                            {
                                // When the move is a swap, the swap effect is attached to the
                                // grid's occupant at its origin; reading FxSwap creates the effect
                                // on first use.
                                if (BattleUtil.IsMoveSwap(centerCharacter, grid))
                                {
                                    FxSwap.gameObject.SetActive(true);
                                    FxSwap.transform.parent = grid.GetDefaultCharacter(false).transform;
                                    FxSwap.transform.localPosition = Vector3.zero;
                                }
                            }


                        }
                        else
                        {
                            // Assigning null to FxSwap returns the effect to its pool; this only
                            // happens while the pointer is visible.
                            if (_curGridPointAt.gameObject.activeSelf)
                            {
                                _curGridPointAt.gameObject.SetActive(false);
                                FxSwap = null;
                            }
                        }
                    }
                    else
                    {
                        var character = hit as CharacterBase;
                        if (character != null)
                        {
                            // Characters in any of these three attackable states get the pointer
                            // over their own grid.
                            if (character.CharacterOperateStateType == CharacterOperateStateType.CanBeAttacked_ButShow ||
                                character.CharacterOperateStateType == CharacterOperateStateType.CanBeNormalAttackedOrMagicAttacked ||
                            character.CharacterOperateStateType == CharacterOperateStateType.CanBeTakeSkilled)
                            {
                                _curGridPointAt.transform.position = character.GetGrid().transform.position + new Vector3(0, character.GetGrid().Height, 0);
                                _curGridPointAt.gameObject.SetActive(true);
                            }
                            else
                            {
                                if (_curGridPointAt.gameObject.activeSelf)
                                {
                                    _curGridPointAt.gameObject.SetActive(false);
                                    FxSwap = null;
                                }
                            }

                        }
                        else
                        {
                            if (_curGridPointAt.gameObject.activeSelf)
                            {
                                _curGridPointAt.gameObject.SetActive(false);
                                FxSwap = null;
                            }
                        }


                    }
                }
                else
                {
                    if (_curGridPointAt.gameObject.activeSelf)
                    {
                        _curGridPointAt.gameObject.SetActive(false);
                        FxSwap = null;
                    }
                }
            }

            // Saved for the next frame's leave-detection comparison.
            _oldHit = _hit;
        }
        //松手的时候
        else if (_manager.BattleMouseInputCtrl.GetMouseButtonUp)
        {
            // On release, hits, flags and effects are reset, and the curve collider is turned off.
            _oldHit = null;
            _hit = null;

            if (FxGridPointAtSelf != null)
            {
                FxGridPointAtSelf.gameObject.SetActive(false);
            }
            if (FxGridPointAtSelf != null)
            {
                FxGridPointAtOppo.gameObject.SetActive(false);
            }
            _arrowingTo = false;
            _holdOn = false;
            FxSwap = null;

            _battleCurve.Collider.enabled = false;
        }

        // UpdateLogic runs every frame after the input checks, whichever mouse state applied.
        if (_battleCurve != null)
        {
            _battleCurve.UpdateLogic();
        }
    }

    /// <summary>
    /// Runs when the curve finishes and raycasts again. A grid in CanMove or CanSwap state sends a
    /// move request from the character's current index to the grid's index. Any other grid, when
    /// the character cannot move, plays a voice line and shows the no-move tooltip. The arrowed
    /// character is cleared in every case.
    /// </summary>
    private void _arrowOverCallback()
    {
        var grid = _inputManager.HitRaycast() as SceneGrid;
        var hiter = _inputManager.HitRaycast() as CharacterBase;
        if (_curArrowCharacter != null)
        {
            if (grid != null)
            {
                if (grid.GridStateType == GridStateType.CanMove || grid.GridStateType == GridStateType.CanSwap)
                {
                    ProxyBattle.Instance.MSG_ACTION_MOVE_REQ(_curArrowCharacter.CharacterMoveBase.CurIndex, grid.GridIndex);
                    _curArrowCharacter = null;
                }
                else
                {
                    if (!_curArrowCharacter.CharacterUtilData.CharacterEffState.CanMove)
                    {
                        AudioManager.Instance.PlaySound(AudioManager.MixerGroupType.Vox, "Voice_moved", 1);
                        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip_2, TextUtil.NoMove);
                    }
                }
            }
        }


        _curArrowCharacter = null;
    }

    /// <summary>
    /// Returns early if the pointer effects were never created; otherwise it hides them, ends the
    /// arrow and stops the curve.
    /// </summary>
    private void MouseUp()
    {
        if (FxGridPointAtSelf == null)
        {
            return;
        }

        if (FxGridPointAtSelf != null)
        {
            FxGridPointAtSelf.gameObject.SetActive(false);
        }
        if (FxGridPointAtSelf != null)
        {
            FxGridPointAtOppo.gameObject.SetActive(false);
        }
        _arrowingTo = false;
        _holdOn = false;
        _battleCurve.Stop();
    }


    private BattleInputBase _inputManager;
    /// <summary>
    /// _startCal is set once something is touched and cleared when something is clicked;
    /// Arrow2Logic then acts on it.
    /// </summary>
    public void ArrowLogic()
    {
        if (_inputManager == null)
        {
            _inputManager = _manager.BattleInputTos[POOLOBJ_TYPE.CHARACTER]._manager;
        }
        _curSelect =_inputManager.CurSelect as CharacterBase;
        if (_inputManager.TouchObj != null && !_startCal)
        {
            _startCal = true;
        }

        if (_inputManager.ClickObj != null)
        {
            _startCal = false;
        }
        Arrow2Logic();
    }
    private CharacterBase _curSelect;
    private bool _startCal;
    private Vector3 _mousePosInLongTouch;
    private bool _existArrow;


    /// <summary>
    /// Reading creates the swap effect if it does not exist. Setting null returns the current
    /// effect to its pool and hides it, while any other value just replaces the reference.
    /// </summary>
    public FxBase FxSwap
    {
        get
        {
            if(_fxSwap==null)
            {
                _fxSwap = BattleManager.Instance.SceneFxControl.CreateFx(FxUtil.Fx_Swap.ToString(), new FxUtilData()) as FxBase;
            }
            return _fxSwap;
        }
        set
        {
            if (value == null)
            {
                if (_fxSwap != null)
                {
                    _fxSwap.Pool.UnSpawn(_fxSwap);
                    _fxSwap.gameObject.SetActive(false);
                    _fxSwap = null;
                }
            }
            _fxSwap = value;
        }
    }
    private FxBase _fxSwap;

    /// <summary>
    /// While _startCal is set, the arrow is redrawn only on frames where the mouse moved since the
    /// last frame and _manager has a selection. The arrow's target is the selection read from
    /// _inputManager.
    /// </summary>
    private void Arrow2Logic()
    {
        if (_startCal)
        {
            _existArrow = false;
            if (_mousePosInLongTouch != _manager.BattleMouseInputCtrl.MousePosition)
            {
                if (_manager.CurSelect != null)
                {
                    _existArrow = true;
                }
            }
            _mousePosInLongTouch = _manager.BattleMouseInputCtrl.MousePosition;

            if (_existArrow)
            {
                _battleCurve.ArrowTo(_curSelect.PointTrans.position);
            }
        }
    }







}
