/*
 * Lets the player turn the main character around its vertical axis by pressing on its collider and
 * dragging with the mouse. Start enlarges the BoxCollider used for picking and saves its old size
 * and center, which End restores, so End needs Start to have run.
 */
using UnityEngine;

public class MainRoleControl : MonoBehaviour
{
    private BoxCollider _rotatebleBoundary = null;

    public float RotatedSpeed = 40.0f;
    private bool _isRotate = false;

    private bool _condition = true;

    Vector3 _oldSize;
    Vector3 _oldCenter;
    void Start()
    {
        _isRotate = false;
        ////改变主角Collider的大小，用于旋转
        if (_rotatebleBoundary == null)
        {
            _rotatebleBoundary = transform.GetComponent<BoxCollider>();
            _oldSize = _rotatebleBoundary.size;
            _oldCenter = _rotatebleBoundary.center;

            _rotatebleBoundary.size = new Vector3(1.5f, 3, 1.5f);
            _rotatebleBoundary.center = new Vector3(0, 0.8f, 0);
        }
    }

    public void SetCondition(bool active)
    {
        _condition = active;
    }

    private float _lastValue = 0;
    private bool _initttt = false;
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            if (!_initttt)
            {
                _initttt = true;
            }
            //如果有ui，并且历史记录为空，就不让角色动
            if (Singleton<UIManager>.Instance.HaveUIButMainUI() && _condition)
            {
                _isRotate = false;
                return;
            }
            float diff = 0;
            // For example, Mouse X 0.5, speed 40 and deltaTime 0.02 give 0.4, applied as -0.4
            // degrees around Y.
            diff = (Input.GetAxis("Mouse X") - _lastValue) * RotatedSpeed * Time.deltaTime;
            if (_isRotate)
            {
                gameObject.transform.Rotate(new Vector3(0, -diff, 0));
            }
        }
    }

    private void OnMouseDown()
    {
        _isRotate = true;
        _initttt = false;
    }

    private void OnMouseUp()
    {
        _isRotate = false;
    }

    public void Init()
    {
        // Once the object is detached from its parent, the local position, scale and rotation set
        // below act as world values.
        transform.parent = null;
        transform.localPosition = new Vector3(-1.39f, 0f, -3.25f);
        transform.localScale = new Vector3(1.45f, 1.45f, 1.45f);
        transform.localEulerAngles = new Vector3(0, -180f, 0f);
    }

    public void End()
    {
        _rotatebleBoundary.size = _oldSize;
        _rotatebleBoundary.center = _oldCenter;
    }
}
