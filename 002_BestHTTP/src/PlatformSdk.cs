/*
 * Static front for native features: SetUp picks the Android or iPhone implementation, and the
 * other methods forward to it.
 */
using UnityEngine;


public static class PlatformSdk
{
	private static IPlatformSdk mSdk = null;

	public static void SetUp()
	{
		// Repeated SetUp calls keep the first implementation.
		if (mSdk == null) {
			if (Application.platform == RuntimePlatform.Android) {
				mSdk = new AndroidSdk ();
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				mSdk = new iPhoneSdk ();
			} else {
                // Other platforms keep mSdk null, so DoRestart then quits the application and
                // OpenAlbum and OpenPhoto only log an error.
                RENMERIODebuger.LogError("未知平台");
			}
		}
	}

	public static void DoRestart()
	{
		if(mSdk == null)
		{
            Debug.LogError("sdk is null");
            UnityEngine.Application.Quit ();
			return;
		}

		mSdk.DoRestart ();
	}

    public static void OpenAlbum()
    {
        if (mSdk == null)
        {
            Debug.LogError("sdk is null");
            return;
        }

        mSdk.OpenAlbum();
    }

    public static void OpenPhoto()
    {
        if (mSdk == null)
        {
            Debug.LogError("sdk is null");
            return;
        }

        mSdk.OpenPhoto();
    }

}
