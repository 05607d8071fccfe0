/*
 * Forwards touch, click and long-touch on a pool object to that object, tagged with the player id,
 * and tracks how long the same character has been held. Subclasses override the empty enter, exit,
 * selection and removal hooks.
 */
using UnityEngine;

public class BattleInputToSomeThing : MonoVirtualBase
{
    public BattleInputBase _manager;

    protected POOLOBJ_TYPE _poolObjType;

    private IPoolObject _lastTouchObj;

    private IPoolObject _longTouchSameObj;
    public IPoolObject LongTouchSameObj { get { return _longTouchSameObj; } }

    private float _longTouchSameObjTiming;
    public float LongTouchSameObjTiming { get { return _longTouchSameObjTiming; } }

    private IPoolObject _longTouchObj;
    public IPoolObject LongTouchObj { get { return _longTouchObj; } }

    public virtual void SetData(BattleInputBase battleInputBase)
    {
        _manager = battleInputBase;
    }

    public virtual void OnTouch(IPoolObject obj, bool isVirtual = false)
    {
        if (obj != null)
        {
            obj.OnTouch(_playerId);
        }

        _longTouchObj = null;

        // Only characters are remembered; touching anything else stores null, so a later long
        // touch there never builds up time.
        _lastTouchObj = obj as CharacterBase;

        _longTouchSameObjTiming = 0f;
    }

    public virtual void OnClick(IPoolObject obj)
    {
        if (obj != null)
        {
            obj.OnClick(_playerId);
        }
        _longTouchObj = null;

        _longTouchSameObjTiming = 0f;

        _lastTouchObj = null;

        _longTouchSameObj = null;
    }

    public virtual void OnLongTouch(IPoolObject obj)
    {
        // obj is used here without a null check, so callers must pass a non-null object.
        obj.OnHold(_playerId);

        if (_lastTouchObj != null && _lastTouchObj == obj)
        {
            // Each call adds one frame's time, so calling once per frame gives seconds held; for
            // example, 30 calls at 1/30 s each sum to about 1 s.
            _longTouchSameObjTiming += Time.deltaTime;
            _longTouchSameObj = _lastTouchObj;
        }
        else
        {
            _longTouchSameObjTiming = 0f;
            // Holding a different object clears the remembered touch, so the timer stays at zero
            // until the next OnTouch.
            _lastTouchObj = null;
            _longTouchSameObj = null;
        }

        _longTouchObj = obj;
    }

    public virtual void OnExit(IPoolObject obj)
    {
    }

    public virtual void OnEnter(IPoolObject obj)
    {
    }

    public virtual void OnSetCurSelectObj(IPoolObject obj, bool monitor = false)
    {

    }

    public override void LateUpdate()
    {
        base.LateUpdate();
    }

    public virtual void OnRemoveBattle()
    {

    }
}
