/*
 * Maps each pooled type to its IPool and forwards spawn and recycle calls to it. When no pool is
 * registered for the type, it logs an error and returns false, null or default.
 */
using System.Collections.Generic;
public class PoolManager : Singleton<PoolManager>, IPoolManager
{
    Dictionary<string, IPool> m_PoolDic = new Dictionary<string, IPool>();

    public PoolManager() { }

    /// <summary>
    /// 增加一个对象池
    /// </summary>
    public bool AddPool<T>(IPool pool)
    {
        // Keys use the short type name without its namespace, so two types with the same name
        // share one slot and the second AddPool returns false.
        string typeName = typeof(T).Name;
        if (m_PoolDic.ContainsKey(typeName))
        {
            RENMERIODebuger.LogError(string.Format("已经存在类型为{0}的对象池了", typeName));
            return false;
        }
        m_PoolDic.Add(typeName, pool);
        return true;
    }
    /// <summary>
    /// 移除一个对象池
    /// </summary>
    public bool RemovePool<T>()
    {
        string typeName = typeof(T).Name;
        bool b = m_PoolDic.Remove(typeName);
        if (!b)
        {
            RENMERIODebuger.LogError(string.Format("不存在类型为{0}的对象池", typeName));
        }
        return b;
    }
    /// <summary>
    /// 获取一个对象池
    /// </summary>
    public IPool GetPool<T>()
    {
        string typeName = typeof(T).Name;
        IPool pool = null;
        if (!m_PoolDic.TryGetValue(typeName, out pool))
        {
            RENMERIODebuger.LogError(string.Format("不存在类型为{0}的对象池", typeName));
        }
        return pool;
    }
    /// <summary>
    /// 从对象池获取一个对象,有则返回，没有再创建
    /// </summary>
    public T Spawn<T>(string ID)
    {
        string typeName = typeof(T).Name;
        IPool pool = null;
        if (!m_PoolDic.TryGetValue(typeName, out pool))
        {
            RENMERIODebuger.LogError(string.Format("不存在类型为{0}的对象池", typeName));
            return default(T);
        }
        // The double cast through object lets any pool result be converted to T; a pooled object
        // of another type throws InvalidCastException here.
        return (T)(object)(pool.Spawn(ID));
    }
    /// <summary>
    /// 将对象回收
    /// </summary>
    public void UnSpawn<T>(IPoolObject poolObject)
    {
        string typeName = typeof(T).Name;
        IPool pool = null;
        if (!m_PoolDic.TryGetValue(typeName, out pool))
        {
            RENMERIODebuger.LogError(string.Format("不存在类型为{0}的对象池", typeName));
            return;
        }

        // The object goes to the pool registered for T, whatever its own runtime type is.
        pool.UnSpawn(poolObject);
    }
}
