/*
 * A persistent scene object linking the ZaldeVex Android side and the game. Awake publishes the
 * Instance that SDKAGame.Init checks, and Update calls the activity's onBackPressed on Escape
 * key-up. The string-argument handlers pass login success, logout and login failure to the current
 * SDKAGame. If the active login SDK is missing or of another type, they only log an error.
 */
using SDKFramework;
using UnityEngine;

public class ZaldeVexSdkListener : MonoBehaviour
{
    public static ZaldeVexSdkListener Instance;
    private void Awake()
    {
        Debug.Log("ZaldeVexSdkListener init");
        Instance = this;
        // Kept across scene loads so these handlers stay reachable after the scene changes.
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    ///监听android的back键
    /// </summary>
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("onBackPressed");
        }
    }

    public void LoginSuccess(string accountid)
    {
        Debug.Log("LoginSuccess !~~~~");
        SDKAGame sdkZaldevex = Singleton<global::SDKManager>.Instance.LoginSdk as SDKAGame;
        if (sdkZaldevex == null)
        {
            Debug.LogError("sdkagame == null");
            return;
        }
        // The account id must be stored before OnSdkLoginSuccess, which reads it.
        sdkZaldevex._sdkUserName = accountid;
        sdkZaldevex.OnSdkLoginSuccess();
    }

    public void LogoutSuccess(string accountid)
    {
        Debug.Log("LogoutSuccess !~~~~");
        SDKAGame sdkZaldevex = Singleton<global::SDKManager>.Instance.LoginSdk as SDKAGame;
        if (sdkZaldevex == null)
        {
            Debug.LogError("sdkagame == null");
            return;
        }
        // Logout runs through GameBehaviour; the SDKAGame lookup above only guards that the active
        // SDK is this type.
        UnitySingleton<GameBehaviour>.Instance.Logout(false);
    }

    public void LoginFailed(string accountid)
    {
        Debug.Log("LoginFailed !~~~~");
        SDKAGame sdkZaldevex = Singleton<global::SDKManager>.Instance.LoginSdk as SDKAGame;
        if (sdkZaldevex == null)
        {
            Debug.LogError("sdkagame == null");
            return;
        }
        sdkZaldevex._sdkUserName = accountid;
        sdkZaldevex.OnSdkLoginFailed();
    }

}
