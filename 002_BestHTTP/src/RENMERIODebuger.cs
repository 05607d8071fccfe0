/*
 * Wraps Unity's Debug logging so every call is dropped unless the LanteBex_Bootstrap singleton's
 * EnableLog is true. Log with a colour wraps the text in rich-text tags, e.g. "cyan" gives
 * <color=cyan>msg</color>, and LogALNOZO is Log in cyan.
 */
using UnityEngine;

/// <summary>
/// 原生C#输出，不继承MonoBehaviour
/// </summary>
public static class RENMERIODebuger
{
    public static void Log(object message, string color = "")
    {
        if (UnitySingleton<LanteBex_Bootstrap>.Instance.EnableLog)
        {
            if (string.IsNullOrEmpty(color))
                Debug.Log(message);
            else
                Debug.Log("<color=" + color + ">" + message.ToString() + "</color>");            
        }
    }

    public static void LogWarning(object message)
    {
        if (UnitySingleton<LanteBex_Bootstrap>.Instance.EnableLog)
            Debug.LogWarning(message);
    }

    public static void LogError(object message)
    {
        if (UnitySingleton<LanteBex_Bootstrap>.Instance.EnableLog)
            Debug.LogError(message);
    }

    public static void LogALNOZO(object message)
    {
        Log(message, "cyan");
    }
}
