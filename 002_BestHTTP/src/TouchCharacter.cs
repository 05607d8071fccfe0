/*
 * Opens the character figure UI when the player taps the character model. Init sets up a box
 * collider so the mouse callbacks fire. OnMouseDown records the pointer position, and OnMouseUp
 * treats a horizontal move under 0.1 pixels as a tap, ignoring drags. Only x is compared, and
 * nothing opens while a guide is running.
 */
using UnityEngine;

public class TouchCharacter : MonoBehaviour {

    private float _xbefore;
    private float _ybefore;
    private float _xafter;
    private float _yafter;

    private Vector3 enterBefore;
    private Vector3 enterAfter;

    private BoxCollider _boxCollider;

    public void Init() {
        _boxCollider = GetComponent<BoxCollider>();
        if (_boxCollider == null) {
            _boxCollider = gameObject.AddComponent<BoxCollider>();
        }
        // The fixed size and centre are applied to an existing collider as well as to one added
        // here.
        _boxCollider.size = new Vector3(1.5f, 1.89f, 1.5f);
        _boxCollider.center = new Vector3(0, 1.67f, 0);
    }

    void OnMouseDown() {
        enterBefore = Input.mousePosition;
    }
    
    void OnMouseUp() {
        enterAfter = Input.mousePosition;
        if (Mathf.Abs(enterAfter.x - enterBefore.x) < .1f){
			if(!GuideManager.Instance.IsGuiding) {
    			FigureChangUI.Open(3, ProxyUser.Instance.SyncCharMsg.skin);
            }
    	}
    }

}
