/*
 * Downloads a file from a URL, reports the result through a callback, and can save the bytes under
 * the app's persistent data folder. ResourceDownloader puts the CDN address in front of a relative
 * path and passes the URL to DownloadHelper. DownloadHelper splits the URL into a directory and a
 * file name, then starts a WWWDownloader game object. WWWDownloader runs a WWW request in a
 * coroutine, checks progress every frame and destroys itself once it reports. DownloadHelper then
 * writes the bytes to disk if asked and passes the result on, while a DownloadInfo record holds
 * progress and outcome for callers to poll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using BestHTTP;

/// <summary>
/// Each instance runs one download on its own game object and destroys that object when End
/// reports, so a new download needs a new instance from Create.
/// </summary>
public class WWWDownloader : MonoBehaviour
{
	/// <summary>
	/// Copied from the WWW request every frame while a download is running, and once more in End.
	/// </summary>
	public float Progress;
	/// <summary>
	/// Seconds since Progress last changed, used to detect a stalled download.
	/// </summary>
	private float _timing;
	
	private bool _using;
	private string _path;
	private string _savePath;
	private Action<bool, byte[]> _callback;
	
	private WWW www;
	public static WWWDownloader Create()
	{
		GameObject gameObject = new GameObject("WWWDownloader");
		WWWDownloader wwwDownloader = gameObject.AddComponent<WWWDownloader>();
		wwwDownloader.Init();
		return wwwDownloader;
	}
	
	public void Init()
	{

	}
	void Update()
	{
		if(_using)
		{
			// The counter restarts whenever progress moves and grows by the frame time while it
			// stays still, so after more than 5 seconds with no change the download ends as a
			// failure.
			_timing = (www.progress != Progress) ? 0.0f : _timing + Time.deltaTime;
			Progress = www.progress;
			if(_timing > 5.0f)
			{
				End(false, null);
			}
		}
	}
	
	/// <summary>
	/// Stores the callback and starts the Load coroutine; _using turns on the stall check in
	/// Update.
	/// </summary>
	public void StartDownloader(string path, string savePath, Action<bool, byte[]> callback)
	{
		this._path = path;
		this._savePath = savePath;
		this._callback = callback;
		this._using = true;
		this._timing = 0.0f;
		StartCoroutine(Load());
	}
	
	/// <summary>
	/// A second request path through BestHTTP, whose completion goes to OnFinish.
	/// </summary>
	private void LoadNew()
	{
		HTTPRequest request = new HTTPRequest(new Uri(_path), OnFinish);
        request.Send();

        request.OnProgress = OnProgress;

        request.OnUploadProgress = OnUploadProgress;
	}

	void OnProgress (HTTPRequest originalRequest, long downloaded, long downloadLength)
    {
		UnityEngine.Debug.LogError("已经下载量 1 ： " + downloaded);
		UnityEngine.Debug.LogError("已经下载量 2 ： " + downloadLength);
	}

	void OnUploadProgress (HTTPRequest originalRequest, long uploaded, long uploadLength)
    {
		UnityEngine.Debug.LogError("已经下载量 3 ： " + uploaded);
		UnityEngine.Debug.LogError("已经下载量 4 ： " + uploadLength);
	}

	/// <summary>
	/// A null or unsuccessful response, or an empty body, is reported as failure; only a non-empty
	/// body is passed on as success.
	/// </summary>
	void OnFinish(HTTPRequest originalRequest, HTTPResponse response)
	{
		if(response == null || !response.IsSuccess)
		{
			End(false, null);
			return;
		}
		if(response.Data == null || response.Data.Length == 0)
		{
			End(false, null);
			return;
		}
		End(true, response.Data);
	}
	
	/// <summary>
	/// After the WWW request finishes, an empty error string counts as success and the received
	/// bytes are passed on; any error ends with failure and logs the URL.
	/// </summary>
	IEnumerator Load()
	{	
		www = new WWW(_path);
		yield return www;
		if(!www.isDone)
		{
			yield return www;
		}
		if(www.isDone && string.IsNullOrEmpty(www.error))
		{
			byte[] bytes = www.bytes;
			End(true, bytes);
		}
		else if(www.isDone && !string.IsNullOrEmpty(www.error))
		{
			End(false, null);
			Debug.LogError("error : " + _path);
		}
	}
	
	/// <summary>
	/// Turns off the stall check before calling the callback, then destroys the game object,
	/// immediately when in the editor outside play mode and through Destroy otherwise.
	/// </summary>
	public void End(bool success, byte[] bytes)
	{
		Progress = www.progress;
		_using = false;
		if(_callback != null)
		{
			_callback(success, bytes);
		}
		if(Application.isEditor && !Application.isPlaying)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}

/// <summary>
/// Runs a single download at a time: each StartDownload replaces the URL, callback and DownloadInfo
/// held by the helper.
/// </summary>
public class DownloadHelper
{
	private string _url;
	private string _directoryPath;
	private string _directoryPathNoVersion;
	private string _fileName;
	private string _version;
	
	/// <summary>
	/// Set once a downloaded Assembly-CSharp.dll has been written to the Android files folder.
	/// </summary>
	public static bool NeedRestart = false;
	private bool _using;
	
	private HTTPRequest _request;
	
	private Action<bool, byte[]> _downloadCallback;
	public Action<bool, byte[]> DownloadCallback
	{
		get{return _downloadCallback;}
		set{_downloadCallback = value;}
	}
	
	
	private DownloadInfo _downloadInfo;
	
	private WWWDownloader wwwDownloader;
	public bool Using
	{
		get{return _using;}
	}
	
	private bool _startDownload;

	public void Init()
	{
		

	}
	
	void _threadStart()
	{
    }
	
	
	/// <summary>
	/// Copies the downloader's progress into the current DownloadInfo; it is called every frame by
	/// ResourceDownloader.Update.
	/// </summary>
	public void Update()
	{
		if(_downloadInfo != null)
		{
			_downloadInfo.Progress = GetProgress();
		}
	}
	
	public void End()
	{
	}
	
	public float GetProgress()
	{
		if(wwwDownloader != null)
		{
			return wwwDownloader.Progress;
		}
		return 0.0f;
	}
	
	/// <summary>
	/// An empty URL with a callback reports failure right away and returns null; in every other
	/// case it returns the DownloadInfo that the download will fill in.
	/// </summary>
	public DownloadInfo StartDownload(string title, string url, int size, Action<bool, byte[]> downloadCallback, bool save = true)
	{
		_downloadInfo = new DownloadInfo();
		_downloadInfo.Downloading = true;
		_downloadInfo.Title = title;
		_downloadInfo.NeetSave = save;
		_downloadInfo.Size = size;
		if(string.IsNullOrEmpty(url) && downloadCallback != null)
		{
			downloadCallback.Invoke(false, null);
			return null;
		}
		_url = url;
		DownloadCallback = downloadCallback;
		// Removing the CDN prefix leaves the relative path, for example a/b/c.bundle, which splits
		// into the file name c.bundle and the directory a/b (length 12 minus 8 minus 1 gives 3
		// characters).
		string path = _url.Replace(GameConfigInfo.Instance.CDNIp(), string.Empty);
		string[] strs = path.Split('/');
		_fileName = strs[strs.Length - 1];
		_directoryPath = path.Substring(0, path.Length - _fileName.Length - 1);
		_directoryPathNoVersion = _directoryPath;
		wwwDownloader = WWWDownloader.Create();
		wwwDownloader.StartDownloader(_url, GetPersistentGlobalPath(), _downloadFinish);

		return _downloadInfo;
	}
	
	void _startDownloadddd()
	{
		try
		{
            _using = true;
			_startDownload = false;

            _request = new HTTPRequest(new Uri(_url), OnRequestFinished);

			_request.OnProgress = OnProgress;

			_request.OnUploadProgress = OnUploadProgress;

			_request.UploadProgressChanged =  true;

			_request.Send();
        }
		catch(System.Exception e)
		{
			if(DownloadCallback != null)
			{
				DownloadCallback(false, null);
			}
		}
	}

	/// <summary>
	/// On failure it disposes the request and marks the DownloadInfo as failed; on success it
	/// creates the folder, writes the file and then marks it as done.
	/// </summary>
	void OnRequestFinished(HTTPRequest request, HTTPResponse response)
	{
		RENMERIODebuger.LogError("OnRequestFinished");
		
		_using = false;
		if(response.Data == null || response.Data.Length <= 0 || !response.IsSuccess)
		{
			try
			{
				if(_request != null)
				{
					_request.Dispose();
					_request = null;
				}
			}
			catch(System.Exception e)
			{
				
			}
			_downloadInfo.Finish = true;
			_downloadInfo.Success = false;
			_downloadInfo.Progress = 0;
			_downloadInfo.Downloading = false;
			RENMERIODebuger.LogError("下载失败");
			if (DownloadCallback != null)
			{
				DownloadCallback(false, null);
			}
			return;
		}
		
		

		RENMERIODebuger.LogError(response.Data.Length);

        if (!Directory.Exists(GetPersistentDirectory()))
			Directory.CreateDirectory(GetPersistentDirectory());

        WritePersisResource(GetPersistentGlobalPath(), response.Data);

		
        _downloadInfo.Finish = true;
		_downloadInfo.Success = true;
		_downloadInfo.Progress = 1;
		_downloadInfo.Downloading = false;
		
		_request.Dispose();
		_request = null;
		
		if (DownloadCallback != null)
		{
			DownloadCallback(true, response.Data);
		}
	}

	

	/// <summary>
	/// Marks the DownloadInfo as finished and, only if saving was asked for, writes a successful
	/// result to the persistent path before calling the user's callback.
	/// </summary>
	private void _downloadFinish(bool success, byte[] bytes)
	{
		_downloadInfo.Finish = true;
		_downloadInfo.Success = success;
		_downloadInfo.Progress = 1;
		_downloadInfo.Downloading = false;
		
		if(success && _downloadInfo.NeetSave)
		{
			if(!Directory.Exists(GetPersistentDirectory()))
				Directory.CreateDirectory(GetPersistentDirectory());
			WritePersisResource(GetPersistentGlobalPath(), bytes);
		}
		if (DownloadCallback != null)
		{
			DownloadCallback(success, bytes);
		}
		
	}

	void OnProgress(HTTPRequest originalRequest, long downloaded, long downloadLength)
    {
		RENMERIODebuger.LogError(downloaded);
		RENMERIODebuger.LogError(downloadLength);

	}

	void OnUploadProgress(HTTPRequest originalRequest, long uploaded, long uploadLength)
    {
		RENMERIODebuger.LogError(uploaded);
		RENMERIODebuger.LogError(uploadLength);

	}
	
	/// <summary>
	/// Outside the editor, a path containing Assembly-CSharp.dll is written to the Android app's
	/// files folder instead of the given path; on other platforms, and for all other files, the
	/// bytes go straight to the given path.
	/// </summary>
	public void WritePersisResource(string path, byte[] bytes)
	{
		if(path.Contains("Assembly-CSharp.dll") && !Application.isEditor)
		{
			if( Application.platform == RuntimePlatform.Android)
            {
                Messenger.Broadcast(MSG_UI.MSG_UI_WRITE_DLL.ToString());

                
                Debug.LogError("datapath datapath : " + Application.dataPath);
                string packageName = Application.identifier;

                // Built from the application identifier, which is the package name on Android.
                string path1 = "/data/data/" + packageName + "/files/";

				SaveBytes(path1, "Assembly-CSharp.dll", bytes);
				NeedRestart = true;
                SaveBytes(path1, "Assembly-CSharp.dll", bytes);
                NeedRestart = true;
            }
            else
            {
				File.WriteAllBytes(path, bytes);
			}
		}
		else
		{
			 File.WriteAllBytes(path, bytes);
		}
	}
	
	/// <summary>
	/// Creates the folder if needed, deletes any existing file with that name, then writes all the
	/// bytes to a new file.
	/// </summary>
	private void SaveBytes(string path, string filename, byte[] bytes)
	{
		Directory.CreateDirectory(path);
		FileInfo fileInfo = new FileInfo(path + filename);
		if (fileInfo.Exists)
		{
			fileInfo.Delete();
		}
		FileStream stream = fileInfo.Create();
		stream.Write(bytes, 0, bytes.Length);
		stream.Close();
		stream.Dispose();
	}
	
	public string GetPersistentDirectory()
    {
		string path = Application.persistentDataPath + "/" + _directoryPathNoVersion;
		return path;
	}
	
	/// <summary>
	/// For the example a/b/c.bundle this gives persistentDataPath/a/b/c.bundle, so a saved file
	/// keeps the same folder layout as on the CDN.
	/// </summary>
	public string GetPersistentGlobalPath()
	{
		string path = Application.persistentDataPath + "/" + _directoryPathNoVersion + "/" + _fileName;
		return path;
	}
	
}

/// <summary>
/// Shared progress record that DownloadHelper updates and callers poll; NeetSave decides whether a
/// successful download is written to disk.
/// </summary>
public class DownloadInfo
{
	public bool Downloading;
	public string Title;
	public float Progress;
	public bool Finish;
	public bool Success;
	public float Size;
	public float Progress2;
	public bool NeetSave = true;

}

public class ResourceDownloader
{
	private DownloadHelper _downloadHelper;
	public void Init()
	{
		_downloadHelper = new DownloadHelper();
		_downloadHelper.Init();
	}
	
	public void Update()
	{
		if(_downloadHelper != null)
		{
			_downloadHelper.Update();
		}
	}
	
	public void End()
	{
		_downloadHelper.End();
		_downloadHelper = null;
	}
	
	/// <summary>
	/// Puts the CDN prefix in front of the path, and DownloadHelper removes it again to rebuild the
	/// local folder path; Init must run first, or _downloadHelper is null.
	/// </summary>
	public DownloadInfo StartDownload(string title, string path, int length, Action<bool, byte[]> callback, bool save = true)
	{
		string url = GameConfigInfo.Instance.CDNIp() + path;
		return _downloadHelper.StartDownload(title, url, length, (success, bytes) =>
		{
			callback(success, bytes);
		}, save);
	}
	
}
