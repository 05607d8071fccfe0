/*
 * Loads SpriteAtlas assets by resource path and caches them in _hasLoads until OnRemoveBattle
 * empties it. Unless local resources are forced, a cached atlas is returned first. Otherwise an
 * AssetBundle is read from the hot-update folder under persistentDataPath when HotManager's
 * version check passes and the file exists, or else from StreamingAssets/SpriteAtlas. With no
 * bundle, the atlas comes from Resources. Any atlas found is passed to the optional callback and
 * cached under the original path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.U2D;

public partial class SpriteAtlasLoader : Loader
{
    public override void OnEnterBattle()
    {
        base.OnEnterBattle();
    }

    public override void OnRemoveBattle()
    {
        base.OnRemoveBattle();
        ClearSpriteAtlass();
    }

    public void ClearSpriteAtlass()
    {
        _hasLoads.Clear();
    }

    public SpriteAtlas Load(string path, Action<SpriteAtlas> action=null)
    {
        SpriteAtlas obj = null;
        AssetBundle assetBundle = null;
        // Only the last path segment is lowercased. Example: UI/Atlas/Main becomes UI/Atlas/main,
        // so the bundle file is
        // persistentDataPath/Bundles/<platform>/resources/UI/Atlas/main.unity3d and the asset name
        // is main.
        string[] array = path.Split('/');
        string text = string.Empty;
        if (array != null && array.Length > 0)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (i != array.Length - 1)
                {
                    text = text + array[i] + "/";
                }else
                {
                    text += array[i].ToLower();
                }
            }
        }
        else
        {
            text = path;
        }
        string text2 = "Bundles/" + LanteBex_Bootstrap.PlatformType.ToString() + "/resources/" + text;
        // Carriage returns and line feeds are stripped from the full file path.
        string text3 = (Application.persistentDataPath + "/" + text2 + ".unity3d").Replace("\r", string.Empty).Replace("\n", string.Empty);
        string[] array2 = text2.Split('/');
        string name = array2[array2.Length - 1].Replace(".unity3d", string.Empty);
        if (!UnitySingleton<LanteBex_Bootstrap>.Instance.UseLocalResource)
        {

            if (_hasLoads.ContainsKey(path))
            {
                if (action != null)
                {
                    action(_hasLoads[path] as SpriteAtlas);
                }
                return _hasLoads[path] as SpriteAtlas;
            }

            // The hot-update copy is used only when both MD5 infos exist,
            // VersionUtil.BiggerVersion returns true for the local and resource versions, and the
            // file is present.
            if (Singleton<HotManager>.Instance.LocalMD5Info != null && Singleton<HotManager>.Instance.ResourceMD5Info != null && VersionUtil.BiggerVersion(Singleton<HotManager>.Instance.LocalMD5Info.versionInfo.version, Singleton<HotManager>.Instance.ResourceMD5Info.versionInfo.version, false) && File.Exists(text3))
            {
                assetBundle = AssetBundle.LoadFromFile(text3);
            }
            else
            {

                // The StreamingAssets fallback uses only the bundle name, not the folder path.
                assetBundle = (AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/SpriteAtlas/" + name + ".unity3d"));
            }
        }

        if (assetBundle != null)
        {
            obj = assetBundle.LoadAsset<SpriteAtlas>(name);
            // Unload(false) releases the bundle but keeps the atlas that was already loaded from
            // it.
            assetBundle.Unload(false);
        }
        else
        {
            // Reached when UseLocalResource is set or no bundle loaded; .txt is stripped from the
            // path before the Resources lookup.
            obj = (Resources.Load(path.Replace(".txt", string.Empty)) as SpriteAtlas);
        }
        if (obj != null && action != null)
        {
            action(obj);
        }
        if (obj != null)
        {
            if (!_hasLoads.ContainsKey(path))
            {
                _hasLoads.Add(path, null);
            }
            _hasLoads[path] = obj;
        }
        return obj;
    }
}
