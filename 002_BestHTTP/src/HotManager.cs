/*
 * Handles hot updates of asset bundles by comparing three md5 manifests: the one built into
 * Resources, the local one saved under persistentDataPath, and the one downloaded from the server.
 * DownloadCurMD5 fetches the server manifest, HandleUpdateTip sizes the difference for the prompt,
 * and StartDownloadResource downloads the changed files one after another and then saves the
 * server manifest as the local one. NeedByPersistentDataWhenLoad lists the files whose downloaded
 * copy overrides the built-in one. StartLoad refreshes the manifests and that list, then resets
 * atlases, the loader, languages and config. The manifest fields are shared state, so
 * _updateMD5Info has to run before any comparison.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using BestHTTP;
using LitJson;
using System.Text;


public class HotManager : Singleton<HotManager>
{
	private bool _loadSuccess;

	public bool LoadSuccess
	{
		get { return _loadSuccess; }
		set { _loadSuccess = value; }
	}

	//服务器上的md5信息
	private string _netMD5InfoStr;

	private HotVersionMD5Info _netMD5Info;

	public HotVersionMD5Info NetMD5Info
	{
		get { return _netMD5Info; }
	}

	//本地的md5信息
	private HotVersionMD5Info _localMD5Info;

	public HotVersionMD5Info LocalMD5Info
	{
		get { return _localMD5Info; }
	}

	//自带资源中的md5信息
	private HotVersionMD5Info _resourceMD5Info;

	public HotVersionMD5Info ResourceMD5Info
	{
		get { return _resourceMD5Info; }
	}

	//已经下载下来需要优先加载的资源
	private List<string> _needLoadCatchs = new List<string>();

	/// <summary>
	/// Local-manifest paths, filled by NeedByPersistentDataWhenLoad, whose downloaded bundle should
	/// be used instead of the built-in one.
	/// </summary>
	public List<string> NeedLoadCatchs
	{
		get { return _needLoadCatchs; }
	}

	//需要更新下载的列表，一开始下载时会得到
	private List<HotFileMD5Info> _needDownloadInfos;

	//全部下载回调
	Action<DownloadInfo> _downloadOneCallback;

	Action<bool, bool> _downloadOverCallback;

	int _downloadIndex;

	DownloadInfo _curDownloadInfo;

	public DownloadInfo CurDownloadInfo
	{
		get { return _curDownloadInfo; }
	}

	public override void Init()
	{
		base.Init();
		LoadSuccess = false;
	}

	public override void None()
	{
		base.None();

		StartLoad();
	}

	public bool NeedLoadCatch(string path)
	{
		for (int i = 0; i < _needLoadCatchs.Count; i++)
		{
			// Matches by substring, ignoring case, so a short path such as a folder name matches
			// any listed entry that contains it.
			if (_needLoadCatchs[i].ToLower().Contains(path.ToLower()))
			{
				return true;
			}
		}

		return false;
	}

	Action<bool, byte[]> _downloadCurMD5Callback;

	public DownloadInfo DownloadCurMD5(Action<bool, byte[]> callback)
	{
		_downloadCurMD5Callback = callback;

		return Singleton<ResourcesManager>.Instance.ResourceDownloader.StartDownload(TextUtil.VersionUpdateTxt1,"Bundles/" + LanteBex_Bootstrap.PlatformType + "/md5.txt", 0, DownloadCurMD5Callback, false);
	}

	public void DownloadCurMD5Callback(bool result, byte[] datas)
	{
		if (!result)
		{
			Debug.LogError("下载失败");
			if (_downloadCurMD5Callback != null)
			{
				// A failed download still reports true, with null data, so the caller carries on
				// and _netMD5Info keeps its previous value.
				_downloadCurMD5Callback(true,null);
			}

			return;
		}

		_netMD5InfoStr = Encoding.Default.GetString(datas);
		_netMD5Info = GetHotVersionMD5Info(_netMD5InfoStr);

		if (_downloadCurMD5Callback != null)
		{
			_downloadCurMD5Callback(result, datas);
		}
	}

	private DownloadInfo _downloadNext()
	{
		// _downloadIndex starts at -1, so the first call fetches item 0. Past the last item, the
		// update is finalized and the over callback gets (true, false); with an empty list this
		// happens at once and returns whatever _curDownloadInfo already held.
		_downloadIndex++;
		if (_needDownloadInfos.Count > _downloadIndex)
		{
			_curDownloadInfo = Singleton<ResourcesManager>.Instance.ResourceDownloader.StartDownload(_needDownloadInfos[_downloadIndex].path, "Bundles/" + LanteBex_Bootstrap.PlatformType + "/" + _needDownloadInfos[_downloadIndex].path, _needDownloadInfos[_downloadIndex].size, _downloadCallback, true);
		}
		else
		{
			// The server manifest is saved only after every file succeeds, so an interrupted
			// update keeps the old local manifest and the remaining files still show as different
			// next time.
			ToolUtils.CreateTxt(Application.persistentDataPath + "/Bundles/" + LanteBex_Bootstrap.PlatformType + "/resources/md5.txt",_netMD5InfoStr);
			_updateMD5Info();
			NeedByPersistentDataWhenLoad();
			_downloadOverCallback(true, false);
		}
		return _curDownloadInfo;
	}

	private void _downloadCallback(bool result, byte[] datas)
	{
		// On failure the one-file callback still fires, but the chain stops: no further file is
		// fetched and the over callback is not called.
		if (!result)
		{
			Debug.LogError("下载失败");
			_downloadOneCallback(_curDownloadInfo);
			return;
		}

		// Fraction of files finished: after index 2 of 8 files it is 3/8 = 0.375.
		_curDownloadInfo.Progress2 = (_downloadIndex + 1) / (float)_needDownloadInfos.Count;
		_downloadOneCallback(_curDownloadInfo);
		
		_downloadNext();
	}

	//收到更新消息时处理，弹框的处理
	public bool HandleUpdateTip(out double size, bool newClient = false)
	{
		// Returns false when nothing differs. Otherwise size is the total in MB rounded to one
		// decimal; for example, 3,670,016 bytes gives 3.5.
		size = 0;
		_updateMD5Info();

		_needDownloadInfos = DifferentMD5Info(_netMD5Info, _localMD5Info);

		if (_needDownloadInfos.Count <= 0)
		{
			return false;
		}

		int _totalSize = 0;
		for (int i = 0; i < _needDownloadInfos.Count; i++)
		{
			_totalSize += _needDownloadInfos[i].size;
		}

		size = Math.Round((_totalSize / 1024f/1024f), 1);

		return true;
	}

	//开始下载资源
	public DownloadInfo StartDownloadResource(Action<DownloadInfo> downloadOneCallback, Action<bool, bool> downloadOverCallback)
	{
		_updateMD5Info();

		_needDownloadInfos = DifferentMD5Info(_netMD5Info, _localMD5Info);
		
		_downloadOneCallback = downloadOneCallback;
		_downloadOverCallback = downloadOverCallback;
		
		// Starting at -1 makes the increment in _downloadNext begin at index 0.
		_downloadIndex = -1;
		return _downloadNext();
	}

	public void NeedByPersistentDataWhenLoad()
	{
		if (_localMD5Info != null)
		{
			_needLoadCatchs.Clear();
			foreach (var item in _localMD5Info.lst)
			{
				// Acts only when the local manifest's version is above the built-in one. A path is
				// listed when the built-in manifest lacks it or has a different md5 for it.
				if (_localMD5Info != null && VersionUtil.GetVersionValue(_localMD5Info.versionInfo.version) > VersionUtil.GetVersionValue(_resourceMD5Info.versionInfo.version))
				{
					if (!_resourceMD5Info.lst.ContainsKey(item.Value.path) || !_resourceMD5Info.lst[item.Value.path].md5.Equals(item.Value.md5))
					{
						_needLoadCatchs.Add(item.Value.path);
					}
				}
			}
		}
	}

	//更新下载相关
	public List<HotFileMD5Info> DifferentMD5Info(HotVersionMD5Info netInfo, HotVersionMD5Info localInfo)
	{
		List<HotFileMD5Info> list = new List<HotFileMD5Info>();

		if (netInfo == null)
		{
			return list;
		}

		HotFileMD5Info middleDLL = null;

		// A file is skipped when the local manifest has the same md5 under its key; a new or
		// changed file is kept only if its path resolves inside the platform's resources folder.
		foreach (var item in netInfo.lst)
		{
			if (localInfo != null && localInfo.lst.ContainsKey(item.Key) && localInfo.lst[item.Key].md5.Equals(item.Value.md5))
			{
				continue;
			}

			if (!_isInsideBundleFolder(item.Value.path))
			{
				Debug.LogError("资源路径无效: " + item.Value.path);
				continue;
			}

			// Paths containing Assembly-CSharp.dll are held back. They are dropped on iPhone and
			// on platforms other than Android; on Android the last one seen is appended after all
			// other files.
			if (item.Value.path.Contains("Assembly-CSharp.dll"))
			{
				if (Application.platform == RuntimePlatform.IPhonePlayer)
				{
					middleDLL = null;
					continue;
				}
				middleDLL = item.Value;
				continue;
				//dll特殊处理
			}
			
			list.Add(item.Value);
		}
		
		if (middleDLL != null && LanteBex_Bootstrap.PlatformType == Define.PlatformType.Android)
		{
			list.Add(middleDLL);
		}

		return list;
	}

	private static bool _isInsideBundleFolder(string relativePath)
	{
		// Rooted paths are rejected, and so are paths that climb out of baseDir: for example, ../x
		// resolves above baseDir and fails the StartsWith check.
		if (string.IsNullOrEmpty(relativePath) || Path.IsPathRooted(relativePath))
		{
			return false;
		}

		try
		{
			string baseDir = Path.GetFullPath(Path.Combine(Application.persistentDataPath, "Bundles/" + LanteBex_Bootstrap.PlatformType + "/resources/"));
			string fullPath = Path.GetFullPath(Path.Combine(baseDir, relativePath));
			return fullPath.StartsWith(baseDir, StringComparison.Ordinal);
		}
		catch (Exception)
		{
			// Any exception from resolving the path, such as one caused by invalid characters,
			// counts as outside the folder.
			return false;
		}
	}

	public HotVersionMD5Info GetHotVersionMD5Info(string str)
	{
		// After carriage returns are stripped, the first non-empty line is JSON for the version
		// info and each later line is JSON for one file entry, keyed by its path. If no lines
		// remain, versionInfo stays null and the list stays empty.
		string[] strs = str.Replace("\r", string.Empty).Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

		HotVersionMD5Info theInfo = new HotVersionMD5Info();
		if (strs == null || strs.Length <= 0)
		{
			return theInfo;
		}

		HotVersionGlobalInfo versionInfo = JsonMapper.ToObject<HotVersionGlobalInfo>(strs[0]);
		theInfo.versionInfo = versionInfo;
		


		for (int i = 1; i < strs.Length; i++)
		{
			HotFileMD5Info md5Info = JsonMapper.ToObject<HotFileMD5Info>(strs[i]);

			// Dictionary.Add throws if the same path appears twice.
			theInfo.lst.Add(md5Info.path, md5Info);
		}

		return theInfo;
	}

	public void _updateMD5Info()
	{
		
		// Without a built-in md5 resource nothing is refreshed, and all manifests keep their
		// previous values.
		var info = Resources.Load("md5");
		if (info == null)
		{
			return;
		}

		string _theStr = Resources.Load("md5").ToString();
		_resourceMD5Info = GetHotVersionMD5Info(_theStr);

		//如果资源管理器为空，等近HotManager Start
		if (Singleton<ResourcesManager>.Instance.ResourceLoader == null)
		{
			return;
		}

		var tempObj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadTxt("md5.txt", true, true);
		if (tempObj != null)
		{
			_localMD5Info = GetHotVersionMD5Info(tempObj.ToString());
		}

		// When the built-in version is equal to or higher than the local one, the built-in
		// manifest replaces the local one, so files downloaded for an older version stop counting
		// as newer.
		if (_localMD5Info != null && _resourceMD5Info != null && VersionUtil.BiggerVersion(_resourceMD5Info.versionInfo.version, _localMD5Info.versionInfo.version, false))
		{
			_localMD5Info = _resourceMD5Info;
		}
	}

	public bool NeedLoadCatchByMD5Info(string path)
	{
		if (_localMD5Info == null || _resourceMD5Info == null)
		{
			return false;
		}

		// A path is reported only while the local version is newer: true when the built-in
		// manifest lacks the path or its entry does not compare equal.
		if (VersionUtil.GetVersionValue(_localMD5Info.versionInfo.version) > VersionUtil.GetVersionValue(_resourceMD5Info.versionInfo.version))
		{
			//比较资源包中（记得是文件名）
			if (_localMD5Info.lst.ContainsKey(path))
			{
				if (!_resourceMD5Info.lst.ContainsKey(path))
				{
					return true;
				}

				if (!_localMD5Info.lst[path].Equals(_resourceMD5Info.lst[path]))
				{
					return true;
				}
			}
		}

		return false;
	}

	public void StartLoad0()
	{
		_updateMD5Info();


		NeedByPersistentDataWhenLoad();
	}

	public void StartLoad(Action callback = null)
	{
		StartLoad0();

		// LoadSuccess is set before the loaders below run.
		Singleton<HotManager>.Instance.LoadSuccess = true;

		//清除图集
		Singleton<ResourcesManager>.Instance.ResourceLoader.SpriteAtlasLoader.ClearSpriteAtlass();

		Singleton<ResourcesManager>.Instance.ResourceLoader.InitLoad();

		//语言加载
		Singleton<LanguageResManager>.Instance.LoadLanguage();

		//资源配置文件加载
		Singleton<HotManager>.Instance.LoadDefaultResource();

		if (callback != null)
		{
			callback();
		}
	}

	//读取初始资源包中的配置表
	public void LoadDefaultResource()
	{
		// Replaces GameConfigInfo.Instance with a freshly parsed copy and initializes it.
		GameConfigInfo.Instance = JsonMapper.ToObject<GameConfigInfo>(Singleton<ResourcesManager>.Instance.ResourceLoader.LoadTxt("GameConfigInfo", true, false));
        GameConfigInfo.Instance.Init();

        //通用的字体包加载
        for (int i = 0; i < Singleton<HotManager>.Instance.NeedLoadCatchs.Count; i++)
		{
			// Override entries under fonts/ or language/ are preloaded through the font loader
			// with the .unity3d extension removed.
			if (Singleton<HotManager>.Instance.NeedLoadCatchs[i].Contains("fonts/") || Singleton<HotManager>.Instance.NeedLoadCatchs[i].Contains("language/"))
			{
				Singleton<ResourcesManager>.Instance.ResourceLoader.FontLoader.Load(Singleton<HotManager>.Instance.NeedLoadCatchs[i].Replace(".unity3d", string.Empty), true, false);
			}
		}
	}


	
}
