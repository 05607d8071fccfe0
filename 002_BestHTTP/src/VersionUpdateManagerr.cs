/*
 * Fetches the version file list through HotManager and reports the result to one stored callback.
 * When LanteBex_Bootstrap's UseLocalResource is set, the download is skipped and the callback
 * hears success with no data before the method returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class VersionUpdateManagerr : Singleton<VersionUpdateManagerr>
{
    private Action<bool, object> _downloadCallback;
    
    private List<VersionFileInfo> _allVersionFileInfos = new List<VersionFileInfo>();
    //对比出来需要跟新的文件列表
    private List<VersionFileInfo> _needUpdateVersionFileInfos = new List<VersionFileInfo>();
    
    public List<VersionFileInfo> MaybeNeedUpdateVersionFileInfos
    {
        get
        {
            return _needUpdateVersionFileInfos;
        }
    }

    /// <summary>
    /// Runs from the Singleton base constructor; the lists are field initializers and already exist
    /// here.
    /// </summary>
    public override void Init()
    {
        base.Init();
        _allVersionFileInfos.Clear();
        _needUpdateVersionFileInfos.Clear();
    }
    
    /// <summary>
    /// 下载所有的更新文件列表
    /// </summary>
    public DownloadInfo DownloadVersionUpdateList(Action<bool, object> callback)
    {
        // Only one callback is held, so a second call before completion replaces the first.
        _downloadCallback = callback;

        if (LanteBex_Bootstrap.Instance.UseLocalResource)
        {
            GetVersionTxtCallback (true, null);
            // Callers get a null DownloadInfo in local-resource mode.
            return null;
        }
       // 下载Md5表
        DownloadInfo  downloadInfo = Singleton<HotManager>.Instance.DownloadCurMD5(GetVersionTxtCallback);

        return downloadInfo;
    }

    /// <summary>
    /// 文件更新列表下载完成回调
    /// </summary>
    private void GetVersionTxtCallback(bool success, byte[] obj)
    {
        if (_downloadCallback != null)
        {
            _downloadCallback(success,obj);
            // Cleared so a later completion cannot invoke the same callback again.
            _downloadCallback = null;
        }
    }
}
