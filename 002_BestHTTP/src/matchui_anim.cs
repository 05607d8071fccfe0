/*
 * Fills Image from empty to full over TimeCell seconds, then restarts from empty; re-enabling the
 * object also restarts the fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class matchui_anim : MonoBehaviour {

    public Image Image;

    public float TimeCell = 1.5f;

    private float _curTime;
    private float _curValue;

    private void OnEnable() {
        _curTime = 0.0f;
    }

    private void Update() {
        _curTime += Time.deltaTime;
        _curValue = Mathf.Lerp(0, 1, (_curTime / TimeCell));
        Image.fillAmount = _curValue;
        // The reset comes after the fill is set, so the image shows full for one frame before it
        // starts again.
        if (_curTime >= TimeCell) {
            _curTime = 0.0f;
        }
    }
}
