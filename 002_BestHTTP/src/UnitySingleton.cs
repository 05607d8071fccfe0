/*
 * Instance resolves lazily on first read and caches in the static _instance, one per closed type
 * T; a destroyed Unity instance compares equal to null, so the next read searches again.
 */
using UnityEngine;

/// <summary>
/// 组件单例：优先取场景中已有的实例，没有时新建一个挂着该组件的 GameObject，并跨场景保留。
/// </summary>
public abstract class UnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    _instance = go.AddComponent<T>();
                    DontDestroyOnLoad(go);
                }
            }
            return _instance;
        }
    }
}
