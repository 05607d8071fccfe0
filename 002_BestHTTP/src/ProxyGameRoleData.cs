/*
 * Creates a new character over HTTP rather than over the game socket. ReqCreateRole posts the
 * name, uid, server id and skin id to the web server, and CreateRoleCallback parses the JSON
 * reply. Callers register the success and name-clash callbacks beforehand through the two setters,
 * because the reply handler calls whichever callbacks are set when the reply arrives. A successful
 * reply becomes a DBPlayerData appended to ProxyLogin's player list.
 */
using UnityEngine;
using MSG;
using BestHTTP;
using LitJson;
using UnityEngine.Video;

/// <summary>
/// 负责登录部分
/// </summary>
public class ProxyGameRoleData : Singleton<ProxyGameRoleData>, IProxy
{
    /// <summary>
    /// Holds the last return code that was neither 0 nor -1.
    /// </summary>
    public int error_msg; //创角失败用
    /// <summary>
    /// Path appended to GameConfigInfo's web address to form the request URL.
    /// </summary>
    private string createRoleUrl = "/game_create_player.php";
    private Callback CreateSucceedCallBack; //创角成功回调
    private Callback SetHeavyNameCallBack;//改重名
    private string _reqCreateRole_userName;
    private string _reqCreateRole_uid;
    private string _reqCreateRole_serverid;
    private int _reqCreateRole_summonerId;
    public string createPlayerid = string.Empty;//创建角色的id

    #region 事件监听

    public void AddListener()
    {
    }
    public void ReleaseListener()
    {

    }

    #endregion

    public void SetCreateRoleSucceedCallBack(Callback callback)
    {
        CreateSucceedCallBack = callback;
    }

    public void SetHeavyName(Callback callback)
    {
        SetHeavyNameCallBack = callback;
    }

    #region 创建角色

    /// <summary>
    /// 请求创建角色
    /// </summary>
    public void ReqCreateRole(string userName, string uid, string serverid, int summonerId)
    {
        // The arguments of the latest request are kept in fields; each new call overwrites them.
        _reqCreateRole_userName = userName;
        _reqCreateRole_uid = uid;
        _reqCreateRole_serverid = serverid;
        _reqCreateRole_summonerId = summonerId;

        // A waiting UI is shown while the request is in flight; the failure paths in
        // CreateRoleCallback close it.
        WaitingUI.Instance.OpenWaitingUI(null, 5, 93);
        HTTPRequest request = new HTTPRequest(new System.Uri(GameConfigInfo.Instance.WebIp() + createRoleUrl), HTTPMethods.Post, CreateRoleCallback);
        request.AddField("player_name", userName);
        request.AddField("uid", uid);
        request.AddField("server_id", serverid);
        string summonerIdStr = summonerId.ToString();
        // The summoner id is sent as the skin_id field, turned into text first.
        request.AddField("skin_id", summonerIdStr);
        request.Send();
    }

    /// <summary>
    /// 创建角色的回调
    /// </summary>
    /// <param name="originalRequest"></param>
    /// <param name="response"></param>
    public void CreateRoleCallback(BestHTTP.HTTPRequest originalRequest, BestHTTP.HTTPResponse response)
    {
        // A null response closes the waiting UI and returns without calling any callback.
        if (response == null)
        {
            WaitingUI.Instance.CloseWaitingUI(5);
            return;
        }
        Debug.LogError("response.DataAsText : " + response.DataAsText);
        JsonData responseData = JsonMapper.ToObject(response.DataAsText);

        // return_code 0 means success. A code of -1 carries a message that is shown directly as a
        // tooltip, and any other code goes through the login error dialog.
        int ret = (int)responseData["return_code"];

        if (ret != 0)
        {
            WaitingUI.Instance.CloseWaitingUI(5);

            //打开创角失败
            if (ret == -1)
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, responseData["error_msg"].ToString());
            }
            else
            {
                RENMERIODebuger.LogError(responseData["error_msg"].ToJson());
                error_msg = ret;

                // Error_User_Exist lets the caller ask for another name before the generic error dialog
                // is shown.
                if (error_msg == (int)LoginErrorType.Error_User_Exist && SetHeavyNameCallBack != null)
                {
                    SetHeavyNameCallBack();
                }

                // The error dialog is shown even after the name-clash callback has run.
                Singleton<ProxyLogin>.Instance.OpenDialogERROR_MSG((LoginErrorType)error_msg, false);
            }
        }
        else
        {
            RENMERIODebuger.Log(responseData["role_data"].ToJson());

            DBPlayerData tempPlayerData = new DBPlayerData();
            // Role fields are copied from the role_data object as strings.
            tempPlayerData.player_id = (string)responseData["role_data"]["player_id"];
            tempPlayerData.server_id = (string)responseData["role_data"]["server_id"];
            tempPlayerData.player_name = (string)responseData["role_data"]["player_name"];
            tempPlayerData.server_id = (string)responseData["role_data"]["server_id"];
            tempPlayerData.player_lv = (string)responseData["role_data"]["player_lv"];
            tempPlayerData.player_skin = (string)responseData["role_data"]["player_skin"];
            // The new role is appended to the login data, next to the roles received at login,
            // before the success callback runs.
            Singleton<ProxyLogin>.Instance.LoginMsg.player_data.Add(tempPlayerData);

            if (CreateSucceedCallBack != null)
            {
                CreateSucceedCallBack();
            }
        }
    }
    #endregion
}
