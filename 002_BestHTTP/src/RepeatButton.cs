/*
 * Turns holding a pointer on a Button into repeated clicks: a press schedules repeated onClick
 * invokes, and release, pointer exit or disabling cancels them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

[RequireComponent(typeof(Button))]
public class RepeatButton : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {

    private Button _btn;

    public Button Button {
        get {
            if (_btn == null) {
                _btn = GetComponent<Button>();
            }
            return _btn;
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        // The first repeat comes 0.3 s after the press, then one every 0.15 s; the string must
        // match OnRepeatClick.
        InvokeRepeating("OnRepeatClick", 0.3f, 0.15f);
    }

    public void OnPointerUp(PointerEventData eventData) {
        DoCancel();
    }

    public void OnPointerExit(PointerEventData eventData) {
        DoCancel();
    }

    private void OnRepeatClick() {
        Button.onClick.Invoke();
    }

    private void DoCancel() {
        CancelInvoke("OnRepeatClick");
    }

    private void OnDisable() {
        DoCancel();
    }
}
