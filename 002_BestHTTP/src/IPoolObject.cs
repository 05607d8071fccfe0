using UnityEngine;

/// <summary>
/// The lower-case name property matches UnityEngine.Object.name, so a MonoBehaviour implementer
/// already provides it.
/// </summary>
public interface IPoolObject
{
    /// <summary>
    /// 设置poolObject名字用
    /// </summary>
    string name
    {
        get;
        set;
    }
    /// <summary>
    /// 获取对象的类型
    /// </summary>
    POOLOBJ_TYPE PoolType
    {
        get;
        set;
    }
    /// <summary>
    /// 将PoolObject从pool取出时，激活回调
    /// </summary>
    void OnSpawn();
    /// <summary>
    /// 将PoolObject回收时，弃用回调
    /// </summary>
    void OnUnSpawn();
    void OnClear();
    /// <summary>
    /// 点选处理
    /// </summary>
    /// <param name="reallyClick">是否真实点选(用于处理多触点点中地块用)</param>
    /// <param name="playerId">点选对象的id</param>
    /// <returns></returns>
    bool OnClick(bool reallyClick = true, uint playerId = 0u);

    /// <summary>
    /// 按下时调用(在release中调用onclick)
    /// </summary>
    /// <param name="playerId"></param>
    void OnTouch(uint playerId);

    /// <summary>
    /// A call with only a uint binds here. OnClick() with no arguments binds to the
    /// optional-parameter overload above.
    /// </summary>
    void OnClick(uint playerId);

    void OnHold(uint playerId);
}
