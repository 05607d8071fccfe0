using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class Loader
{
	protected List<AssetBundle> _hasLoadABs = new List<AssetBundle>();
	protected List<string> _hasLoadABPaths = new List<string>();
	public virtual void Init()
	{
		_hasLoadABs.Clear();
		_hasLoadABPaths.Clear();
	}
	
	public virtual void InitLoad()
	{
	}
	
	public virtual Object Load(string path, bool canResource = true, bool forcePersis = false)
	{
		return null;
	}
	
	public virtual string LoadString(string path, bool canResource = true, bool forcePersis = false)
	{
		return null;
	}
	
	public byte[] LoadPersisResource(string path)
	{
		byte[] data = null;
		try
		{
			data = File.ReadAllBytes(path);
		}
		catch { }
		return data;
	}
	
	public bool NeedLoadPersis(string path)
	{
		return true;
	}
	
	public virtual void Update()
	{
		while(_hasLoadABPaths.Count > 0)
		{
			AssetBundle needUnloadAB = _hasLoadABs[0];
			needUnloadAB.Unload(false);
			_hasLoadABs.RemoveAt(0);
			_hasLoadABPaths.RemoveAt(0);
		}
	}
	
	public void AddAssetBundle(AssetBundle ab, string path)
	{
		if(ab == null)
		{
			return;
		}
		if(!_hasLoadABPaths.Contains(path))
		{
			_hasLoadABPaths.Add(path);
			_hasLoadABs.Add(ab);
		}
		else
		{
			_hasLoadABs[_hasLoadABPaths.IndexOf(path)] = ab;
		}
	}
	
	public AssetBundle GetAssetBundle(string path)
	{
		if(_hasLoadABPaths.Contains(path))
		{
			for(int count = 0; count < _hasLoadABPaths.Count; count++)
			{
				if(_hasLoadABPaths[count].Equals(path))
				{
					return _hasLoadABs[count];
				}
			}	
			
		}
		return null;
	}
	
	public virtual void OnEnterBattle()
	{
	}
	
	public virtual void OnRemoveBattle()
	{
	}

}

public partial class XmlLoader : Loader
{
}

public class GameObjectLoader : Loader
{
	public override Object Load(string path, bool canResource = true, bool forcePersis = false)
	{
		Object obj = null;
		string name = string.Empty;
#if UNITY_EDITOR
        if (RENMERIOTestWindow.Instance.useEditor_Pefab)
        {
            obj = Resources.Load(path);
            return obj;
        }
#endif
        if (!LanteBex_Bootstrap.Instance.UseLocalResource && (HotManager.Instance.NeedLoadCatch("resources/" + path + ".unity3d") || forcePersis))
		{
			string[] strs = path.Split('/');
			string newPath = string.Empty;
			if(strs != null && strs.Length > 0)
			{
				name = strs[strs.Length - 1];
				for(int i = 0; i < strs.Length; i++)
				{
					if(i != strs.Length - 1)
					{
						newPath += strs[i] + "/";
					}
					else
					{
						newPath += strs[i].ToLower();
					}
				}
			}
			else
			{
				newPath = path;
			}
			string url = "Bundles/" + LanteBex_Bootstrap.PlatformType + "/resources/" + newPath.ToLower();
			string persisPath = (Application.persistentDataPath + "/" + url).ToString();
			if (NeedLoadPersis(url))
			{
				persisPath = persisPath.Replace("\r", string.Empty).Replace("\n", string.Empty) + ".unity3d";
				AssetBundle hasAB = GetAssetBundle(persisPath);
				if(hasAB == null && File.Exists(persisPath))
				{
					hasAB = AssetBundle.LoadFromFile(persisPath);
				}
				if(hasAB != null && hasAB.GetAllAssetNames().Length > 0)
				{
					for (int i = 0; i < hasAB.GetAllAssetNames().Length; i++)
					{
						string allname = hasAB.GetAllAssetNames()[i];
						if (allname.Contains(".prefab"))
						{
							obj = hasAB.LoadAsset(name);
							break;
						}
					}
					AddAssetBundle(hasAB, persisPath);
				}
			}
		}
		if(obj == null && canResource)
		{
			obj = Resources.Load(path);
		}
		return obj;
	}
	

	
	public override void Update()
	{
		base.Update();
	}
}

public class SceneLoader : Loader
{
	private string str = string.Empty;
	public override Object Load(string path, bool canResource = true, bool forcePersis = false)
	{
		Object obj = null;
		string name = string.Empty;
		if ((!GameConfig.Instance.ForceReadLocalScene && HotManager.Instance.NeedLoadCatch("resources/" + path + ".unity3d") && !LanteBex_Bootstrap.Instance.UseLocalResource) || forcePersis)
		{
			string[] strs = path.Split('/');
			string newPath = string.Empty;
			if(strs != null && strs.Length > 0)
			{
				name = strs[strs.Length - 1];
				for(int i = 0; i < strs.Length; i++)
				{
					if(i != strs.Length - 1)
					{
						newPath += strs[i] + "/";
					}
					else
					{
						newPath += strs[i].ToLower();
					}
				}
			}
			else
			{
				newPath = path;
			}
			string url = "Bundles/" + LanteBex_Bootstrap.PlatformType + "/resources/" + newPath;
			string persisPath = (Application.persistentDataPath + "/" + url).ToString();
			if (NeedLoadPersis(url))
			{
				persisPath = persisPath.Replace("\r", string.Empty).Replace("\n", string.Empty) + ".unity3d";
				AssetBundle hasAB = GetAssetBundle(persisPath);
				if(hasAB == null && File.Exists(persisPath))
				{
					hasAB = AssetBundle.LoadFromFile(persisPath);
				}
				if(hasAB != null)
				{
					obj = hasAB;
					AddAssetBundle(hasAB, persisPath);
				}
			}
		}
		return obj;
	}
}

public class OtherLoader : Loader
{
	private string str = string.Empty;
	public override Object Load(string path, bool canResource = true, bool forcePersis = false)
	{
		Object obj = null;
		if ((!LanteBex_Bootstrap.Instance.UseLocalResource && HotManager.Instance.NeedLoadCatch("resources/" + path + ".unity3d")) || forcePersis)
		{
			string[] strs = path.Split('/');
			string newPath = string.Empty;
			if(strs != null && strs.Length > 0)
			{
				for(int i = 0; i < strs.Length; i++)
				{
					if(i != strs.Length - 1)
					{
						newPath += strs[i] + "/";
					}
					else
					{
						newPath += strs[i].ToLower();
					}
				}
			}
			else
			{
				newPath = path;
			}
			string url = "Bundles/" + LanteBex_Bootstrap.PlatformType + "/resources/" + newPath.ToLower();
			string persisPath = (Application.persistentDataPath + "/" + url).ToString();
			{
				persisPath = persisPath.Replace("\r", string.Empty).Replace("\n", string.Empty) + ".unity3d";
				AssetBundle hasAB = GetAssetBundle(persisPath);
				if(hasAB == null && File.Exists(persisPath))
				{
					hasAB = AssetBundle.LoadFromFile(persisPath);
				}
				if(hasAB != null)
				{
					obj = hasAB;
					AddAssetBundle(hasAB, persisPath);
				}
			}
		}
		if(obj == null && canResource)
		{
			obj = Resources.Load(path.Replace(".txt",string.Empty));
		}
		return obj;
	}
}

public partial class TxtLoader : Loader
{
	private string str = string.Empty;
	public string LoadString_(string path, bool canResource = true, bool forcePersis = false)
	{
		string obj = null;
		if ((!LanteBex_Bootstrap.Instance.UseLocalResource && HotManager.Instance.NeedLoadCatch(path.ToLower() + ".unity3d")) || forcePersis)
		{
			string[] strs = path.Split('/');
			string newPath = string.Empty;
			if(strs != null && strs.Length > 0)
			{
				for(int i = 0; i < strs.Length; i++)
				{
					if(i != strs.Length - 1)
					{
						newPath += strs[i] + "/";
					}
					else
					{
						newPath += strs[i].ToLower();
					}
				}
			}
			else
			{
				newPath = path;
			}
			string url = "Bundles/" + LanteBex_Bootstrap.PlatformType + "/resources/" + newPath.ToLower();
			string persisPath = (Application.persistentDataPath + "/" + url).ToString();
			{
				persisPath = persisPath.Replace("\r", string.Empty).Replace("\n", string.Empty) + ".unity3d";
				AssetBundle hasAB = GetAssetBundle(persisPath);
				if(hasAB == null && File.Exists(persisPath))
				{
					hasAB = AssetBundle.LoadFromFile(persisPath);
				}
				AddAssetBundle(hasAB, persisPath);
			}
		}
		if(obj == null && canResource)
		{
			UnityEngine.TextAsset textAsset = (UnityEngine.TextAsset)Resources.Load(path.Replace(".txt",string.Empty).Replace("Resources/", string.Empty));
			if (textAsset != null)
				obj = textAsset.text;
		}
		
		return obj;
	}
	
	public string LoadStringLocal(string path, bool canResource = true, bool forcePersis = false)
	{
		string obj = null;
		if (!LanteBex_Bootstrap.Instance.UseLocalResource || forcePersis)
		{
			string[] strs = path.Split('/');
			string newPath = string.Empty;
			if(strs != null && strs.Length > 0)
			{
				for(int i = 0; i < strs.Length; i++)
				{
					if(i != strs.Length - 1)
					{
						newPath += strs[i] + "/";
					}
					else
					{
						newPath += strs[i].ToLower();
					}
				}
			}
			else
			{
				newPath = path;
			}
			string url = "Bundles/" + LanteBex_Bootstrap.PlatformType + "/resources/" + newPath.ToLower();
			string persisPath = (Application.persistentDataPath + "/" + url).ToString();
			{
				persisPath = persisPath.Replace("\r", string.Empty).Replace("\n", string.Empty) + ".unity3d";
				AssetBundle hasAB = GetAssetBundle(persisPath);
				if(hasAB == null && File.Exists(persisPath))
				{
					hasAB = AssetBundle.LoadFromFile(persisPath);
				}
				AddAssetBundle(hasAB, persisPath);
			}
		}
		if(obj == null && canResource)
		{
			UnityEngine.TextAsset textAsset = (UnityEngine.TextAsset)Resources.Load(path.Replace(".txt",string.Empty).Replace("Resources/", string.Empty));
			if (textAsset != null)
				obj = textAsset.text;
		}
		
		return obj;
	}
}

public partial class SpriteLoader : Loader
{
	private string str = string.Empty;
	public override Object Load(string path, bool canResource = true, bool forcePersis = false)
	{
		Object obj = null;
		string name = string.Empty;
#if UNITY_EDITOR
        if (RENMERIOTestWindow.Instance.useEditor_AssetSprite)
        {
            obj = Resources.Load(path);
            return obj;
        }
#endif
        if ((!LanteBex_Bootstrap.Instance.UseLocalResource && HotManager.Instance.NeedLoadCatch("resources/" + path + ".unity3d")) || forcePersis)
		{
			string[] strs = path.Split('/');
			string newPath = string.Empty;
			if(strs != null && strs.Length > 0)
			{
				name = strs[strs.Length - 1];
				for(int i = 0; i < strs.Length; i++)
				{
					if(i != strs.Length - 1)
					{
						newPath += strs[i] + "/";
					}
					else
					{
						newPath += strs[i].ToLower();
					}
				}
			}
			else
			{
				newPath = path;
			}
			string url = "Bundles/" + LanteBex_Bootstrap.PlatformType + "/resources/" + newPath.ToLower();
			string persisPath = (Application.persistentDataPath + "/" + url).ToString();

            if (Singleton<GameDataManager>.Instance.test1)
            {
                Debug.LogError("1");
                Debug.LogError(Application.persistentDataPath);
                Debug.LogError(url);
                Debug.LogError(persisPath);
            }
            else
            {
                Debug.LogError("25");
            }
            {
				persisPath = persisPath.Replace("\r", string.Empty).Replace("\n", string.Empty) + ".unity3d";
				if (File.Exists(persisPath))
				{
					AssetBundle hasAB = GetAssetBundle(persisPath);
					if (hasAB == null && File.Exists(persisPath))
					{
						hasAB = AssetBundle.LoadFromFile(persisPath);
					}
					if (hasAB != null)
					{
						obj = hasAB.LoadAsset(name);
						AddAssetBundle(hasAB, persisPath);
                        if (Singleton<GameDataManager>.Instance.test1)
                        {
                            Debug.LogError("11");
                        }
					}
				}
				else
				{
					if (Singleton<GameDataManager>.Instance.debugChannel)
					{
						Debug.LogError("此资源文件不存在！ url: " + persisPath);
					}
				}
			}
		}
		else
		{
			if (Singleton<GameDataManager>.Instance.test1)
            {
                Debug.LogError("22");
            }
        }
		if(obj == null && canResource)
		{

            if (Singleton<GameDataManager>.Instance.test1)
            {
                Debug.LogError("33");
            }
            obj = Resources.Load(path);
		}
		return obj;
	}
	
	public override void Update()
	{
		base.Update();
	}
}

public class FontLoader : Loader
{
	private Dictionary<string, Object> _hasLoads = new Dictionary<string, Object>();
	public override Object Load(string path, bool canResource = true, bool forcePersis = false)
	{
		Object obj = null;
		if(_hasLoads.ContainsKey(path))
		{
			return _hasLoads[path];
		}
		if ((!LanteBex_Bootstrap.Instance.UseLocalResource && HotManager.Instance.NeedLoadCatch("" + path.ToLower() + ".unity3d")) || forcePersis)
		{
			string[] strs = path.Split('/');
			string newPath = string.Empty;
			if(strs != null && strs.Length > 0)
			{
				for(int i = 0; i < strs.Length; i++)
				{
					if(i != strs.Length - 1)
					{
						newPath += strs[i] + "/";
					}
					else
					{
						newPath += strs[i].ToLower();
					}
				}
			}
			else
			{
				newPath = path;
			}
			string url = "Bundles/" + LanteBex_Bootstrap.PlatformType + "/" + newPath;
			string persisPath = (Application.persistentDataPath + "/" + url + ".unity3d").Replace("\r", string.Empty).Replace("\n", string.Empty);
			string[] names = url.Split('/');
			string name = names[names.Length - 1].Replace(".unity3d", string.Empty);
			AssetBundle hasAB = GetAssetBundle(persisPath);
			if(hasAB == null && File.Exists(persisPath))
			{
				hasAB = AssetBundle.LoadFromFile(persisPath);
			}
			if(hasAB != null)
			{
				obj = hasAB.LoadAsset(name, typeof(Font));
				AddAssetBundle(hasAB, persisPath);
			}
		}
		if(obj == null && canResource)
		{
			obj = Resources.Load(path.Replace(".txt",string.Empty).Replace("Resources/", string.Empty));
		}
		if(obj != null && HotManager.Instance.LoadSuccess)
		{
			if(!_hasLoads.ContainsKey(path))
			{
				_hasLoads.Add(path, null);
			}
			_hasLoads[path] = obj;
		}
		return obj;
	}
	
	public override void Update()
	{
	}
}

public partial class SpriteAtlasLoader : Loader
{
	private List<string> _loadStrs = new List<string>();
	private Dictionary<string, Object> _hasLoads = new Dictionary<string, Object>();
	public override Object Load(string path, bool canResource = true, bool forcePersis = false)
	{
		Object obj = null;
		if(!_loadStrs.Contains(path))
		{
			_loadStrs.Add(path);
		}
		if(_hasLoads.ContainsKey(path))
		{
			return _hasLoads[path];
		}
		if ((!LanteBex_Bootstrap.Instance.UseLocalResource && HotManager.Instance.NeedLoadCatch("" + path.ToLower() + ".unity3d")) || forcePersis)
		{
			obj = LoadLasterAsset(path);
		}
		if(obj == null && canResource)
		{
			obj = Resources.Load(path.Replace(".txt",string.Empty).Replace("图集/", string.Empty));
		}
		if(obj != null && HotManager.Instance.LoadSuccess)
		{
			if(!_hasLoads.ContainsKey(path))
			{
				_hasLoads.Add(path, null);
			}
			_hasLoads[path] = obj;
		}
		return obj;
	}
	
	public Object LoadLasterAsset(string path, string after = ".unity3d")
	{
		Object obj = null;
		if(_hasLoads.ContainsKey(path))
		{
			return _hasLoads[path];
		}
		string[] strs = path.Split('/');
		string newPath = string.Empty;
		if(strs != null && strs.Length > 0)
		{
			for(int i = 0; i < strs.Length; i++)
			{
				if(i != strs.Length - 1)
				{
					newPath += strs[i] + "/";
				}
				else
				{
					newPath += strs[i].ToLower();
				}
			}
		}
		else
		{
			newPath = path;
		}
		string url = "Bundles/" + LanteBex_Bootstrap.PlatformType + "/" + newPath;
		string persisPath = (Application.persistentDataPath + "/" + url + after).Replace("\r", string.Empty).Replace("\n", string.Empty);
		string[] names = url.Split('/');
		string name = names[names.Length - 1];
		AssetBundle hasAB = GetAssetBundle(persisPath);
		if(hasAB == null && File.Exists(persisPath))
		{
			hasAB = AssetBundle.LoadFromFile(persisPath);
		}
		if(hasAB != null)
		{
			obj = hasAB.LoadAsset(name.Replace(after, string.Empty), typeof(Sprite));
			if(obj == null)
			{
				Object[] objs = hasAB.LoadAllAssets();
				if(objs != null && objs.Length > 0)
				{
					foreach(var a in objs)
					{
						if(a is Sprite)
						{
							obj = a;
							break;
						}
					}
				}
			}
			AddAssetBundle(hasAB, persisPath);
		}
		if(obj != null && HotManager.Instance.LoadSuccess)
		{
			if(!_hasLoads.ContainsKey(path))
			{
				_hasLoads.Add(path, null);
			}
			_hasLoads[path] = obj;
		}
		return obj;
	}
	
	public override void Update()
	{
	}
}

public class MaterialLoader : Loader
{
	private string str = string.Empty;
	public override Object Load(string path, bool canResource = true, bool forcePersis = false)
	{
		Object obj = null;
		if ((!LanteBex_Bootstrap.Instance.UseLocalResource && HotManager.Instance.NeedLoadCatch("resources/" + path + ".unity3d")) || forcePersis)
		{
			string[] strs = path.Split('/');
			string newPath = string.Empty;
			if(strs != null && strs.Length > 0)
			{
				for(int i = 0; i < strs.Length; i++)
				{
					if(i != strs.Length - 1)
					{
						newPath += strs[i] + "/";
					}
					else
					{
						newPath += strs[i].ToLower();
					}
				}
			}
			else
			{
				newPath = path;
			}
			string url = "Bundles/" + LanteBex_Bootstrap.PlatformType + "/resources/" + newPath.ToLower();
			string[] names = url.Split('/');
			string name = names[names.Length - 1].Replace(".unity3d", string.Empty);
			string persisPath = (Application.persistentDataPath + "/" + url).ToString();
			persisPath = persisPath.Replace("\r", string.Empty).Replace("\n", string.Empty) + ".unity3d";
			AssetBundle hasAB = GetAssetBundle(persisPath);
			if(hasAB == null && File.Exists(persisPath))
			{
				hasAB = AssetBundle.LoadFromFile(persisPath);
			}
			if(hasAB != null)
			{
				Material mat = hasAB.LoadAsset<Material>(name);
				AddAssetBundle(hasAB, persisPath);
				obj = mat;
			}
		}
		if(obj == null && canResource)
		{
			obj = Resources.Load(path.Replace(".txt",string.Empty));
		}
		return obj;
	}
}

public class AudioLoader : Loader
{
	public void Load(string name, string path, string houzhui = ".mp3", System.Action<AudioClip> callback = null)
	{
		if (!LanteBex_Bootstrap.Instance.UseLocalResource && HotManager.Instance.NeedLoadCatch("resources/" + path))
		{
			string url = UnityEngine.Application.persistentDataPath + "/Bundles/" + LanteBex_Bootstrap.PlatformType + "/resources/" + path + houzhui;

			LoadAudioResultData data = new LoadAudioResultData();
            data.url = url;
			data.callback = callback;
            GameConfig.Instance.LoadAudio(data);
        }
        else
        {
			AudioClip ad = Resources.Load(path, typeof(AudioClip)) as AudioClip;
			if (callback != null)
            {
				callback(ad);
			}
        }
	}
}

public class ResourceLoader
{
	private XmlLoader _xmlLoader = new XmlLoader();
	public XmlLoader XmlLoader
	{
		get{return _xmlLoader;}
	}
	
	private GameObjectLoader _gameObjectLoader = new GameObjectLoader();
	public GameObjectLoader GameObjectLoader
	{
		get{return _gameObjectLoader;}
	}
	
	private SceneLoader _sceneLoader = new SceneLoader();
	public SceneLoader SceneLoader
	{
		get{return _sceneLoader;}
	}
	
	private OtherLoader _otherLoader = new OtherLoader();
	public OtherLoader OtherLoader
	{
		get{return _otherLoader;}
	}
	
	private TxtLoader _txtLoader = new TxtLoader();
	public TxtLoader TxtLoader
	{
		get{return _txtLoader;}
	}
	
	private SpriteLoader _spriteLoader = new SpriteLoader();
	public SpriteLoader SpriteLoader
	{
		get{return _spriteLoader;}
	}
	
	private FontLoader _fontLoader = new FontLoader();
	public FontLoader FontLoader
	{
		get{return _fontLoader;}
	}
	
	private SpriteAtlasLoader _spriteAtlasLoader = new SpriteAtlasLoader();
	public SpriteAtlasLoader SpriteAtlasLoader
	{
		get{return _spriteAtlasLoader;}
	}
	
	private MaterialLoader _materialLoader = new MaterialLoader();
	public MaterialLoader MaterialLoader
	{
		get{return _materialLoader;}
	}

	private AudioLoader _audioLoader = new AudioLoader();
	public AudioLoader AudioLoader
	{
		get{return _audioLoader;}
	}

	public GameObject LoadGameObject(string path, bool canResources = true, bool forcePersis = false)
	{
			return _gameObjectLoader.Load(path, canResources, forcePersis) as GameObject;
	}

	public AssetBundle LoadScene(string path)
	{
		return _sceneLoader.Load(path) as AssetBundle;
	}
	
	public Object LoadOther(string path, bool canResources = true, bool forcePersis = false)
	{
		return _otherLoader.Load(path, canResources, forcePersis) as Object;
	}

	public Sprite LoadSprite(string path, bool canResources = true, bool forcePersis = false)
	{
		return _spriteLoader.Load(path, canResources, forcePersis) as Sprite;
	}
	
	public string LoadTxt(string path, bool canResources = true, bool forcePersis = false)
	{
		return _txtLoader.LoadString(path, canResources, forcePersis);
	}

	public Material LoadMaterial(string path, bool canResources = true, bool forcePersis = false)
    {
		return _materialLoader.Load(path, canResources, forcePersis) as Material;
	}

	public void LoadAudio(string name, string path, string houzhui = ".mp3", Action<AudioClip> callback = null)
	{
		 _audioLoader.Load(name, path, houzhui, callback);
	}
	
	public void Init()
	{
		_xmlLoader.Init();
	}
	
	public void InitLoad()
	{
		_xmlLoader.InitLoad();
	}
	
	public void Update()
	{
		_xmlLoader.Update();
		_gameObjectLoader.Update();
		_sceneLoader.Update();
		_otherLoader.Update();
		_txtLoader.Update();
		_spriteLoader.Update();
		_fontLoader.Update();
		_spriteAtlasLoader.Update();
		_materialLoader.Update();
	}
	
	public void OnEnterBattle()
	{
		SpriteAtlasLoader.OnEnterBattle();
	}
	
	public void OnRemoveBattle()
	{
		SpriteAtlasLoader.OnRemoveBattle();
	}
}
