/*
 * Persists per-SDK credentials in PlayerPrefs as LitJson text and builds the login SDK wrappers.
 * GetSdkUserInfo and SdkUserInfo.Save share the key formed by SdkUserInfoKey plus the SDKType
 * name. CreateSDK maps a type to its wrapper class and calls Init on it.
 */
using UnityEngine;
using LitJson;

public class SDKUtil
{
    /// <summary>
    /// Example: the Facebook user info is stored under sdkuserinfo_Facebook.
    /// </summary>
    public static string SdkUserInfoKey = "sdkuserinfo_";
    public static SdkUserInfo GetSdkUserInfo(SDKType sdkType)
    {
        SdkUserInfo sdkUserInfo = null;
        string jsonTxt = PlayerPrefs.GetString(SdkUserInfoKey + sdkType.ToString(), string.Empty);
        // With no saved entry, a fresh info object is returned, with empty account and password
        // and tagged with the requested type.
        if (string.IsNullOrEmpty(jsonTxt))
        {
            sdkUserInfo = new SdkUserInfo();
            sdkUserInfo.sdkType = sdkType;
            return sdkUserInfo;
        }
        // The stored JSON includes sdkType, since Save serializes the whole object.
        sdkUserInfo = JsonMapper.ToObject<SdkUserInfo>(jsonTxt);
        return sdkUserInfo;
    }

    public static SDKBase CreateSDK(SDKType sdkType, Define.PlatformType platformType)
    {
        SDKBase baseSdk = null;
        // ZaldeVex maps to SDKAGame. A type not listed returns null without any Init.
        if (sdkType== SDKType.Official)
        {
            baseSdk = new SDKOfficial();
        }
        else if (sdkType == SDKType.Facebook)
        {
            baseSdk = new SDKFacebook();
        }
        else if (sdkType == SDKType.GameCenter)
        {
            baseSdk = new SDKGameCenter();
        }
        else if (sdkType == SDKType.ZaldeVex)
        {
            baseSdk = new SDKAGame();
        }
        else if(sdkType == SDKType.GooglePlayGame)
        {
            baseSdk = new SDKGooglePlayGame();
        }

        if (baseSdk != null)
        {
            baseSdk.Init(platformType);
        }

        return baseSdk;
    }
}

public class SdkUserInfo
{
    public SDKType sdkType;
    public string account = string.Empty;
    public string password = string.Empty;

    public SdkUserInfo()
    {

    }

    public void Save()
    {
        PlayerPrefs.SetString(SDKUtil.SdkUserInfoKey + sdkType.ToString(), JsonMapper.ToJson(this));
    }

    /// <summary>
    /// Clear(true) keeps the account and empties the password; the default empties both. Neither
    /// one saves; call Save afterwards to persist.
    /// </summary>
    public void Clear(bool onlyClearPwd=false)
    {
        if(onlyClearPwd)
        {
            this.password=string.Empty;
        }else
        {
            this.account = string.Empty;
            this.password = string.Empty;
        }
    }
}
