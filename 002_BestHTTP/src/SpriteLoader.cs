using System;
using System.IO;
using UnityEngine;

public class SpriteLoader : Loader
{
    public override void Init()
    {
        base.Init();
    }

    public override UnityEngine.Object Load(string path, bool canResource=true, bool forcePersis=false)
    {
        string text = ".png";
        Sprite sprite = null;
        if ((!UnitySingleton<LanteBex_Bootstrap>.Instance.UseLocalResource && Singleton<HotManager>.Instance.NeedLoadCatch("resources/" + path)) || forcePersis)
        {
            string text2 = "Bundles/" + LanteBex_Bootstrap.PlatformType.ToString() + "/resources/" + path + text;
            string path2 = Application.persistentDataPath + "/" + text2;
            byte[] bytes= null;
            if (NeedLoadPersis(text2))
            {
                bytes = LoadPersisResource(path2);
            }

            if (bytes == null || bytes.Length == 0)
            {
                text = ".jpg";
                text2 = "Bundles/" + LanteBex_Bootstrap.PlatformType.ToString() + "/resources/" + path + text;
                path2 = Application.persistentDataPath + "/" + text2;
                if (NeedLoadPersis(text2))
                {
                    bytes = LoadPersisResource(path2);
                }
            }
            if (NeedLoadPersis(text2) && bytes != null && bytes.Length > 0)
            {
                Texture2D texture2D = new Texture2D(0, 0, TextureFormat.ETC2_RGBA8, false);
                texture2D.LoadImage(bytes);
                texture2D.filterMode = FilterMode.Bilinear;
                texture2D.wrapMode = TextureWrapMode.Clamp;
                sprite = Sprite.Create(texture2D, new Rect(0f, 0f, (float)texture2D.width, (float)texture2D.height), new Vector2(0.5f, 0.5f));
            }
        }
        if (sprite == null && canResource)
        {
            sprite = (Resources.Load(path, typeof(Sprite)) as Sprite);
        }
        return sprite;
    }
}
