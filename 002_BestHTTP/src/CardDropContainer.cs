/*
 * Tracks whether the pointer is dragging between OnBeginDrag and OnEndDrag. The click handler
 * returns early while that flag is set and otherwise does nothing more.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CardDropContainer : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IPointerClickHandler
{

    protected bool _isDrag;

    #region IBeginDragHandler, IEndDragHandler, IPointerClickHandler implementation

    public void OnBeginDrag(PointerEventData eventData)
    {
        _isDrag = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        _isDrag = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (_isDrag)
        {
            return;
        }
    }

    #endregion

}
