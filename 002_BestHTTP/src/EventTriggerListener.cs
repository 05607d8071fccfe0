/*
 * Turns Unity pointer events on a GameObject into delegate fields that receive that GameObject,
 * and builds a long press from pointer down, up and exit. Get returns the listener already on a
 * GameObject or adds one. On pointer down, if onLongPress is set, StopLongPress is chained onto
 * onUp and onExit and OnLongPress is scheduled 0.3 seconds later. An up or exit before then
 * cancels the long press and removes both chained handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListener : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler,IPointerDownHandler,IPointerUpHandler,IPointerClickHandler,IDropHandler
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onEnter;
    public VoidDelegate onExit;
    public VoidDelegate onDown;
    public VoidDelegate onUp;
    public VoidDelegate onClick;
    public VoidDelegate onDrop;
    public VoidDelegate onLongPress;

    #region 
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null)
        {
            onEnter(gameObject);
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null)
        {
            onExit(gameObject);
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        StartLongPress();
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
        {
            onUp(gameObject);
        }
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
    public void OnDrop(PointerEventData eventData)
    {
        if (onDrop != null)
        {
            onDrop(gameObject);
        }
    }
    #endregion
    void StartLongPress()
    {
        if(onLongPress != null)
        {
            onUp += StopLongPress;
            onExit += StopLongPress;
            // Invoke and CancelInvoke find OnLongPress by its name string, so renaming that method
            // breaks the long press.
            Invoke("OnLongPress", 0.3f);
        }
    }
    void OnLongPress()
    {
        if(onLongPress != null)
        {
            onLongPress(gameObject);
        }
    }
    void StopLongPress(GameObject go)
    {
        // Unhooks from both delegates on the first up or exit, whichever comes first.
        onUp -= StopLongPress;
        onExit -= StopLongPress;
        CancelInvoke("OnLongPress");
    }

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }
}
