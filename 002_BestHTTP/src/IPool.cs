/*
 * Pool of objects spawned by name and returned, with init, clear and destroy-all.
 */
using UnityEngine;

public interface IPool
{
    IPoolObject Spawn(string name);
    void UnSpawn(IPoolObject poolObject);
    void Init(object objVal);
    void Clear();
    void DestroyAll();
}
