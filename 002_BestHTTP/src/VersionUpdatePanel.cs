/*
 * Drives the hot-update screen. Opening creates the per-platform bundle folder and downloads the
 * version list, then StepSecond decides whether to skip, ask the player or start downloading
 * resources through HotManager. Per-file callbacks move the bar forward and add to a running byte
 * total, which Update turns into a speed reading once per interval while _showLoadSpeed is set. On
 * success it loads the resources, rebuilds the GameConfig object and tells LoginUI that download
 * and load are over. Failures offer retry or quit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 版本更新界面
/// </summary>
public class VersionUpdatePanel : UISinglePanel
{
    public Image ProgressImage;
    public Text TitleTxt;
    public Text PercentTxt;

    /// <summary>
    /// Seconds between speed readings. The kb/s label divides by 1024 only, so it matches a true
    /// per-second rate at 1.
    /// </summary>
    private float _updatePinLv = 1.0f;
    private DownloadInfo _downloadInfo;
    private List<VersionFileInfo> _needInfos;//需要更新的文件列表
    private VersionFileInfo _curInfo;

    /// <summary>
    /// Time since the speed display started and the time of the next reading; _nextTiming moves
    /// forward one interval per reading.
    /// </summary>
    float _timing;
    float _nextTiming;

    private bool _showLoadSpeed;//是否提示下载速度，下载资源显示


    #region 下载速度相关

    /// <summary>
    /// Sum of the sizes of files already finished, added in _downloadOneCallback.
    /// </summary>
    private float _curDownloadSize;//当前整个下载量
    /// <summary>
    /// Total at the previous reading; the difference from the current total is what the speed label
    /// shows.
    /// </summary>
    private float _oldDownloadSize;//上一次下载量

    #endregion


    public override void Init() {
        base.Init();
    }

    /// <summary>
    /// 界面打开事件
    /// </summary>
    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);

        _needInfos = new List<VersionFileInfo>();
        // The path is persistentDataPath, then /Bundles/, then the platform name and a trailing
        // slash.
        string downPath = Application.persistentDataPath + "/Bundles/" + LanteBex_Bootstrap.PlatformType.ToString() + "/";
        //创建保存文件的文件夹
        if (!Directory.Exists(downPath))
        {
            Directory.CreateDirectory(downPath);
        }

        UpdateProgress(0, "下载配置文件");
        _showLoadSpeed = false;
        // The result comes back through OnUpdateVersionCallback.
        _downloadInfo = Singleton<VersionUpdateManagerr>.Instance.DownloadVersionUpdateList(OnUpdateVersionCallback);
        _timing = 0f;
        _nextTiming = _updatePinLv;
        _oldDownloadSize = 0f;
    }

    //监听
    public override void AddListener() {
        base.AddListener();
        Messenger.AddListener(MSG_UI.MSG_UI_WRITE_DLL.ToString(), OnWriteDll);
    }

    //取消监听
    public override void ReleaseListener() {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_UI.MSG_UI_WRITE_DLL.ToString(), OnWriteDll);
    }

    public override void Update() {
        base.Update();

        // Speed is measured only from the moment StepSecond starts a download until OnWriteDll
        // runs.
        if (!_showLoadSpeed)
            return;

        _timing += Time.deltaTime;

        if (_nextTiming <= _timing) {
            _downloadInfo = Singleton<HotManager>.Instance.CurDownloadInfo;
            if (_downloadInfo == null)
                return;

            // Current total = progress of the active file times its size, plus the finished files.
            // Example: 0.5 of 100000 plus 300000 gives 350000; with 247600 at the previous reading
            // the label shows 100kb/s.
            float size = _downloadInfo.Progress * _downloadInfo.Size + _curDownloadSize;
            TitleTxt.text = Math.Round((size - _oldDownloadSize) / 1024.0f, 1) + "kb/s";

            // Moving forward by the interval instead of resetting to _timing keeps the readings on
            // a fixed schedule.
            _nextTiming += _updatePinLv;
            _oldDownloadSize = (int)size;
        }
    }


    private void UpdateProgress(float progress, string title)
    {
        ProgressImage.fillAmount = progress;
        // Example: progress 0.256 shows 25%, because the value is truncated.
        PercentTxt.text = (int)(progress * 100.0f) + "%";
        // An empty title leaves the current text, such as the speed reading, in place.
        if (!string.IsNullOrEmpty(title))
        {
            TitleTxt.text = title;
        }
    }

    /// <summary>
    /// 下载远端版本比较文件的回调
    /// </summary>
    private void OnUpdateVersionCallback(bool success, System.Object obj) {
        if (!success) {
            // OK asks for the version list again with this same callback, so retries can repeat;
            // Exit quits the application.
            TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.DownloadVersionTxtError, TextUtil.OK, TextUtil.Exit, () => {
                _downloadInfo = Singleton<VersionUpdateManagerr>.Instance.DownloadVersionUpdateList(OnUpdateVersionCallback);
            }, () => {
                Application.Quit();
            });
            return;
        }
        UpdateProgress(1, "下载配置文件成功");
        // StepSecond runs after a half-second delay.
        TimerManager.Instance.Excute(0.5f, StepSecond);        
    }

    public void StepSecond() {
        if (UnitySingleton<LanteBex_Bootstrap>.Instance.UseLocalResource) {
            // Local resources skip all downloading and go straight to completion.
            _downloadOverCallback(true, true);
            return;
        }

        // 判断有没有更新配置文件，有则infoVersion为true
        bool infoVersion = false;
        if (Singleton<HotManager>.Instance.NetMD5Info != null &&
            VersionUtil.BiggerVersion(GameConfigInfo.Instance.Version, Singleton<HotManager>.Instance.NetMD5Info.versionInfo.version, true)) {
            // When the net MD5 info exists and BiggerVersion holds, equal version values mark
            // infoVersion. Any other value skips downloading and finishes.
            if (VersionUtil.GetVersionValue(GameConfigInfo.Instance.Version).Equals(VersionUtil.GetVersionValue(Singleton<HotManager>.Instance.NetMD5Info.versionInfo.version))) {
                infoVersion = true;
            }
            else {
                _downloadOverCallback(true, true);
                return;
            }
        }

        UpdateProgress(0, string.Empty);
        _showLoadSpeed = true;
        _curDownloadSize = 0f;
        bool _isNeedHotUpdate = false;
        double hotUpdateSize = 0d;
        // HandleUpdateTip decides whether to prompt and outputs the size shown in the prompt.
        _isNeedHotUpdate = Singleton<HotManager>.Instance.HandleUpdateTip(out hotUpdateSize, infoVersion);

        // When a prompt is needed, the download starts only after the player presses OK, and Exit
        // quits. Otherwise it starts at once.
        if (_isNeedHotUpdate) {
            TooltipUI.Instance.OpenOKCancelTooltip(string.Format(TextUtil.HotUpdateTxt.ToString(), hotUpdateSize), TextUtil.OK, TextUtil.Exit,
                 () => {
                     _downloadInfo = Singleton<HotManager>.Instance.StartDownloadResource(_downloadOneCallback, _downloadOverCallback);
                 }, () => {
                     Application.Quit();
                 });
        }
        else {
            _downloadInfo = Singleton<HotManager>.Instance.StartDownloadResource(_downloadOneCallback, _downloadOverCallback);
        }
    }


    /// <summary>
    /// 下载过程单个文件下载完毕后的回调，易于设置下载进度条
    /// </summary>
    private void _downloadOneCallback(DownloadInfo downinfo) {
        // The bar uses Progress2, and the file size is added to the running total that the speed
        // reading uses.
        if (downinfo.Success) {
            UpdateProgress(downinfo.Progress2, string.Empty);
            _curDownloadSize += downinfo.Size;
        }
        else {
            // Both buttons run StepSecond again, which repeats the version check and the download
            // start.
            TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.DownloadResourceError, TextUtil.OK, TextUtil.Cancel, StepSecond, () => {
                StepSecond();
            });
        }
    }

    /// <summary>
    /// 下载过程处理中心哦
    /// </summary>
    private void _downloadOverCallback(bool success, bool newClient = false) {
        if (success) {
            _downloadComplete(newClient);
        }
        else {
            Debug.LogError("下载失败");
            TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.DownloadResourceError, TextUtil.Retry, TextUtil.Exit, StepSecond, () => {
                Application.Quit();
            });
        }
    }

    /// <summary>
    /// 下载处理完毕，接下来就是将下载资源加载到内存当中
    /// 加载完所有内容才是真正的下载过程完毕
    /// </summary>
    private void _downloadComplete(bool newClient = false) {
        TitleTxt.text = "所有下载启动完毕";
        // The restart prompt is shown when the flag is set, but the load below starts without
        // waiting for it.
        if (DownloadHelper.NeedRestart) {
            TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, LanguageConfig.Get("B1482"), LanguageConfig.Get("B1481"), () => {
                PlatformSdk.DoRestart();
                DownloadHelper.NeedRestart = false;
            });
        }

        Singleton<HotManager>.Instance.StartLoad(_startLoadOver);

        // Any existing GameConfig object is destroyed and a fresh one is made from the prefab.
        // "(Clone)" is removed from its name so later lookups by name still match.
        var gameConfigGO = GameObject.Find("GameConfig");
        if (gameConfigGO.GetComponent<GameConfig>() != null)
            Destroy(gameConfigGO.gameObject);
        var gameInitGo = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/GameInit/GameConfig");
        if (gameInitGo != null) {
            GameObject temp = Instantiate(gameInitGo);
            temp.name = temp.name.Replace("(Clone)", string.Empty);
        }
    }

    /// <summary>
    /// startLoad加载内容完毕
    /// </summary>
    private void _startLoadOver() {
        //存储下载的资源版本
        if (_curInfo != null) {
            // The resource version is saved only when _curInfo is set.
            PlayerPrefs.SetString("ResourceVersion", _curInfo.Version);
            Messenger.Broadcast(MSG_UI.MSG_UI_UPDATE_VERSION_INFO.ToString());
        }

        // The flag is set before LoginUI is notified; the cast needs _baseUI to be a LoginUI.
        Singleton<ProxyLogin>.Instance.DownloadAndLoadResourceOver = true;
        (_baseUI as LoginUI).OnDownloadAndLoadResourceOver();

        ProxyAnnoucement p = Singleton<ProxyAnnoucement>.Instance;
        p.GetAnnoucementList();

        IAPManager.Instance.Refresh();
    }


    private void OnWriteDll() {
        // The unzipping phase shows a full bar and stops the speed updates.
        UpdateProgress(1, "正在解压(当前不消耗流量)");
        _showLoadSpeed = false;
    }
}
