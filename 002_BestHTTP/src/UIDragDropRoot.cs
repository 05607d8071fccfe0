/*
 * Moves a dragged UI object under the pointer. The enabled instance registers itself as the static
 * root. While the static dragObj is set, each Update places dragObj at the mouse position
 * converted into this RectTransform's local space and reports it to the object's IDragItem.
 * Releasing the left button ends the drag, destroys dragObj and clears the cached camera and
 * component, so the next drag looks them up again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIDragDropRoot : MonoBehaviour
{
    public static Transform root;
    public static GameObject dragObj;

    Camera _camera;
    IDragItem _dragObj;

    void OnEnable()
    {
        root = transform;
    }

    void OnDisable()
    {
        // Only clears root if no other instance has since registered itself.
        if (root == transform)
        {
            root = null;
        }
    }

    void Update()
    {
        if (root != null && dragObj != null)
        {
            if (_camera == null)
            {
                _camera = GetComponentInParent<Canvas>().worldCamera;
            }

            if (_dragObj == null)
            {
                _dragObj = dragObj.GetComponent<IDragItem>();
            }

            if (_dragObj == null)
            {
                RENMERIODebuger.LogError("请实现 IDragObject 接口");
            }

            #region 

            if (Input.GetMouseButton(0))
            {
                Vector2 localPoint;
                var uiTransform = dragObj.GetComponent<RectTransform>();
                Vector2 screenPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, screenPoint, _camera, out localPoint))
                {
                    uiTransform.anchoredPosition = localPoint;
                }
                if(_dragObj != null)
                {
                    _dragObj.OnDrag(screenPoint);
                }
            }
            else
            {
                if(_dragObj != null)
                {
                    _dragObj.OnEndDrag();
                    ToolUtils.DestroyMyself(dragObj);
                    dragObj = null;

                    _camera = null;
                    _dragObj = null;
                }

            }
            #endregion
        }
    }
}
