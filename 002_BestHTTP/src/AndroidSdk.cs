/*
 * Forwards restart, album and camera requests to the running Android activity. Each method reads
 * UnityPlayer's static currentActivity and calls a Java method on it by name, so that method must
 * exist on the activity class. The using blocks release both Java references after the single
 * call.
 */
using UnityEngine;


public class AndroidSdk : IPlatformSdk
{
	public void DoRestart()
	{
        using (AndroidJavaClass testClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = testClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("restartApplication");
            }
        }
    }

    public void OpenAlbum()
    {
        using (AndroidJavaClass testClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = testClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("openAlbum");
            }
        }
    }

    public void OpenPhoto()
    {
        using (AndroidJavaClass testClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = testClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The C# name OpenPhoto maps to the Java method openCamera.
                jo.Call("openCamera");
            }
        }
    }
}
