/*
 * When the GUI button is pressed, captures the screen as a PNG at the end of the frame. It posts
 * the image as a multipart form to the configured upload URL and writes the same bytes under
 * Application.dataPath.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SavePicture : MonoBehaviour
{
    string path;

    void Start()
    {
        path = Application.dataPath + "/xx.png";

    }
    private void OnGUI()
    {
        if (GUI.Button(new Rect(100, 100, 100, 100), "SavePic"))
        {
            Debug.Log(path);
            StartCoroutine(getTexture2d());

        }
    }

    IEnumerator getTexture2d()
    {
        // Waiting for end of frame lets rendering finish, so ReadPixels copies the completed
        // frame.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;

        int height = Screen.height;

        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);
        tex.Apply();

        byte[] bytes = tex.EncodeToPNG();

        WWWForm form = new WWWForm();

        form.AddField("path", "Bundles/Android/1.0.0.0/spriteatlas/");

        form.AddField("name", "xx.png");

        form.AddBinaryData("file", bytes, "xx.png", "image/png");

        WWW www = new WWW(GameConfigInfo.Instance.UploadFileUrl, form);

        // The upload waits in its own coroutine, so the file write below does not wait for the
        // response.
        StartCoroutine(PostData(www));

        Destroy(tex);

        System.IO.File.WriteAllBytes(path, bytes);
    }

    IEnumerator PostData(WWW www)
    {
        yield return www;

        Debug.Log(www.text);

    }
}
