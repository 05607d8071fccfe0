/*
 * Lazily created singleton whose DownloadMD5 fetches the platform's md5 manifest through the
 * resource downloader and hands the result and bytes to the caller's callback.
 */
using System;
using UnityEngine;

public class MD5Center
{
	private static MD5Center _instance;
	public static MD5Center Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new MD5Center();
			}
			return _instance;
		}
	}

	//更新前先去获取最新的md5文件，所以改成了由服务器下载的方式
	public void DownloadMD5(Action<bool, byte[]> callback)
	{
		Singleton<ResourcesManager>.Instance.ResourceDownloader.StartDownload("下载md5文件", "Bundles/" + LanteBex_Bootstrap.PlatformType + "/md5.txt", 0, callback, true);
	}

}
