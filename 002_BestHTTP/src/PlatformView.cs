using UnityEngine;
using System.Collections;

public class PlatformView : SingletonMonoBehaviour<PlatformView>
{
    public void OnGetPhoto(string fileName)
    {
        StartCoroutine(LoadTexture(fileName));
    }

    IEnumerator LoadTexture(string fileName)
    {
        RENMERIODebuger.LogALNOZO("image path:" + UnityEngine.Application.persistentDataPath + "/" + fileName);
        string path = "file://" + UnityEngine.Application.persistentDataPath + "/" + fileName;
        using (WWW www = new WWW(path))
        {
            yield return www;
            // A failed load is dropped without a log, so neither the icon nor the post happens.
            if (www.error != null)
            {
            }
            else if (www.isDone)
            {
                Singleton<HeadManager>.Instance.AddIcon(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id, www.texture);
                Singleton<HeadManager>.Instance.PostIcon(fileName);
            }
        }
    }
}
