/*
 * Pools keyed by a type parameter, with typed spawn by ID and unspawn.
 */
using UnityEngine;

public interface IPoolManager
{
    bool AddPool<T>(IPool pool);
    bool RemovePool<T>();
    IPool GetPool<T>();
    T Spawn<T>(string ID);
    void UnSpawn<T>(IPoolObject poolObject);
}
