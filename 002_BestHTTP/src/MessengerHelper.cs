/*
 * Survives scene loads, clears Messenger.IsClean on Awake and lets Messenger clean up when
 * disabled.
 */
using UnityEngine;

public sealed class MessengerHelper : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Messenger.IsClean = false;        
    }

    public void OnDisable()
    {
        Messenger.Cleanup();    //清理和回调收集器相关的所有事件，在关闭程序时调用
    }
}
