/*
 * Wraps the Facebook Unity SDK for login and sharing. When FB is not initialized, Login queues a
 * logout-then-login on _initSuccessCallback, and SDKBase.InitSuccess runs it once OnInitComplete
 * confirms initialization; otherwise Login logs out and logs in right away. HandleResult keeps the
 * login IResult in _result and routes it to success, cancel or failure. On success the Facebook
 * user_id goes to ProxyLogin with an empty password. Share picks FB.ShareLink or FB.FeedShare by
 * the runtime type of the ShareData, and ShareResult only logs the outcome.
 */
using Facebook.Unity;
using SDKFramework;
using SDKFramework.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SDKFacebook : SDKBase, ILogin, IShare
{
    /// <summary>
    /// Last login result; HandleResult must set it before OnSdkLoginSuccess reads user_id from it.
    /// </summary>
    private IResult _result;
    public override void Init(Define.PlatformType platform)
    {
        SDKType = SDKType.Facebook;
        base.Init(platform);
    }

    public override bool IsInitOK()
    {
        return FB.IsInitialized;
    }

    public override void InitSuccess()
    {
        // base.InitSuccess runs any queued login first; the access token's user id is logged
        // afterwards, if a token exists.
        base.InitSuccess();
        if (AccessToken.CurrentAccessToken != null)
        {
            Debug.Log(AccessToken.CurrentAccessToken.UserId);
        }
    }

    public void Login()
    {
        if (Application.isEditor)
        {
            return;
        }
        if (IsInitOK() == false)
        {
            _initSuccessCallback = delegate ()
            {
                // Logging out before LogInWithReadPermissions drops any current Facebook session
                // before public_profile is requested again.
                FB.LogOut();
                FB.LogInWithReadPermissions(new List<string>() { "public_profile" }, HandleResult);
            };
            // OnInitComplete then chooses between InitSuccess, which runs the queued login, and
            // InitFailed.
            FB.Init(OnInitComplete, OnHideUnity);
        }
        else
        {
            FB.LogOut();
            FB.LogInWithReadPermissions(new List<string>() { "public_profile" }, HandleResult);
        }
    }

    public void OnSdkLoginSuccess()
    {
        Debug.LogError("插件登录成功后,需要获取账号");
        // The account is the user_id entry from the login result's dictionary.
        SdkUserInfo.account = _result.ResultDictionary["user_id"].ToString();
        SdkUserInfo.password = string.Empty;
        Singleton<ProxyLogin>.Instance.SendHttpLogin(SdkUserInfo.account, SdkUserInfo.password, null, true);
    }

    public void OnSdkLoginFailed()
    {
        WaitingUI.Instance.CloseWaitingUI(1);
    }

    public void OnSdkLoginCancle()
    {
        WaitingUI.Instance.CloseWaitingUI(1);
    }

    public void OnLoginSuccess(string name, string password)
    {
        // The stored account comes from LanguageConfig key A1480, not from the name argument; only
        // the password is taken from the arguments.
        SdkUserInfo.account = LanguageConfig.Get("A1480");
        SdkUserInfo.password = password;
        SdkUserInfo.Save();
    }

    public void OnLoginFailed()
    {

    }

    public void OnLoginCancle()
    {

    }

    public void Logout()
    {
        FB.LogOut();
        OnLogout();
    }

    public void OnLogout()
    {

    }

    private void OnInitComplete()
    {
        if (FB.IsInitialized)
        {
            InitSuccess();
        }
        else
        {
            InitFailed();
        }
    }

    private void OnHideUnity(bool isUnityShown)
    {
    }

    private void HandleResult(IResult result)
    {
        Debug.LogError("插件登录回调 HandleResult  " + result.Error);
        _result = result;
        if (_result != null)
        {
            Debug.LogError("插件登录回调 HandleResult  " + result.Error);
        }
        else
        {
            Debug.LogError("插件登录回调  HandleResult result = null");
        }
        // Success needs all four conditions: a result, no error text, not cancelled, and a
        // non-empty raw response. Example: Error empty, Cancelled false and RawResult "{...}" lead
        // to success; a null result, or one with an empty RawResult and no cancel, falls through
        // to failure.
        if (result != null && string.IsNullOrEmpty(result.Error) && !result.Cancelled && !string.IsNullOrEmpty(result.RawResult))
        {
            OnSdkLoginSuccess();
        }
        else if (result != null && result.Cancelled)
        {
            OnSdkLoginCancle();
        }
        else
        {
            OnSdkLoginFailed();
        }
    }

    public void Share(ShareData data)
    {
        // Tested with as-casts, FBShareLinkData first and then FBFeedShareData. Any other
        // ShareData, or null, shares nothing.
        FBShareLinkData fbLinkShareData = data as FBShareLinkData;
        if (fbLinkShareData != null)
        {
            // Null or empty URL strings become null Uri arguments instead of being parsed.
            FB.ShareLink(string.IsNullOrEmpty(fbLinkShareData.ContentURL) ? null : new Uri(fbLinkShareData.ContentURL),
                            fbLinkShareData.ContentTitle,
                            fbLinkShareData.ContentDescription,
                            string.IsNullOrEmpty(fbLinkShareData.PhotoURL) ? null : new Uri(fbLinkShareData.PhotoURL),
                            ShareResult);
        }
        else
        {
            FBFeedShareData feedShareData = data as FBFeedShareData;
            if (feedShareData != null)
            {
                FB.FeedShare(feedShareData.ToId,
                                string.IsNullOrEmpty(feedShareData.Link) ? null : new Uri(feedShareData.Link),
                                feedShareData.LinkName,
                                feedShareData.LinkCaption,
                                feedShareData.LinkDescription,
                                string.IsNullOrEmpty(feedShareData.Picture) ? null : new Uri(feedShareData.Picture),
                                feedShareData.MediaSource,
                                ShareResult);
            }
        }
    }

    protected void ShareResult(IResult result)
    {
        // ShareResult only writes to the log; callers get no outcome back.
        if (result == null)
        {
            RENMERIODebuger.LogError(GetType() + "/ShareResult()/ result == null");
            return;
        }

        // Error takes priority over Cancelled. After those, a non-empty RawResult counts as
        // success and anything else as an empty response.
        if (!string.IsNullOrEmpty(result.Error))
        {
            RENMERIODebuger.LogError(GetType() + "/ShareResult()/ Error Response:\n" + result.Error);
        }
        else if (result.Cancelled)
        {
            RENMERIODebuger.Log(GetType() + "/ShareResult()/ Cancelled Response:\n" + result.RawResult);
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            RENMERIODebuger.Log(GetType() + "/ShareResult()/ Success Response:\n" + result.RawResult);
        }
        else
        {
            RENMERIODebuger.Log(GetType() + "/ShareResult()/ Empty Response\n");
        }
    }
}
