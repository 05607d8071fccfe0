/*
 * Fetches the announcement list from the web server with a BestHTTP POST and keeps the parsed
 * result in Annstr. GetAnnoucementList sends the request to WebIp plus the announcement path, and
 * ResAnnoucementList handles the reply. A return_code of 0 fills Annstr from the data field and
 * broadcasts GET_ANNOUCEMENT_SUCCESS. Any other code shows a failure tooltip. Parsing errors are
 * logged and swallowed.
 */
using System;
using BestHTTP;
using UnityEngine;
using LitJson;

public class ProxyAnnoucement : Singleton<ProxyAnnoucement>, IProxy
{
    public Annoucement Annstr;
    public string SaveKey = "AnnoucementData";
    public string SavaTime = "AnnoucementTime";

    string reqAnnUrl = "/announcement_list.php";
    public ProxyAnnoucement()
    {
    }

    public void AddListener()
    {
    }

    public void ReleaseListener()
    {
    }

    public void GetAnnoucementList()
    {
        HTTPRequest request = new HTTPRequest(new Uri(GameConfigInfo.Instance.WebIp() + reqAnnUrl), HTTPMethods.Post, ResAnnoucementList);
        request.Send();
    }

    /// <summary>
    /// If response is null, reading DataAsText throws, and the catch below only logs it, so no
    /// tooltip is shown.
    /// </summary>
    public void ResAnnoucementList(HTTPRequest originalRequest, HTTPResponse response)
    {
        try
        {
            string data = ToolUtils.UnicodeToString(response.DataAsText);
            JsonData jd = JsonMapper.ToObject(data);
            // The cast throws when return_code is missing or not an int, which also lands in the
            // catch.
            int result = (int)jd["return_code"];
            if (result == 0)
            {
                Annstr = new Annoucement();

                RENMERIODebuger.Log(jd["data"].ToJson());
                // Only the data node is re-serialized and mapped, so its keys must match the
                // Annoucement field names.
                Annstr = JsonMapper.ToObject<Annoucement>(jd["data"].ToJson());

                var oldData = PlayerPrefs.GetString(SaveKey);

                Messenger.Broadcast(MSG_LOGIN.GET_ANNOUCEMENT_SUCCESS.ToString());
            }
            else
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.GetFailAnnoucement);
            }
        }
        catch (Exception)
        {
            RENMERIODebuger.LogError("GetAnnoucementList 解析错误");
        }
    }
}

public class Annoucement
{
    public string id;
    public string title;
    public string content;
    public string is_automatic;//是否自动弹出
    public string is_first_pop; //是否第一次弹出
}
