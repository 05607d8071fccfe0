/*
 * Base MonoBehaviour for scene game objects; it fulfils IPoolObject with empty pool hooks, and its
 * virtual OnClick returns false unless a subclass overrides it.
 */
using UnityEngine;

/// <summary>
/// 游戏内的所有游戏物体的基类（方便挂在组件）
/// </summary>
public class GameElement : MonoBehaviour, IPoolObject
{
    public string name { get; set; }

    public POOLOBJ_TYPE PoolType { get; set; }
    public void OnSpawn()
    {

    }

    public void OnUnSpawn()
    {

    }

    public void OnClear()
    {

    }

    /// <summary>
    /// 点击场景中的游戏元素时有效（触发也会调用）
    /// </summary>
    public virtual bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        return false;
    }
    public void OnTouch(uint playerId)
    {

    }

    public void OnClick(uint playerId)
    {

    }

    public void OnHold(uint playerId)
    {

    }
}
