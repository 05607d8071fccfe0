/*
 * Decides at the start of each drag whether the gesture moves this item or scrolls its parent
 * list. OnBeginDrag compares the pointer's travel with Type and, when the item may drag, notifies
 * its IDragItem. Otherwise it forwards the begin, drag and end events to the ScrollRect found
 * above it and to a PageView on that ScrollRect, so the list keeps scrolling. IsDrag blocks clicks
 * while a drag is under way.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIDragItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    public enum UIDragDir
    {
        None,
        Vertical,
        Horizontal,
    }
    public UIDragDir Type;
    protected ScrollRect _scrollRect;
    protected PageView _pageView;
    protected bool _allowDrag;
    protected IDragItem _dragObj;

    protected bool _dragEnable = true;
    private bool _isDrag;
    public bool IsDrag
    {
        get { return _isDrag; }
        set { _isDrag = value; }
    }

    public void SetDragEnable(bool val)
    {
        _dragEnable = val;
    }

    void Awake()
    {
        if (_scrollRect == null)
        {
            _scrollRect = transform.GetComponentInParent<ScrollRect>();
            if (_pageView == null && _scrollRect != null)
            {
                _pageView = _scrollRect.GetComponent<PageView>();
            }
        }

        if (_dragObj == null)
        {
            _dragObj = transform.GetComponent<IDragItem>();
        }
    }

    #region implementation8 IBeginDragHandler
    public void OnBeginDrag(PointerEventData eventData)
    {
        IsDrag = true;
        // None always lets the item drag; Vertical with travel (10, 30) passes because 10 < 30,
        // while (30, 10) goes to the scroll rect, and equal travel never passes.
        _allowDrag = Type == UIDragDir.None;
        Vector2 dir = eventData.position - eventData.pressPosition;
        if (Type == UIDragDir.Vertical)
        {
            if (Mathf.Abs(dir.x) < Mathf.Abs(dir.y))
            {
                _allowDrag = true;
            }
        }
        else if (Type == UIDragDir.Horizontal)
        {
            if (Mathf.Abs(dir.y) < Mathf.Abs(dir.x))
            {
                _allowDrag = true;
            }
        }
        // SetDragEnable(false) overrides the direction test and sends every drag to the parent
        // list.
        _allowDrag = _dragEnable && _allowDrag;
        if (_allowDrag)
        {
            if (_dragObj != null)
            {
                _dragObj.OnBeginDrag();
            }
        }
        else
        {
            if (_scrollRect != null)
            {
                _scrollRect.OnBeginDrag(eventData);
            }
            if (_pageView != null)
            {
                _pageView.OnBeginDrag(eventData);
            }
        }
    }
    #endregion

    #region implementation IDragHandler interface
    public void OnDrag(PointerEventData eventData)
    {
        // Only the ScrollRect receives drag moves; the PageView gets just begin and end.
        if (!_allowDrag && _scrollRect != null)
        {
            _scrollRect.OnDrag(eventData);
        }
    }
    #endregion

    #region implementation IENdDragHandler interface
    public void OnEndDrag(PointerEventData eventData)
    {
        IsDrag = false;
        if (!_allowDrag)
        {
            if (_scrollRect != null)
            {
                _scrollRect.OnEndDrag(eventData);
            }
            if (_pageView != null)
            {
                _pageView.OnEndDrag(eventData);
            }
        }
    }
    #endregion

    protected void OnDisable()
    {
        // Resets the flag so a drag cut short by disabling does not block later clicks.
        IsDrag = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (IsDrag) { return; }

        if (_dragObj != null)
        {
            _dragObj.OnClick();
        }
    }
}
