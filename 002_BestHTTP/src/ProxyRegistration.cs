/*
 * Registers an account by HTTP POST through BestHTTP, then logs in with the credentials the server
 * returns. When no web IP is configured yet, the client base version is requested first, and
 * registration proceeds only if no update is needed. The response JSON's return_code selects the
 * path: a nonzero code is cast to LoginErrorType for an error dialog. Zero parses user_data,
 * invokes the stored callback and starts ProxyLogin's HTTP login.
 */
using System;
using UnityEngine;
using BestHTTP;

public class ProxyRegistration : Singleton<ProxyRegistration>
{
	
	/// <summary>
	/// LitJson fills these fields by name from the response's user_data object.
	/// </summary>
	public class WebRole_data
	{
		public string user_name;
		public string password;
		public string channel;
		public string user_id;
		public int user_flg;
		public string register_time;
	}
	public WebRole_data webRoleData;
	/// <summary>
	/// Kept between send and response, and each new registration call overwrites it.
	/// </summary>
	Callback succeedCallBack;

	string registrationUrl = "/game_register_official.php";

	public void SendRegistration(string userName, string password,Callback callback = null)
	{
		if(string.IsNullOrEmpty(GameConfigInfo.Instance.WebIp()))
		{
			// If an update is needed, nothing is sent and the callback is never invoked.
			VersionClientManager.Instance.ReqClinetBaseVersion((bool needUpdate) =>
			{
				if (needUpdate == false)
				{
					_sendRegistration(userName, password, callback); 
				}
			}, true);
		}
		else
		{
			_sendRegistration(userName, password, callback); 
		}

	}

	private void _sendRegistration(string userName, string password,Callback callback = null)
	{
		succeedCallBack = callback;
		
		// The URL is the configured web IP followed by the relative registration path.
		HTTPRequest request = new HTTPRequest (new Uri (GameConfigInfo.Instance.WebIp() + registrationUrl),BestHTTP.HTTPMethods.Post, RegistrationCallBack);
		request.AddField ("user_name", userName);
		request.AddField ("password", password);
		request.Send();
	}

	private void RegistrationCallBack(HTTPRequest originalRequest, HTTPResponse response)
	{
		// A null response is shown as a server error dialog.
		if (response == null)
		{
			Singleton<ProxyLogin>.Instance.OpenDialogERROR_MSG (LoginErrorType.Error_Sever, false, "error", null, false);
			return;
		}
		LitJson.JsonData jd = LitJson.JsonMapper.ToObject (response.DataAsText);

		var type = (int)jd ["return_code"];

		if (type != 0)
		{
			var msg = System.Text.RegularExpressions.Regex.Unescape(jd ["error_msg"].ToJson());
			
			Singleton<ProxyLogin>.Instance.OpenDialogERROR_MSG ((LoginErrorType)type, false, "error", null, false);

		}
		else
		{
			webRoleData = LitJson.JsonMapper.ToObject<WebRole_data>(jd ["user_data"].ToJson ());
			
			// The caller's callback runs before the automatic login starts.
			if(succeedCallBack != null)
			{
				succeedCallBack();
			}
			Singleton<ProxyLogin>.Instance.SendHttpLogin(webRoleData.user_name, webRoleData.password, null, true);
			
		}
	}

	

}
