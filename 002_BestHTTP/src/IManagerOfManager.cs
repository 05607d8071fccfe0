/*
 * Registry of managers keyed by type, where add and remove report success.
 */
using UnityEngine;

public interface IManagerOfManager
{
    bool AddManager<T>(IManager manager)where T: IManager;
    bool RemoveManager<T>() where T : IManager;
    T GetManager<T>() where T : IManager;
}
