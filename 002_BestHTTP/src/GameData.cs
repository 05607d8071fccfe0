using UnityEngine;

/// <summary>
/// 玩家数据
/// </summary>

public class GameData
{
    /// <summary>
    /// Device id of the owner; Load only accepts a saved file whose key matches this device.
    /// </summary>
    public string key;
    /// <summary>
    /// 玩家名
    /// </summary>
    public string PlayerName;
    /// <summary>
    /// 背景音量
    /// </summary>
    public float MusicVolume;
    /// <summary>
    /// Defaults used when no save file exists or the saved key does not match.
    /// </summary>
    public GameData()
    {
        PlayerName = "Player";
        MusicVolume = 0.6f;

    }
}
