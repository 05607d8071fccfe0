/*
 * Owns one downloader and one loader, creates both in Init, ticks them each frame and forwards
 * battle enter and leave events to the loader.
 */
using UnityEngine;

/// <summary>
/// 管理所有下载，卸载，加载，卸载工作.
/// </summary>
public class ResourcesManager : Singleton<ResourcesManager>
{
    private ResourceDownloader _resourceDownloader;
    private ResourceLoader _resourceLoader;

    public ResourceDownloader ResourceDownloader
    {
        get => _resourceDownloader;
    }

    public ResourceLoader ResourceLoader
    {
        get => _resourceLoader;
    }

    public override void Init()
    {
        base.Init();
        _resourceDownloader = new ResourceDownloader();
        _resourceDownloader.Init();
        _resourceLoader = new ResourceLoader();
        _resourceLoader.Init();
    }

    /// <summary>
    /// Only the downloader is ended, and its reference is kept, so Update goes on ticking it.
    /// </summary>
    public void End()
    {
        _resourceDownloader.End();
    }

    public override void Update()
    {
        base.Update();
        // The loader is ticked without a null check, so Update must not run before Init.
        _resourceLoader.Update();
         
        if (_resourceDownloader != null)
        {
            _resourceDownloader.Update();
        }
    }

    public void OnEnterBattle()
    {
        this.ResourceLoader.OnEnterBattle();
    }

    public void OnRemoveBattle()
    {
        this.ResourceLoader.OnRemoveBattle();
    }
}
