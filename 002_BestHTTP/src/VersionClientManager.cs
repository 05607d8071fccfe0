/*
 * Asks the game's web server whether the installed client is outdated: ReqClinetBaseVersion may
 * show a waiting screen and sends the channel id to game_version.php, OnReqCallback parses the
 * JSON reply into a HotClientInfo and compares versions, and Callback closes the waiting screen,
 * notifies the caller and, when an update is needed, shows a dialog. The last instance to wake
 * becomes Instance, and a second request before the reply overwrites the stored callback and
 * waiting flag.
 */
using System;
using BestHTTP;
using LitJson;
using UnityEngine;

public class VersionClientManager : MonoBehaviour
{
    /// <summary>
    /// 主动请求访问
    /// </summary>
    public static VersionClientManager Instance;

    /// <summary>
    /// 是否需要强制更新回调
    /// <param name="needUpdate">true:需要强制更新,false:不需要强制更新</param>
    /// </summary>
    private Action<bool> _callback;

    /// <summary>
    /// 服务器数据
    /// </summary>
    private HotClientInfo _info;
    
    /// <summary>
    /// 是否等待界面
    /// </summary>
    private bool _waitingUI;


    public virtual void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 服务器数据
    /// </summary>
    public HotClientInfo HotClientInfo
    {
        get { return _info; }
    }

    /// <summary>
    /// 请求基础版本服务器信息
    /// </summary>
    public void ReqClinetBaseVersion(Action<bool> callback = null, bool waitingUI = true)
    {
        _waitingUI = waitingUI;
        if (_waitingUI)
        {
            WaitingUI.Instance.OpenWaitingUI();
        }

        // Kept until Callback, which runs it and then clears it so it fires once per request.
        _callback = callback;
        string ip = GameConfigInfo.Instance.GetIp();
        string url = "http://" + ip + string.Format(":{0}/game_version.php", GameConfigInfo.Instance.WebPort);
        HTTPRequest request = new HTTPRequest(new Uri(url), OnReqCallback);
        request.AddField("channel_id", ((int) UnitySingleton<LanteBex_Bootstrap>.Instance.ChannelType).ToString());
        request.Send();
    }

    /// <summary>
    /// 服务器回调
    ///true:有新包，false:无新包
    /// </summary>
    private void OnReqCallback(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response == null)
        {
            return;
        }

        //解析版本文件
        if (response.DataAsText == null)
        {
            Callback(true);
            return;
        }

        // Missing text, a null parse result, or BiggerVersion returning true for the server
        // version against GameConfigInfo's version all report that an update is needed.
        _info = JsonMapper.ToObject<HotClientInfo>(response.DataAsText);
        if (_info == null)
        {
            Callback(true);
            return;
        }

        if (VersionUtil.BiggerVersion(_info.version, GameConfigInfo.Instance.Version, false))
        {
            Callback(true);
            return;
        }

        Callback(false);

    }


    public void Callback(bool needUpdate)
    {
        if (_waitingUI)
        {
            WaitingUI.Instance.CloseWaitingUI();
        }

        if (_callback != null)
        {
            _callback(needUpdate);
            _callback = null;
        }

        //这里做版本更新
        if (needUpdate)
        {
            // Both choices end in Application.Quit, so a required update leaves no way to
            // continue; the Go To choice first opens the server's url when info was parsed.
            TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.NeedUpdateClient, TextUtil.GoTo, TextUtil.Exit,
                () =>
                {
                    if (_info != null)
                    {
                        Application.OpenURL(_info.url);
                    }
                    Application.Quit();
                },
                () => { Application.Quit(); });
        }
    }
}
 
public class HotClientInfo
{
    /// <summary>
    /// 热更新下载地址
    /// </summary>
    public string url;

    /// <summary>
    /// 热更新版本
    /// </summary>
    public string version;

    /// <summary>
    /// 登陆服务器Ip
    /// </summary>
    public string login_ip;

    /// <summary>
    /// 登陆服务器端口
    /// </summary>
    public string login_port;
}
