/*
 * iPhone implementation whose three calls are empty, so they do nothing.
 */
using UnityEngine;


public class iPhoneSdk : IPlatformSdk
{
	public void DoRestart()
	{
	}

    public void OpenAlbum()
    {
    }

    public void OpenPhoto()
    {
    }
}
