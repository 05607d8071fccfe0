using UnityEngine;

/// <summary>
/// OnClick covers a press that never becomes a completed drag; OnDrag receives a screen-space
/// point.
/// </summary>
public interface IDragItem
{
    /// <summary>
    /// 开始拖拽
    /// </summary>
    void OnBeginDrag();

    /// <summary>
    /// 拖拽位置
    /// </summary>
    void OnDrag(Vector2 screenPoint);

    /// <summary>
    /// 拖拽结束
    /// </summary>
    void OnEndDrag();

    /// <summary>
    /// 直接点击(没拖拽完成)
    /// </summary>
    void OnClick();
}
