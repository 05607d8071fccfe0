/*
 * Supplies sprite atlases on demand and keeps a short-lived registry of asset bundles. Awake
 * subscribes to SpriteAtlasManager.atlasRequested, so late-bound atlases are loaded through the
 * resource manager's SpriteAtlasLoader under a "SpriteAtlas/" path. AddAssetBundle and
 * GetAssetBundle keep two parallel lists keyed by path, and Update unloads every registered bundle
 * each frame.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.U2D;
using System.Collections;
using System;

public class AtlasManager : MonoBehaviour
{
    /// <summary>
    /// Parallel to _hasLoadABPaths: index i in one list matches index i in the other, and every
    /// add, replace and removal keeps them aligned.
    /// </summary>
    protected List<AssetBundle> _hasLoadABs = new List<AssetBundle>();

    protected List<string> _hasLoadABPaths = new List<string>();

    void Awake()
    {
        SpriteAtlasManager.atlasRequested += OnAtlasRequested;
    }

    private void OnAtlasRequested(string tag, System.Action<SpriteAtlas> action)
    {
        Singleton<ResourcesManager>.Instance.ResourceLoader.SpriteAtlasLoader.Load(@"SpriteAtlas/" + tag, action);
    }

    /// <summary>
    /// Waits 3 seconds, then loads the bundle from path if that file exists, otherwise from
    /// StreamingAssets/SpriteAtlas/&lt;tag&gt;.unity3d. It hands the atlas asset named tag to the
    /// callback; nothing is called back when the bundle fails to load.
    /// </summary>
    IEnumerator DoLoadAsset(string path, Action<SpriteAtlas> action, string tag)
    {
        yield return new WaitForSeconds(3);
        AssetBundleCreateRequest ab = null;
        if (File.Exists(path))
        {
            ab = AssetBundle.LoadFromFileAsync(path);
        }
        else
        {
            ab = AssetBundle.LoadFromFileAsync(Application.streamingAssetsPath + "/SpriteAtlas/" + tag + ".unity3d");
        }
        yield return ab;
        if (ab != null && ab.assetBundle != null)
        {
            var obj = ab.assetBundle.LoadAsset<SpriteAtlas>(tag);
            action(obj);
            Debug.LogError(ab.assetBundle.name);
        }
    }

    void Update()
    {
        // Drains both lists from the front, unloading each bundle with Unload(false) so assets
        // already taken from it stay alive. A bundle registered by AddAssetBundle is therefore
        // found by GetAssetBundle only until the next Update.
        while (_hasLoadABPaths.Count > 0)
        {
            var ab = _hasLoadABs[0];
            ab.Unload(false);
            _hasLoadABs.RemoveAt(0);
            _hasLoadABPaths.RemoveAt(0);
        }
    }

    public void AddAssetBundle(AssetBundle ab, string path)
    {
        if (ab == null)
        {
            return;
        }
        // A repeated path replaces the stored bundle at the same index instead of adding a second
        // entry; the bundle it replaces is not unloaded here.
        if (!_hasLoadABPaths.Contains(path))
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
        // Linear lookup by path equality; an unknown path gives null.
        if (_hasLoadABPaths.Contains(path))
        {
            for (int i = 0; i < _hasLoadABPaths.Count; i++)
            {
                if (_hasLoadABPaths[i].Equals(path))
                {
                    return _hasLoadABs[i];
                }
            }
        }
        return null;
    }
}
