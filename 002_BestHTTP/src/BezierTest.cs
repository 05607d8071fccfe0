/*
 * Each time it is enabled, moves this object along a quadratic Bezier from P0 through control
 * point P1 toward P2. The trip lasts 1/Speed seconds, for example 0.5 s at Speed 2.
 */
using UnityEngine;

public class BezierTest : MonoBehaviour {
    public GameObject P0;
    public GameObject P1;
    public GameObject P2;
    public float Speed = 2.0f;

    private float _timing;
    private bool _moving;
    private float _paramA;
    private float _paramB;
    private float _paramC;

    void OnEnable() {
        _timing = 0.0f;
        _moving = true;
    }

    void OnDisable() {
        _moving = false;
    }

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        if (!_moving)
            return;

        _timing += Time.deltaTime * Speed;
        // Once _timing passes 1, the last frame's position is kept rather than snapping exactly to
        // P2.
        if (_timing <= 1.0f) {
            gameObject.transform.localPosition = GetResult(_timing);
        }
        else {
            _onComplete();
        }

    }

    void _onComplete() {
        _moving = false;
        _timing = 0.0f;
    }

    Vector3 GetResult(float t) {
        // The three Bernstein weights always sum to 1. At 0.5 they are 0.25, 0.5 and 0.25.
        _paramA = (1 - _timing) * (1 - _timing);
        _paramB = 2 * _timing * (1 - _timing);
        _paramC = _timing * _timing;
        return _paramA * P0.transform.localPosition + _paramB * P1.transform.localPosition + _paramC * P2.transform.localPosition;
    }

}
