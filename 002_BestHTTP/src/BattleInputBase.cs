/*
 * Turns one player's mouse or touch input into battle actions. Each Update reads the
 * BattleMouseInputCtrl phase flags and raycasts the pointer into the scene for the down, held and
 * up phases. It then runs any queued card pointer callbacks and hands each hit object to the
 * handler registered for its pool type, falling back to the NOTHING handler when nothing was hit.
 * Selection lives in CurSelect, whose setter pushes every change to all handlers. Init must run
 * before any frame callback, and OnEnterBattle before OnRemoveBattle, because the handler
 * dictionary and the arrow behaviour are created there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleInputBase : MonoVirtualBase
{
    #region fields

    /// <summary>
    /// Owns the per-frame pointer state; it is stepped in Update, FixedUpdate and LateUpdate, and
    /// its phase flags drive every raycast and dispatch below.
    /// </summary>
    private BattleMouseInputCtrl _battleMouseInputCtrl;

    /// <summary>
    /// Previous value of CurSelect; the setter writes it on every assignment, even when the value
    /// is unchanged.
    /// </summary>
    private IPoolObject _lastSelect;
    private IPoolObject _curSelect;

    /// <summary>
    /// One handler per pool type, filled in Init. Hits whose PoolType has no entry are ignored, and
    /// the NOTHING entry must exist because HandleOpObjLogic indexes it directly.
    /// </summary>
    private Dictionary<POOLOBJ_TYPE, BattleInputToSomeThing> _battleInputTos;
    /// <summary>
    /// Created by OnEnterBattle and set to null by OnRemoveBattle; Update skips it while it is
    /// null.
    /// </summary>
    private OperateBehavior2 _operateBehaviorArrow2;

    /// <summary>
    /// Hit objects for this frame's down, held and up phases; each is null when its phase did not
    /// fire or the raycast found no IPoolObject. SetOldOpObjLogic copies them into the Old* fields
    /// after dispatch.
    /// </summary>
    public IPoolObject TouchObj;
    public IPoolObject OldTouchObj;
    private IPoolObject _clickObj;
    public IPoolObject OldClickObj;
    private IPoolObject _longTouchObj;
    public IPoolObject OldLongTouchObj;
    /// <summary>
    /// Held object from the previous frame, used only by HandleOpObjLogic to pair OnExit and
    /// OnEnter calls; it is separate from the public OldLongTouchObj.
    /// </summary>
    private IPoolObject _oldLongTouchObj;

    /// <summary>
    /// Scratch fields shared by both raycast methods and overwritten by each call.
    /// </summary>
    private RaycastHit hit;
    private Ray ray;

    /// <summary>
    /// When true, Update steps only the mouse controller and skips raycasts, queued callbacks and
    /// all handler dispatch.
    /// </summary>
    public bool OnlyClickUsing = false;

    private bool _using = true;

    private Dictionary<POOLOBJ_TYPE, IPoolObject> _oldLongTouchObjs = new Dictionary<global::POOLOBJ_TYPE, IPoolObject>();

    /// <summary>
    /// One-shot callback queues filled by OnPointerDown and OnPointerUp; ClickCallbackLogic runs a
    /// queue on the frame its mouse phase fires and then clears it.
    /// </summary>
    private List<Action> _onMouseClickDowns = new List<Action>();
    private List<Action> _onMouseClicks = new List<Action>();
    private List<Action> _onMouseClickUps = new List<Action>();
    #endregion

    #region property

    public BattleMouseInputCtrl BattleMouseInputCtrl
    {
        get { return _battleMouseInputCtrl; }
    }

    public IPoolObject LastSelect
    {
        get { return _lastSelect; }
        set { _lastSelect = value; }
    }

    public IPoolObject CurSelect
    {
        get { return _curSelect; }
        set
        {
            // Example: selecting A and then A again leaves LastSelect and CurSelect both A, and
            // handlers are notified only the first time, because the check compares references.
            LastSelect = _curSelect;
            var changed = false;
            if (_curSelect != value)
            {
                changed = true;
            }
            _curSelect = value;
            if (changed)
                OnChangeCurSelect();
        }
    }

    /// <summary>
    /// Public so the selection can be re-broadcast without changing it; monitor is passed unchanged
    /// to each handler.
    /// </summary>
    public void OnChangeCurSelect(bool monitor = false)
    {
        foreach (var item in _battleInputTos)
        {
            item.Value.OnSetCurSelectObj(_curSelect, monitor);
        }
    }

    public Dictionary<POOLOBJ_TYPE, BattleInputToSomeThing> BattleInputTos
    {
        get { return _battleInputTos; }
    }

    public OperateBehavior2 OperateBehaviorArrow2
    {
        get
        {
            return _operateBehaviorArrow2;
        }
    }

    public bool Using
    {
        get { return _using; }
        set { _using = value; }
    }
    #endregion
    #region mono

    public override void Init(uint playerId)
    {
        // Each handler gets Init with the player id and then SetData with this input, in that
        // order; Dictionary.Add throws if the same pool type is registered twice.
        base.Init(playerId);
        _battleMouseInputCtrl = new BattleMouseInputCtrl();
        _battleMouseInputCtrl.Init(_playerId);
        _battleInputTos = new Dictionary<POOLOBJ_TYPE, BattleInputToSomeThing>();
        BattleInputToSomeThing inputToTypeCharacter = new BattleInputToCharacter();
        inputToTypeCharacter.Init(_playerId);
        inputToTypeCharacter.SetData(this);
        _battleInputTos.Add(POOLOBJ_TYPE.CHARACTER, inputToTypeCharacter);
        BattleInputToSomeThing inputToSceneGrid = new BattleInputToSceneGrid();
        inputToSceneGrid.Init(_playerId);
        inputToSceneGrid.SetData(this);
        _battleInputTos.Add(POOLOBJ_TYPE.SCENE_GRID, inputToSceneGrid);
        BattleInputToSomeThing inputBattleCard = new BattleInputToBattleCard();
        inputBattleCard.Init(_playerId);
        inputBattleCard.SetData(this);
        _battleInputTos.Add(POOLOBJ_TYPE.BATTLE_CARD, inputBattleCard);
        BattleInputToSomeThing inputToNothing = new BattleInputToNothing();
        inputToNothing.Init(_playerId);
        inputToNothing.SetData(this);
        _battleInputTos.Add(POOLOBJ_TYPE.NOTHING, inputToNothing);

        OnlyClickUsing = false;
    }

    public override void Update()
    {
        base.Update();
        // Both checks return before the mouse controller is stepped, so the pointer state is
        // frozen while either holds.
        if (Singleton<BattleManager>.Instance.BattleMode.BanOperateBattle)
        {
            return;
        }
        if (Singleton<BattleManager>.Instance.Lock_TeXie1)
        {
            return;
        }
        _battleMouseInputCtrl.Update();
        // The controller is updated first so that the phase flags read by every later step belong
        // to this frame.
        if (OnlyClickUsing)
        {
            return;
        }
        // Order matters: raycasts fill TouchObj, LongTouchObj and ClickObj, queued card callbacks
        // run, handlers are dispatched from those fields, and only then are the Old* snapshots
        // taken, so the Old* fields still hold the previous frame during dispatch.
        SetOpObjLogic();
        ClickCallbackLogic();
        HandleOpObjLogic();
        SetOldOpObjLogic();
        foreach (var item in _battleInputTos)
        {
            item.Value.Update();
        }

        if (_operateBehaviorArrow2 != null)
            _operateBehaviorArrow2.Update();

        // Every scene character gets the held and released notifications with this player's id,
        // whatever the raycast hit.
        if (BattleMouseInputCtrl.GetMouseButton)
        {
            for (int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
            {
                Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i].OnGetMouseButton(_playerId);
            }
        }
        if (BattleMouseInputCtrl.GetMouseButtonUp)
        {
            for (int i = 0; i < Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters.Count; i++)
            {
                Singleton<BattleManager>.Instance.SceneCharacterControl.AllCharacters[i].OnGetMouseButtonUp(_playerId);
            }
        }
    }


    #endregion

    #region Battle Enter/Remove

    public void OnEnterBattle()
    {
        // The arrow is created once and reused; calling this again re-runs Init on the same
        // instance.
        if (_operateBehaviorArrow2 == null)
        {
            _operateBehaviorArrow2 = new OperateBehavior2();
        }
        _operateBehaviorArrow2.Init(this, _playerId);
    }

    public void OnRemoveBattle()
    {
        // Expects OnEnterBattle to have run since the last removal, because the arrow is
        // dereferenced without a check; afterwards Update skips it until the next OnEnterBattle.
        _operateBehaviorArrow2.OnRemoveBattle();
        _operateBehaviorArrow2 = null;


        foreach (var item in _battleInputTos)
        {
            if (item.Value != null)
            {
                item.Value.OnRemoveBattle();
            }
        }
    }

    #endregion

    public void SelectCharacterMonitor(IPoolObject obj)
    {
        bool changed = true;
        // A buffered round-begin message suppresses the virtual selection; with an empty buffer
        // the touch always goes ahead.
        for (int i = 0; i < Singleton<ProxyBattle>.Instance.MsgBufferList.Count; i++)
        {
            if (Singleton<ProxyBattle>.Instance.MsgBufferList[i].MsgType == MSG.MSG_TYPE.MSG_NOTIFY_ROUND_BEGIN)
            {
                changed = false;
                break;
            }
        }

        if (changed)
        {
            // isVirtual true marks this touch as not coming from the pointer; it still passes
            // through the character handler's usual guards.
            BattleInputTos[POOLOBJ_TYPE.CHARACTER].OnTouch(obj, true);
        }
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
        _battleMouseInputCtrl.FixedUpdate();
    }

    public override void LateUpdate()
    {
        base.LateUpdate();
        _battleMouseInputCtrl.LateUpdate();
        foreach (var item in _battleInputTos)
        {
            item.Value.LateUpdate();
        }
    }

    #region logic

    public IPoolObject ClickObj
    {
        get { return _clickObj; }
        set
        {
            _clickObj = value;
        }
    }

    public IPoolObject LongTouchObj
    {
        get { return _longTouchObj; }
        set
        {
            _longTouchObj = value;
        }
    }

    /// <summary>
    /// 设置当前点击的对象
    /// </summary>
    private void SetOpObjLogic()
    {
        // Each phase raycasts on its own, so on a frame where down and held both report true the
        // scene is hit twice; a phase that did not fire leaves its field null rather than stale.
        if (BattleMouseInputCtrl.GetMouseButtonDown)
        {
            TouchObj = HitRaycast();
        }
        else
        {
            TouchObj = null;
        }

        if (BattleMouseInputCtrl.GetMouseButton)
        {
            LongTouchObj = HitRaycast();
        }
        else
        {
            LongTouchObj = null;
        }

        if (BattleMouseInputCtrl.GetMouseButtonUp)
        {
            ClickObj = HitRaycast();
        }
        else
        {
            ClickObj = null;
        }
    }

    /// <summary>
    /// 对当前的点击对象设置老物体
    /// </summary>
    private void SetOldOpObjLogic()
    {
        OldTouchObj = TouchObj;
        OldClickObj = ClickObj;
        OldLongTouchObj = LongTouchObj;
    }

    /// <summary>
    /// 点击对象处理逻辑
    /// </summary>
    private void HandleOpObjLogic()
    {
        // Repeats the ban check from Update, here also guarding against a missing BattleManager or
        // battle mode.
        if (
          Singleton<BattleManager>.Instance != null &&
          Singleton<BattleManager>.Instance.BattleMode != null &&
          Singleton<BattleManager>.Instance.BattleMode.BanOperateBattle)
        {
            return;
        }
        if (TouchObj != null && _battleInputTos.ContainsKey(TouchObj.PoolType))
        {
            _battleInputTos[TouchObj.PoolType].OnTouch(TouchObj);
        }

        if (ClickObj != null && _battleInputTos.ContainsKey(ClickObj.PoolType))
        {
            _battleInputTos[ClickObj.PoolType].OnClick(ClickObj);
        }

        if (LongTouchObj != null && _battleInputTos.ContainsKey(LongTouchObj.PoolType))
        {
            _battleInputTos[LongTouchObj.PoolType].OnLongTouch(LongTouchObj);
        }

        // Enter and exit are paired against last frame's held object. Holding on A and then
        // sliding to B gives OnExit(A) and then OnEnter(B) in the same frame, and releasing over B
        // gives OnExit(B) because LongTouchObj becomes null. Exit always runs before enter.
        if (_oldLongTouchObj != null)
        {
            if (LongTouchObj == null || LongTouchObj != _oldLongTouchObj)
            {
                if (_battleInputTos.ContainsKey(_oldLongTouchObj.PoolType))
                {
                    _battleInputTos[_oldLongTouchObj.PoolType].OnExit(_oldLongTouchObj);
                }
            }
        }

        if (LongTouchObj != null)
        {
            if (_oldLongTouchObj == null || LongTouchObj != _oldLongTouchObj)
            {
                if (_battleInputTos.ContainsKey(LongTouchObj.PoolType))
                {
                    _battleInputTos[LongTouchObj.PoolType].OnEnter(LongTouchObj);
                }
            }
        }

        // Phases that hit nothing fall back to the NOTHING handler with a null object.
        if (BattleMouseInputCtrl.GetMouseButtonDown && TouchObj == null)
        {
            // This clear happens after the enter and exit calls, so _oldLongTouchObj is stored as
            // null and the next frame treats any held object as newly entered.
            LongTouchObj = null;
            _battleInputTos[POOLOBJ_TYPE.NOTHING].OnTouch(null);
        }
        if (BattleMouseInputCtrl.GetMouseButton && LongTouchObj == null)
        {
            _battleInputTos[POOLOBJ_TYPE.NOTHING].OnLongTouch(null);
        }
        if (BattleMouseInputCtrl.GetMouseButtonUp && ClickObj == null)
        {
            LongTouchObj = null;
            _battleInputTos[POOLOBJ_TYPE.NOTHING].OnClick(null);
        }
        _oldLongTouchObj = LongTouchObj;
    }

    /// <summary>
    /// 根据屏幕位置射线检测
    /// </summary>
    public IPoolObject HitRaycast()
    {
        if (BattleMouseInputCtrl == null)
            return null;

        // Checked before the UI camera is used, so without a main camera no ray is cast at all.
        if (Camera.main == null)
            return null;

        // The UI camera ray runs first: any collider it hits, pool object or not, blocks the scene
        // and the method returns null.
        ray = UnitySingleton<UIRoot>.Instance.UICamera.ScreenPointToRay(BattleMouseInputCtrl.MousePosition);

        if (Physics.Raycast(ray, out hit) && hit.transform != null)
        {
            return null;
        }

        ray = Camera.main.ScreenPointToRay(BattleMouseInputCtrl.MousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.transform == null)
                return null;

            // Only the collider's own GameObject is searched; a hit on a collider without an
            // IPoolObject component returns null.
            var poolObj = hit.collider.gameObject.GetComponent<IPoolObject>();
            if (poolObj != null)
            {
                if (poolObj != null)
                    return poolObj;
            }
        }
        return null;
    }

    public GameObject HitRaycastOtherObject()
    {
        // Counterpart of HitRaycast: it returns the hit GameObject only when that object carries
        // no IPoolObject, and it casts from the main camera alone, so UI colliders do not block
        // it.
        ray = Camera.main.ScreenPointToRay(BattleMouseInputCtrl.MousePosition);

        if (Physics.Raycast(ray, out hit))
        {
            if (hit.transform == null)
                return null;

            var poolObj = hit.collider.gameObject.GetComponent<IPoolObject>();
            if (poolObj == null)
            {
                return hit.transform.gameObject;
            }
        }

        return null;
    }

    private void ClickCallbackLogic()
    {
        // Queued callbacks run before HandleOpObjLogic in the same frame. The loop rereads Count,
        // so a callback added while the queue runs is also run before Clear.
        if (BattleMouseInputCtrl.GetMouseButtonDown)
        {
            for (int i = 0; i < _onMouseClickDowns.Count; i++)
            {
                _onMouseClickDowns[i]();
            }
            _onMouseClickDowns.Clear();
        }

        if (BattleMouseInputCtrl.GetMouseButton)
        {
            for (int i = 0; i < _onMouseClicks.Count; i++)
            {
                _onMouseClicks[i]();
            }
            _onMouseClicks.Clear();
        }

        if (BattleMouseInputCtrl.GetMouseButtonUp)
        {
            for (int i = 0; i < _onMouseClickUps.Count; i++)
            {
                _onMouseClickUps[i]();
            }
            _onMouseClickUps.Clear();
        }
    }

    #endregion

    #region UI Drag

    public void OnPointerDown(BattleCardItem item)
    {
        // Down and up are deferred into the queues, so the card reacts on the frame the mouse
        // controller reports that phase and only while OnlyClickUsing is false. The enter, exit
        // and drag events below are forwarded immediately.
        _onMouseClickDowns.Add(()=>{
            item.OnPointerDown();
        });
    }

    public void OnPointerUp(BattleCardItem item)
    {
        _onMouseClickUps.Add(() =>
        {
            item.OnPointerUp();
        });
    }

    public void OnPointerExit(BattleCardItem item)
    {
        item.OnPointerExit();
    }

    public void OnPointerEnter(BattleCardItem item)
    {
        item.OnPointerEnter();
    }

    public void OnDrag(BattleCardItem item)
    {
        item.OnDrag();
    }

    public void OnBeginDrag(BattleCardItem item)
    {
        item.OnBeginDrag();
    }
    public void OnEndDrag(BattleCardItem item)
    {
        item.OnEndDrag();
    }
    #endregion
}
