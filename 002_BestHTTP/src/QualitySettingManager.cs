using LitJson;
using UnityEngine;

/// <summary>
/// 画质/声音/语言设置的保存与读取. The settings live in PlayerPrefs under "QualitySettingData" as
/// JSON; loading or saving also applies them.
/// </summary>
public class QualitySettingManager : Singleton<QualitySettingManager>
{
    /// <summary>
    /// Values of QualitySettingData.Language; LanguageResManager reads 0 as cn, 1 as tw, 2 as en.
    /// </summary>
    public enum Lauguage
    {
        ZH_CN = 0,
        ZH_HK = 1,
    }

    private const string SaveKey = "QualitySettingData";

    /// <summary>
    /// A new copy each call: the saved settings, or the defaults when none are saved.
    /// </summary>
    public QualitySettingData Load()
    {
        QualitySettingData data = null;
        if (PlayerPrefs.HasKey(SaveKey))
        {
            data = JsonMapper.ToObject<QualitySettingData>(PlayerPrefs.GetString(SaveKey));
        }
        if (data == null)
        {
            data = new QualitySettingData();
        }
        data.Set();
        return data;
    }

    /// <summary>
    /// Stores the settings, makes a copy of them the player's current settings, applies them and
    /// announces SAVE_QUALITY_SETTING.
    /// </summary>
    public void Save(QualitySettingData data)
    {
        string json = JsonMapper.ToJson(data);
        PlayerPrefs.SetString(SaveKey, json);
        PlayerPrefs.Save();
        Singleton<ProxyUser>.Instance.QualitySettingData = JsonMapper.ToObject<QualitySettingData>(json);
        Singleton<ProxyUser>.Instance.QualitySettingData.Set();
        Messenger.Broadcast(MSG_UI.SAVE_QUALITY_SETTING.ToString());
    }
}

/// <summary>
/// The settings edited in SystemSetPanel. The int levels index its toggle rows: PictureConfig and
/// FrameLimit 0 is the lowest (FrameLimit 0 is 30 fps, 1 is 60), MusicLevel and SoundLevel 0 is
/// full volume, 1 half, 2 off.
/// </summary>
public class QualitySettingData
{
    public int Language;
    public int PictureConfig;
    public int FrameLimit;
    public bool HDR;
    public bool Anti;
    public int MusicLevel;
    public int SoundLevel;
    /// <summary>
    /// 辅助 (recommended-move hints in battle), on for new players.
    /// </summary>
    public bool FuZhu = true;

    public void Set()
    {
        Application.targetFrameRate = FrameLimit == 0 ? 30 : 60;
        Singleton<AudioManager>.Instance.SetMusicVolume(Mathf.Clamp01(1f - MusicLevel / 2f));
        Singleton<AudioManager>.Instance.SetSoundVolume(Mathf.Clamp01(1f - SoundLevel / 2f));
    }

    public bool Equals(QualitySettingData other)
    {
        return other != null && Language == other.Language && PictureConfig == other.PictureConfig
            && FrameLimit == other.FrameLimit && HDR == other.HDR && Anti == other.Anti
            && MusicLevel == other.MusicLevel && SoundLevel == other.SoundLevel && FuZhu == other.FuZhu;
    }
}
