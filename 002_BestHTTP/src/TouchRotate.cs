/*
 * Lets the user spin a target transform about its up axis by pressing on this object's box
 * collider and dragging sideways, then eases the spin to a stop after release. Init must be called
 * first: it sets the target, fixes the collider's size and creates the TweenRotate, whose callback
 * applies each rotation. Update turns the drag into a target angle, and the tween eases toward it
 * in per-frame steps. LateUpdate keeps applying a shrinking step while the button is up. End
 * restores the collider values that Load set.
 */
using UnityEngine;
using System;

public class TouchRotate : MonoBehaviour
{
    private BoxCollider _boxCollider;
    private Vector3 _initSize;
    private Vector3 _initCenter;

    /// <summary>
    /// Inspector overrides for the collider; IGNOR_VALUE (-Vector3.one) means keep the value Load
    /// set.
    /// </summary>
    public Vector3 NewSize = IGNOR_VALUE;
    public Vector3 NewCenter = IGNOR_VALUE;

    public float RotateScale = 0.5f;
    public float RotateSpeed = 10;
    [Range(0.1f, 0.99f)]
    public float RotateDamp = 0.9f;

    static Vector3 IGNOR_VALUE = -Vector3.one;

    private Vector3 startFingerPos; // 手指按下位置
    private Vector3 nowFingerPos; // 手指当前位置

    private Transform _mTrans;

    private bool isDown;

    private TweenRotate tween;
    private float _curVal = 0;

    private bool _load = false;

    private void Load()
    {
        if (_load)
        {
            return;
        }
        if (_mTrans == null)
        {
            _mTrans = this.transform;
        }
        _boxCollider = GetComponent<BoxCollider>();
        if (_boxCollider == null)
        {
            _boxCollider = gameObject.AddComponent<BoxCollider>();
        }
        // These values override any existing collider's size and center, and they become the
        // baseline End restores.
        _boxCollider.size = new Vector3(1.5f, 3, 1.5f);
        _boxCollider.center = new Vector3(0f, 1.35f, 0f);
        _initSize = _boxCollider.size;
        _initCenter = _boxCollider.center;
        tween = new TweenRotate(OnUpdateRotate);
        _load = true;
    }

    void Update()
    {
        UpdateBoxCollider();
        if (isDown == false)
        {
            return;
        }

        // Later frames of the hold only move nowFingerPos; a drag that has not moved returns
        // early, so the tween does not advance.
        if (Input.GetMouseButtonDown(0))
        {
            startFingerPos = nowFingerPos = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0))
        {
            nowFingerPos = Input.mousePosition;
        }
        if (startFingerPos == nowFingerPos)
        {
            return;
        }
        // The target is the whole drag since the press, not a per-frame amount: dragging 100
        // pixels left with RotateScale 0.5 asks for 50 degrees.
        float val = (startFingerPos.x - nowFingerPos.x) * RotateScale;
        tween.Target = val;
        tween.OnUpdate(RotateSpeed);
    }

    void LateUpdate()
    {
        if (isDown == false)
        {
            // After release the last step shrinks each frame: with RotateDamp 0.9, a 5-degree step
            // becomes 4.5, then 4.05, until it drops to 0.1 or below and stops.
            if (Mathf.Abs(_curVal) > 0.1f)
            {
                OnUpdateRotate(_curVal * RotateDamp);
            }
            else
            {
                _curVal = 0;
            }

        }
    }


    private void OnMouseDown()
    {
        // Presses before Init are ignored; Reset zeroes the tween, so each drag starts from angle
        // 0.
        if (_mTrans != null)
        {
            tween.Reset();
            isDown = true;
        }
    }

    private void OnMouseUp()
    {
        isDown = false;
    }

    private void UpdateBoxCollider()
    {
        if (NewSize != IGNOR_VALUE && NewSize != _boxCollider.size)
        {
            _boxCollider.size = NewSize;
        }
        if (NewCenter != IGNOR_VALUE && NewCenter != _boxCollider.center)
        {
            _boxCollider.center = NewCenter;
        }
    }

    private void OnUpdateRotate(float val)
    {
        _curVal = val;
        _mTrans.RotateAround(_mTrans.position, _mTrans.up, val);
    }
    public void Init(Transform trans, bool parentNull = true)
    {
        _mTrans = trans;
        Load();
        if (parentNull)
        {
            // Detaching makes the local position, scale and rotation below act as world values,
            // taken from GameConfig.
            this.transform.parent = null;

            this.transform.localPosition = GameConfig.Instance.Main_RolePos;
            this.transform.localScale = GameConfig.Instance.Main_RoleScale;
            this.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }

    public void End()
    {
        if (_boxCollider != null)
        {
            _boxCollider.size = _initSize;
            _boxCollider.center = _initCenter;
        }
    }
}

/// <summary>
/// Eases a value toward Target and reports only the change on each call, because TouchRotate
/// rotates by exactly what it receives.
/// </summary>
public class TweenRotate
{
    private float _targetVal;
    private float _curVal;

    private Action<float> _onUpdate;


    public TweenRotate(Action<float> onUpdate)
    {
        _onUpdate = onUpdate;
    }

    public float Target
    {
        get
        {
            return _targetVal;
        }
        set
        {
            _targetVal = value;
        }
    }

    public void OnUpdate(float speed)
    {
        float preVal = _curVal;
        // The value moves speed × deltaTime of the way to the target and snaps to it once within
        // 0.5. E.g. current 0, target 50, speed 10 and deltaTime 0.02 give 10, so the callback
        // receives 10.
        _curVal = Mathf.Lerp(_curVal, _targetVal, Time.deltaTime * speed);
        if (Mathf.Abs(_targetVal - _curVal) < 0.5f)
        {
            _curVal = _targetVal;
        }
        if (_onUpdate != null)
        {
            _onUpdate(_curVal - preVal);
        }
    }

    public void Reset()
    {
        _curVal = _targetVal = 0;
    }
}
