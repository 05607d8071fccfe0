/*
 * Fetches battle history from a web service over BestHTTP, keeps it in memory, and downloads
 * single battle recordings to local storage. Player record lists arrive through
 * GetPlayerBattleList and are grouped by battle type in _battleDict, de-duplicated by record_key.
 * Highlighted battles arrive through GetChoicenessBattleList and are stored by record_key in a
 * second dictionary, and GetBattleCards reads either cache to rebuild one side's deck. Downloading
 * is a two-step chain: GetBattleDataList asks for a download URL, then the file is fetched and
 * written under persistentDataPath/BattleRecord, with _downloadCallback reporting the outcome
 * once.
 */
using System.Collections.Generic;
using BestHTTP;
using LitJson;
using UnityEngine;
using System.IO;
using static Define;

public class ProxyBattleRecord : Singleton<ProxyBattleRecord>, IProxy
{
    /// <summary>
    /// Only one list callback is held, and each GetPlayerBattleList call replaces it, so whatever
    /// response arrives notifies the most recent caller.
    /// </summary>
    private Callback getBattleRecord;

    /// <summary>
    /// Both URLs are built once, when the singleton instance is constructed, from the configured
    /// server address.
    /// </summary>
    string reqBattleRecordUrl = GameConfigInfo.Instance.BattleRecordWebIp() + "/battle_record.php";
    string reqBattleDataUrl = GameConfigInfo.Instance.BattleRecordWebIp() + "/battle_msg_address.php";

    /// <summary>
    /// Maps int.Parse(battle_type) to the records of that type; within one list, record_key values
    /// stay unique.
    /// </summary>
    private Dictionary<int, List<BattleRecord>> _battleDict = new Dictionary<int, List<BattleRecord>>();
    /// <summary>
    /// Highlighted records keyed by record_key; a later response with the same key overwrites the
    /// entry.
    /// </summary>
    private Dictionary<string, BattleRecord> choicenessBattleRecordDic=new Dictionary<string, BattleRecord>();
    public void AddListener()
    {

    }
    public void ReleaseListener()
    {

    }

    public void ResBattleRecrodList(HTTPRequest originalRequest, HTTPResponse response)
    {
        // A null response still fires the callback, so the caller is notified, but the cache is
        // left as it was.
        if (response == null)
        {
            if (getBattleRecord != null)
            {
                getBattleRecord();
            }
            return;
        }
        string textStr = ToolUtils.UnicodeToString(response.DataAsText);
        JsonData json = JsonMapper.ToObject(textStr);
        int returnCode = (int)json["return_code"];
        if (returnCode == 0)
        {
            for (int i = 0; i < json["battle_record"].Count; i++)
            {
                Debug.LogError(json["battle_record"][i].ToJson());
                BattleRecord datas = JsonMapper.ToObject<BattleRecord>(json["battle_record"][i].ToJson());
                // battle_type arrives as a string and is parsed on each use; a value that is not
                // an integer makes int.Parse throw, which stops processing before the callback
                // runs.
                if (!_battleDict.ContainsKey(int.Parse(datas.battle_type)))
                {
                    _battleDict.Add(int.Parse(datas.battle_type), new List<BattleRecord>());
                }
				//去重
                if (!haveKey(_battleDict[int.Parse(datas.battle_type)], datas))
                {
                    _battleDict[int.Parse(datas.battle_type)].Add(datas);
                }
            }
        }
        else
        {
            RENMERIODebuger.LogError(json["error_msg"].ToJson());
            Singleton<ProxyLogin>.Instance.OpenDialogERROR_MSG((LoginErrorType)returnCode);
            // On a server error the whole cache is emptied, not just the requested type, and the
            // callback still runs afterwards.
            _battleDict.Clear();
        }
        if (getBattleRecord != null)
        {
            getBattleRecord();
        }
    }

    public void GetPlayerBattleList(int num, int type, Callback receiveCallBack, string player_id,string uid="")
    {
        getBattleRecord = receiveCallBack;
        // A num of 0 drops every cached record first, so later nonzero requests add onto a fresh
        // cache instead of mixing with earlier results.
        if (num == 0)
        {
            _battleDict.Clear();
        }
        HTTPRequest req = new HTTPRequest(new System.Uri(reqBattleRecordUrl), HTTPMethods.Post, ResBattleRecrodList);
        // Unlike GetBattleList, uid and player_id come from the caller here, and the choiceness
        // and season fields are fixed at 0.
        req.AddField("uid", uid);
        req.AddField("player_id", player_id);
        req.AddField("number", num.ToString());
        req.AddField("battle_type", type.ToString());
        req.AddField("is_choiceness", "0");
        req.AddField("season_dan", "0");
        req.Send();
    }

    public int GetRecordCount()
    {
        // Counts by concatenating every type's list; for example, 3 records of type 1 and 2 of
        // type 2 give 5.
        List<BattleRecord> recList = new List<BattleRecord>();
        foreach(List<BattleRecord> records  in _battleDict.Values)
        {
            recList.AddRange(records);
        }
        return recList.Count;
    }

    public List<BattleRecord> GetBattleRecords(int type)
    {
        List<BattleRecord> recList = new List<BattleRecord>();
        if (_battleDict.ContainsKey(type))
        {
            // Returns the cached list itself, so changes made by the caller alter the cache; an
            // unknown type gives a new empty list.
            recList = _battleDict[type];
        }
        return recList;
    }

    public void GetBattleDataList(string key, System.Action<bool> downloadCallback = null)
    {
        HTTPRequest req = new HTTPRequest(new System.Uri(reqBattleDataUrl), HTTPMethods.Post, ResBattleDataList);
        req.AddField("uid", Singleton<ProxyLogin>.Instance.LoginMsg.uid);
        req.AddField("player_id", Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        req.AddField("record_key", key);
        req.Send();
        // Stored after Send; a second download request made before the first finishes replaces it,
        // so the first caller is never told the result.
        _downloadCallback = downloadCallback;
    }

    private System.Action<bool> _downloadCallback;
    public void ResBattleDataList(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response == null)
        {
            if (_downloadCallback != null)
            {
                _downloadCallback(false);
                _downloadCallback = null;
            }
            return;
        }
        string textStr = ToolUtils.UnicodeToString(response.DataAsText);
        JsonData json = JsonMapper.ToObject(textStr);
        int returnCode = (int)json["return_code"];
        // Only a zero code with a non-empty URL continues to the download; any other code or an
        // empty URL returns without invoking or clearing _downloadCallback.
        if (returnCode == 0)
        {
            string download_url = (string)json["down_load_url"];
            if (!string.IsNullOrEmpty(download_url))
            {
                DownloadBattleRecordFile(download_url);
            }
        }
    }

    void DownloadBattleRecordFile(string url)
    {
        // No method is given, so the file is fetched with the library's default request method.
        HTTPRequest req = new HTTPRequest(new System.Uri(url), DownloadBattleRecordFileCallback);
        req.Send();
    }

    void DownloadBattleRecordFileCallback(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response == null)
        {
            if (_downloadCallback != null)
            {
                _downloadCallback(false);
                _downloadCallback = null;
            }
            return;
        }
        string textStr = ToolUtils.UnicodeToString(response.DataAsText);

        // The body is parsed only to read record_key, which names the saved file; the raw response
        // bytes, not the converted text, are what get written.
        BattleRecordDatas json = null;
        try
        {
            json = JsonMapper.ToObject<BattleRecordDatas>(textStr);
        }
        catch
        {
            TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, TextUtil.GetBattleRecordError, TextUtil.OK, null, null, 0);
            if (_downloadCallback != null)
            {
                _downloadCallback(false);
                _downloadCallback = null;
            }
            return;
        }
        string recordPath = GetRecordFilePath(json.record_key);
        if (recordPath == null)
        {
            TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, TextUtil.GetBattleRecordError, TextUtil.OK, null, null, 0);
            if (_downloadCallback != null)
            {
                _downloadCallback(false);
                _downloadCallback = null;
            }
            return;
        }
        // The directory is created on first use so that WriteAllBytes has a folder to write into.
        if (!Directory.Exists(Application.persistentDataPath + "/" + "BattleRecord/"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/" + "BattleRecord/");
        }
        File.WriteAllBytes(recordPath, response.Data);
        // Listeners receive the record_key on success, apart from the one-shot callback, which is
        // cleared after use.
        Messenger.Broadcast(MSG_UI.MSG_UI_DOWNLOAD_BATTLE_RECORD_SUCCESS.ToString(), json.record_key);
        if (_downloadCallback != null)
        {
            _downloadCallback(true);
            _downloadCallback = null;
        }
    }

    string GetRecordFilePath(string recordKey)
    {
        if (string.IsNullOrEmpty(recordKey))
        {
            return null;
        }
        // GetFullPath plus a trailing separator lets the prefix check below compare whole path
        // segments.
        string recordDir = Path.GetFullPath(Application.persistentDataPath + "/" + "BattleRecord/");
        if (!recordDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            recordDir += Path.DirectorySeparatorChar;
        }
        string recordPath = Path.GetFullPath(recordDir + recordKey);
        // Rejects any key that resolves outside the folder or to the folder itself: "abc" yields
        // .../BattleRecord/abc and passes, while "../x" resolves into the parent folder, fails
        // StartsWith and gives null.
        if (recordPath.Length <= recordDir.Length || !recordPath.StartsWith(recordDir, System.StringComparison.Ordinal))
        {
            return null;
        }
        return recordPath;
    }

    #region methons_fun
    ///去重复
    bool haveKey(List<BattleRecord> recList, BattleRecord record)
    {
        // Linear scan comparing record_key with Equals, so the cost of each insert grows with the
        // size of the list.
        bool haveKey = false;
        for (int i = 0, max = recList.Count; i < max; i++)
        {
            if (recList[i].record_key.Equals(record.record_key))
            {
                haveKey = true;
                break;
            }
        }
        return haveKey;
    }
    ///获取卡组内容
    public List<Card> GetBattleCards(string key,bool friend)
    {
        // Highlighted battles are searched first, so a key found in both caches takes its data
        // from the highlighted one.
        BattleRecord recordItem = null;
        //先查看精彩对战字典！
        if (choicenessBattleRecordDic.ContainsKey(key))
        {
            recordItem = choicenessBattleRecordDic[key];
        }
        else//如果精彩对战字典没有 那么查看个人战绩
        {
            foreach (List<BattleRecord> recrod in _battleDict.Values)
            {
                foreach (BattleRecord rec in recrod)
                {
                    if (rec.record_key == key)
                    {
                        recordItem = rec;
                        // This break leaves only the inner loop; the outer loop keeps scanning
                        // other types, so a later match would replace this one.
                        break;
                    }
                }
            }
        }
        
        List<Card> cardList = new List<Card>();
        if (recordItem != null)
        {
            // friend picks the fs_cards string, otherwise es_cards; a missing record or an empty
            // string yields an empty list.
            string cardStr = friend?recordItem.fs_cards:recordItem.es_cards;
            if (!string.IsNullOrEmpty(cardStr))
            {
                List<CardGroupIDAndLv> idandLvList = ToolUtils.ToHexCardGroupAndLV(cardStr);
                foreach (CardGroupIDAndLv cgIDandLv in idandLvList)
                {
                    RENMERIODebuger.LogALNOZO(string.Format("id:{0},lv:{1}", cgIDandLv.id, cgIDandLv.lv));
                    // Each decoded id and level pair is mapped to a config id before a Card is
                    // built with the decoded level.
                    int configID = CardUtil.GetCardConfigId(cgIDandLv.id);
                    cardList.Add(new Card(configID, cgIDandLv.lv));
                }
            }
        }
        return cardList;
    }

    ///获取精彩对战
    public void GetChoicenessBattleList(int num,int rank=0)
    {
        // Highlighted lists use battle type 1 and choiceness 1; the clear below runs right after
        // Send, before this request's response handler adds entries.
        GetBattleList(num, 1, 1, rank, ResChoicenessBattleList);
        if (num == 0)
        {
            choicenessBattleRecordDic.Clear();
        }
    }

    ///查看战绩(1)、查看对战(2)
    void GetBattleList(int num, int battleType, int choiceness, int rank,OnRequestFinishedDelegate callback)
    {
        // uid and player_id come from the current login data, so this needs a logged-in player.
        HTTPRequest req = new HTTPRequest(new System.Uri(reqBattleRecordUrl), HTTPMethods.Post, callback);
        req.AddField("uid", Singleton<ProxyLogin>.Instance.LoginMsg.uid);
        req.AddField("player_id", Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        req.AddField("number", num.ToString());
        req.AddField("battle_type", battleType.ToString());
        req.AddField("is_choiceness", choiceness.ToString());
        req.AddField("season_dan", rank.ToString());
        req.Send();
    }
    //查看对战列表返回！
    void ResChoicenessBattleList(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response == null)
        {
            // A null response only shows an error tooltip; no message is broadcast, so GET_SUCESS
            // listeners receive nothing.
            TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, TextUtil.GetBattleRecordError, TextUtil.OK, null, null, 0);
            return;
        }
        RENMERIODebuger.LogError(response.DataAsText);
        string textStr = ToolUtils.UnicodeToString(response.DataAsText);
        JsonData json = JsonMapper.ToObject(textStr);
        int returnCode = (int)json["return_code"];
        if (returnCode == 0)
        {
            List<BattleRecord> records=ParseJson(json["battle_record"]);
            for(int i=0,max= records.Count; i < max; i++)
            {
                string key = records[i].record_key;
                if (!choicenessBattleRecordDic.ContainsKey(key))
                {
                    choicenessBattleRecordDic.Add(key, records[i]);
                }
                else
                {
                    choicenessBattleRecordDic[key] = records[i];
                }
            }
            // The broadcast carries only this response's records, not the whole dictionary.
            Messenger.Broadcast(MSG_BATTLE_RECORD.GET_SUCESS.ToString(), records);
        }
        else
        {
            RENMERIODebuger.LogError(json["error_msg"].ToJson());
            // Unlike the player list path, an error here leaves the highlighted cache untouched.
            Singleton<ProxyLogin>.Instance.OpenDialogERROR_MSG((LoginErrorType)returnCode);
        }
    }
    
    List<BattleRecord> ParseJson(JsonData recordJson)
    {
        List<BattleRecord> records = new List<BattleRecord>();
        // A null JsonData gives an empty list; each element is round-tripped through ToJson into a
        // BattleRecord.
        if (recordJson != null)
        {
            for (int i = 0, max = recordJson.Count; i < max; i++)
            {
                BattleRecord rec = JsonMapper.ToObject<BattleRecord>(recordJson[i].ToJson());
                records.Add(rec);
            }
        }
        return records;
    }
    #endregion
}

public class BattleRecord
{
    /// <summary>
    /// All fields are strings filled by JsonMapper from keys with the same names; record_key
    /// identifies a record in both caches and names its saved file.
    /// </summary>
    public string record_key;
    public string battle_type;
    public string battle_time;
    public string round;
    public string win_type;
    public string record_time;
    public string like_num;

    public string first_side;
    public string fs_name;
    public string fs_skin;
    public string fs_head;
    public string fs_head_frame;
    public string fs_rank;
    public string fs_cards;
    public string fs_cards_colour;
    public string fs_fighting;

    public string enmy_side;
    public string es_name;
    public string es_skin;
    public string es_head;
    public string es_head_frame;
    public string es_rank;
    public string es_cards;
    public string es_cards_colour;
    public string es_fighting;
}
