/*
 * Edits a working copy of the quality, audio, language and assist settings loaded from
 * QualitySettingManager. Init loads that copy and sets every toggle from it. Each toggle handler
 * writes its choice back into the copy, except the language toggles, which only set
 * currentLanguage. SetUI calls JudeChangeMessage and SaveSetMessaage when closing, and the OK and
 * cancel buttons here save or restore before closing SetUI.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 系统设置面板
/// </summary>
public class SystemSetPanel : UISinglePanel
{
    /// <summary>
    /// This working copy is changed by the handlers and is stored only by SaveSetMessaage.
    /// </summary>
    private QualitySettingData _qualitySettingData;
    /// <summary>
    /// Holds the pending language choice: 0 simplified Chinese, 1 traditional Chinese, 2 English,
    /// matching the toggle handlers.
    /// </summary>
    private int currentLanguage;
    public Toggle[] ConfigurationOptions;
    public Toggle[] SyncOptions;
    public Toggle[] MusicOptions;
    public Toggle[] SoundOption;
    public Toggle HDRToggle;
    public Toggle AntiToggle;
    public Toggle ChiToggle;
    public Toggle TraToggle;
    public Toggle EngToggle;
    public Toggle FuZhuToggle;
   
    public override void AddListener()
    {
        base.AddListener();
        // Refreshes the assist toggle from the working copy whenever a SAVE_QUALITY_SETTING
        // message arrives.
        Messenger.AddListener(MSG_UI.SAVE_QUALITY_SETTING.ToString(), UpdateFuZhuDisplay);
    }
    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_UI.SAVE_QUALITY_SETTING.ToString(), UpdateFuZhuDisplay);
    }
    private void Awake()
    {
    }

    // UI初始化
    public override void Init()
    {
        base.Init();
        _qualitySettingData = QualitySettingManager.Instance.Load();
        currentLanguage = _qualitySettingData.Language;
        InitChoice();
    }

    public void InitChoice(){
        // Stored values are used as array indexes, so each must fall within its toggle array's
        // length.
        ConfigurationOptions[_qualitySettingData.PictureConfig].isOn = true;//画质配置
        SyncOptions[_qualitySettingData.FrameLimit].isOn = true;//自同步
        HDRToggle.isOn = _qualitySettingData.HDR;  //HDR
        // On iPad the HDR toggle still shows the stored value, but it is disabled so the player
        // cannot change it.
        HDRToggle.enabled = GameConfig.Instance.PhoneType == Define.PhoneType.iPad ? false : true;
        AntiToggle.isOn = _qualitySettingData.Anti;  //抗锯齿

        MusicOptions[_qualitySettingData.MusicLevel].isOn = true;  //背景音乐
        SoundOption[_qualitySettingData.SoundLevel].isOn = true;   //音效音量
        // Any language value other than 0 or 1 falls back to the English toggle.
        if (_qualitySettingData.Language == 0){
            ChiToggle.isOn = true;
        }else if(_qualitySettingData.Language == 1){
            TraToggle.isOn = true;
        }else{
            EngToggle.isOn = true;
        }
        FuZhuToggle.isOn = _qualitySettingData.FuZhu; //辅助技能
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }
    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    public void UpdateFuZhuDisplay()
    {
        if (_qualitySettingData != null)
        {
            FuZhuToggle.isOn = _qualitySettingData.FuZhu;
        }
    }

    #region 画质信息设置

    public void OnChangConfigure(bool onPress)//画质配置选择
    {
        // Scans the whole group and keeps the last index that is on, so the value follows the
        // selected toggle rather than the one that fired.
        for (int i = 0; i < ConfigurationOptions.Length; i++)
        {
            if (ConfigurationOptions[i].isOn)
            {
                _qualitySettingData.PictureConfig = i;
                
            }
        }
    }
    public void OnChangeFPS(bool onPress)//自同步选择
    {
        for (int i = 0; i < SyncOptions.Length; i++)
        {
            if (SyncOptions[i].isOn)
            {
                _qualitySettingData.FrameLimit = i;
            }
        }
    }
    public void OnChangeHDR(bool press){　//HDR开关
        if (HDRToggle.isOn)
        {
            _qualitySettingData.HDR = true;
        }
        else
        {
            _qualitySettingData.HDR = false;
        }
    }
    public void OnChangeAnti(bool press)
    {
        if (AntiToggle.isOn)
        {
            _qualitySettingData.Anti = true;
        }
        else
        {
            _qualitySettingData.Anti = false;
        }
    }

    public void OnChangeMusic(bool onPress) //背景音乐
    {
        for (int i = 0; i < MusicOptions.Length; i++)
        {
            if (MusicOptions[i].isOn)
            {
                _qualitySettingData.MusicLevel = i;
            }
        }
    }
    public void OnChangeSound(bool onPress)//音效声音
    {
        for (int i = 0; i < SoundOption.Length; i++)
        {
            if (SoundOption[i].isOn)
            {
                _qualitySettingData.SoundLevel = i;
            }
        }
    }
    public void OnChangeFuZhu(bool press){
        if (FuZhuToggle.isOn)
        {
            _qualitySettingData.FuZhu = true;
        }
        else
        {
            _qualitySettingData.FuZhu = false;
        }
    }
    #endregion

    #region 语言设置
    public void ChineseToggle(bool isChange)
    {
        // Switching a toggle off does nothing here; the newly selected toggle's own handler sets
        // the value.
        if (ChiToggle.isOn)//简体中文toggle
        {
            currentLanguage = 0;
        }
    }
    public void TradChineseToggle(bool isChange)
    {
        if (TraToggle.isOn)//繁体中文toggle
        {
            currentLanguage = 1;
        }
    }
    public void EnglishToggle(bool isChange)
    {
        if (EngToggle.isOn)//英文toggle
        {
            currentLanguage = 2;
        }
    }
    #endregion

    public bool JudeChangeMessage()
    {
        // Compares the working copy with ProxyUser's QualitySettingData through Equals. A pending
        // language choice lives in currentLanguage and is not part of this comparison.
        if (!_qualitySettingData.Equals(Singleton<ProxyUser>.Instance.QualitySettingData))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public void SaveSetMessaage()
    {
        // A language change needs confirmation. Confirming stores the language, saves and calls
        // ApplicationQuit, while cancelling saves nothing at all, other edits included.
        if (currentLanguage != Singleton<ProxyUser>.Instance.QualitySettingData.Language)
        {
            TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.I2LanguageTip2, TextUtil.OK, TextUtil.Cancel, () =>
            {
                _qualitySettingData.Language = currentLanguage;
                QualitySettingManager.Instance.Save(_qualitySettingData);
                Singleton<ProxyLanguage>.Instance.ApplicationQuit();
            }
            );
        }
        else
        {
            QualitySettingManager.Instance.Save(_qualitySettingData);
        }
    }

    //确定按钮
    public void Invoke_OKBtn()
    {
        // SetUI is closed as soon as SaveSetMessaage returns, without waiting for an answer to the
        // language confirmation.
        SaveSetMessaage();
        Singleton<UIManager>.Instance.CloseUI(UIType.SetUI);
    }
    //取消按钮
    public void Invoke_CancleBtn()
    {
        // Uses the same Set() call as SetUI's discard path, and leaves the working copy itself
        // unchanged.
        Singleton<ProxyUser>.Instance.QualitySettingData.Set();
        Singleton<UIManager>.Instance.CloseUI(UIType.SetUI);
    }
}
