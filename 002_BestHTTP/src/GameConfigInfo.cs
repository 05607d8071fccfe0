/*
 * Keeps the client's server endpoint settings in a lazily created shared instance. Init builds the
 * web, CDN, dynamic, rank, battle-record and head-upload URLs from netIp and WebPort, and the Set
 * methods can override single endpoints afterwards. WebIp instead reads the login address from
 * VersionClientManager's hot-update info. ToString dumps the public fields as JSON for logging or
 * inspection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using LitJson;


/// <summary>
/// 程序本地配置
/// </summary>
public class GameConfigInfo
{
    #region constant

    private static GameConfigInfo _instance;

    /// <summary>
    /// Creates the instance on first access. Init runs in the constructor and again here, and both
    /// runs give the same result.
    /// </summary>
    public static GameConfigInfo Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameConfigInfo();
                _instance.Init();
            }

            return _instance;
        }
        set
        {
            // A replacement instance is stored as given. The setter does not call Init on it, so
            // its derived URLs are whatever that object already holds.
            _instance = value;
        }
    }

    [Header("CDN测试环境")]
    public bool TestCDNPath;
    [Header("游戏版本号")]
    public string Version = "1.0.0.0";

    public bool UseLocalResource = true;

    public bool UseLocalResource_Config = true;

    [Header("外网ip(域名)")]
    public string netIp = "gamelogin.example";

    [Header("已经无用了")]
    public bool IsLocalNet = true;

    [Header("web端口")]
    public string WebPort = "10081";

    [Header("渠道数据")]
    public ChannelData ChannelData = new ChannelData();

    [Header("截图上传地址")]
    public string UploadFileUrl = "http://203.0.113.10:10090/upload_file.php";

    private string _gameServerIp = "172.31.100.224";
    private int _gameServerPort = 8101;
    private string _webIp = "http://172.31.100.224:10081";
    private string _cdnIp = "http://172.31.100.224:10090/";
    private string _dynmaticWebIp = "http://172.31.100.224:10083/";
    private string _gameRankWebIp = "http://172.31.100.224:10084/";
    private string _battleRecordWebIp = "http://172.31.100.224:10085/";
    private string _postHeadWebIp = "http://172.31.100.211:10087/upload_head_icon.php";
    private string _chargeIp = string.Empty;
    #endregion

    #region var

    private string _ip = "172.31.100.224";
    #endregion

    #region GameConfigInfo

    public GameConfigInfo()
    {
        Init();
    }

    public void Init()
    {
        // Every derived URL is rebuilt from netIp here, so values passed earlier to
        // SetDynmaticWebIp, SetBattleRecordWebIp, SetGameRankWebIp or SetPostHeadWebIp are lost.
        // Call those setters after Init.
        _ip = netIp;

        _webIp = "http://" + _ip + ":" + WebPort;
        // Only the web and CDN addresses use WebPort; the other services use fixed ports in code.
        // The CDN path gains a Test/ segment when TestCDNPath is set, and ends in a slash either
        // way.
        _cdnIp = "http://" + _ip + ":" + WebPort + "/" + (TestCDNPath ? "Test/" : string.Empty);
        _dynmaticWebIp = "http://" + _ip + ":10083/";
        _gameRankWebIp = "http://" + _ip + ":10084/";
        _battleRecordWebIp = "http://" + _ip + ":10085/";
        _postHeadWebIp = string.Format("http://{0}:10087/upload_head_icon.php", _ip);
    }

    #endregion
    #region methods
    /// <summary>
    /// The result is login_ip and login_port joined by a colon, with no scheme added, or an empty
    /// string before the hot-update client info exists.
    /// </summary>
    public string WebIp()
    {
        if (VersionClientManager.Instance.HotClientInfo == null)
            return string.Empty;
        else
            return VersionClientManager.Instance.HotClientInfo.login_ip + ":" + VersionClientManager.Instance.HotClientInfo.login_port;
            

    }

    public string CDNIp()
    {
        return _cdnIp;
    }

    public string DynmaticWebIp()
    {
        return _dynmaticWebIp;
    }

    public void SetDynmaticWebIp(string ip)
    {
        _dynmaticWebIp = ip;
    }

    public string BattleRecordWebIp()
    {
        return _battleRecordWebIp;
    }
    public void SetBattleRecordWebIp(string ip)
    {
        _battleRecordWebIp = ip;
    }

    public void SetPostHeadWebIp(string ip)
    {
        _postHeadWebIp = ip;
    }

    public void SetChargeIp(string ip)
    {
        _chargeIp = ip;
    }
    public string GameRankWebIp()
    {
        return _gameRankWebIp;
    }

    public void SetGameRankWebIp(string ip)
    {
        _gameRankWebIp = ip;
    }
    public string PostHeadWebIp()
    {
        return _postHeadWebIp;
    }

    public string ChargeIp()
    {
        return _chargeIp;
    }

    /// <summary>
    /// 获取游戏服务器IP
    /// </summary>
    public string GameServerIp()
    {
        return _gameServerIp;
    }

    /// <summary>
    /// 设置游戏服务器端口
    /// </summary>
    public void SetGameServerPort(int port)
    {
        _gameServerPort = port;
    }

    /// <summary>
    /// 获取游戏服务器端口
    /// </summary>
    public int GameServerPort()
    {
        return _gameServerPort;
    }

    /// <summary>
    /// 设置游戏服务器IP
    /// </summary>
    public void SetGameServerIp(string ip)
    {
        _gameServerIp = ip;
    }

    /// <summary>
    /// Returns netIp as it was at the last Init, not any later change to the field.
    /// </summary>
    public string GetIp()
    {
        return _ip;
    }

    /// <summary>
    /// Reflection picks up only public instance fields, so the private endpoint strings are left
    /// out. Nested objects such as ChannelData are serialized by JsonMapper into the same writer.
    /// </summary>
    public override string ToString()
    {
        JsonWriter writer = new JsonWriter();
        writer.WriteObjectStart();
        foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            writer.WritePropertyName(field.Name);
            JsonMapper.ToJson(field.GetValue(this), writer);
        }
        writer.WriteObjectEnd();
        return writer.ToString();
    }

    #endregion
}
