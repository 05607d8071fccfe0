/*
 * Reads a text resource, preferring the hot-update copy under persistentDataPath and falling back
 * to Resources.
 */
using System.IO;
using UnityEngine;

public partial class TxtLoader : Loader
{
    public override string LoadString(string path, bool canResource = true, bool forcePersis=false)
    {
        string result = string.Empty;
        // The persisted copy is tried when HotManager reports one for resources/<path> and local
        // resources are not forced, or whenever forcePersis is true.
        if ((Singleton<HotManager>.Instance.NeedLoadCatch("resources/" + path) && !UnitySingleton<LanteBex_Bootstrap>.Instance.UseLocalResource) || forcePersis)
        {
            // Only the file name is lowercased. Example: config/Item.txt reads
            // persistentDataPath/Bundles/<platform>/resources/config/item.txt, with no extension
            // added.
            string[] array = path.Split('/');
            string text = string.Empty;
            if (array != null && array.Length > 0)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    if (i != array.Length - 1)
                    {
                        text = text + array[i] + "/";
                    }
                    else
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
            string text3 = Application.persistentDataPath + "/" + text2;
            if (File.Exists(text3))
            {
                result = File.ReadAllText(text3);
            }
        }
        // An empty file counts as missing, so Resources is tried next. With canResource false, an
        // empty string is returned instead.
        if (string.IsNullOrEmpty(result) && canResource)
        {
            UnityEngine.Object @object = Resources.Load(path.Replace(".txt", string.Empty));
            if (@object != null)
            {
                result = @object.ToString();
            }
        }
        return result;
    }
}
