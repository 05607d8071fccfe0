using UnityEngine;

/// <summary>
/// Listeners added by AddListener are meant to be removed with ReleaseListener.
/// </summary>
public interface IProxy
{
    /// <summary>
    /// 添加事件监听
    /// </summary>
    void AddListener();
    /// <summary>
    /// 释放事件监听
    /// </summary>
    void ReleaseListener();
}
