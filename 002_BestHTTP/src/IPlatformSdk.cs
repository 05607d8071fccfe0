using UnityEngine;

/// <summary>
/// These calls go to native platform features: restart, photo album and camera.
/// </summary>
public interface IPlatformSdk
{
    void DoRestart();
    /// <summary>
    /// 打开相册
    /// </summary>
    void OpenAlbum();
    /// <summary>
    /// 拍照
    /// </summary>
    void OpenPhoto();
}
