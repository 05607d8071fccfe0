/*
 * Fetches leaderboards and season records over HTTP and caches them for the UI. Each of the three
 * rank requests (game honor, world honor and popularity) computes a key, stamps the send time in
 * rankTimeDict, stores a callback and sends a POST. Its reply handler parses the JSON rank_list
 * into PlayerInfo objects stored in playerDict under that key, and GetRank then reads a player's
 * position from a cached list. The tournament request fills tournamentRecordList, from which the
 * season getters pick the current, best and imprint entries. Every reply handler calls its stored
 * callback, whether parsing succeeded or not.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using LitJson;
using UnityEngine;
public class ProxyLevelRank : Singleton<ProxyLevelRank>,IProxy 
{
    /// <summary>
    /// Left empty: replies here arrive through HTTP request callbacks, not MessageCenter.
    /// </summary>
    public void AddListener()
    {
    }

    public void ReleaseListener()
    {
    }

    /// <summary>
    /// Selected rank view and colour; ClearAllDatas resets them, and nothing else in this class
    /// reads them.
    /// </summary>
    public GameRankType gameRankType = GameRankType.GameType;
    public GolryType gameGolryType = GolryType.Red;
    /// <summary>
    /// Cached rank lists keyed by rankkey: 10 × rank_type for game honor, 11 × rank_type for world
    /// honor, 100 for popularity.
    /// </summary>
    public Dictionary<int, List<PlayerInfo>> playerDict = new Dictionary<int, List<PlayerInfo>>();
    /// <summary>
    /// Server time at which each key's request was last sent, recorded before the reply arrives.
    /// </summary>
    public Dictionary<int, DateTime> rankTimeDict = new Dictionary<int, DateTime>();

    string reqTournamentRecordListUrl = "/tournament_record_list.php";

    Callback getTournamentCallBack;

    /// <summary>
    /// There is only one shared key field. Each request puts its own key back into it just before
    /// its reply handler reads it, and the handler then resets it to 0.
    /// </summary>
    int rankkey;

    public void GetHonorRankList(Callback honorCallBack,string player_id,string rank_type, string uid)
    {
        // rank_type must parse as an int, or int.Parse throws before any request is sent; e.g. "2"
        // gives key 20.
        rankkey = 10 * int.Parse(rank_type);
        if (rankTimeDict.ContainsKey(rankkey))
        {
            rankTimeDict[rankkey] = Singleton<ProxyLogin>.Instance.GetServerTime();
        }
        else
        {
            rankTimeDict.Add(rankkey, Singleton<ProxyLogin>.Instance.GetServerTime());
        }

        // Only one callback is kept, so a second call before the first reply makes both replies
        // call the newer callback.
        GetHonorGameCallBack = honorCallBack;
        Debug.LogError("rank_type: " + rank_type);
        int key = rankkey;
        var httpRequest = new HTTPRequest(new Uri(GameConfigInfo.Instance.GameRankWebIp() + "game_rank.php?player_id=" + player_id + "&uid=" + uid + "&rank_type=" + rank_type), HTTPMethods.Post, (req, resp) => { rankkey = key; ResHonorRankList(req, resp); });
        httpRequest.Send();
    }

    public void ResHonorRankList(HTTPRequest originalRequest, HTTPResponse response)
    {
        try
        {
			string result = ToolUtils.UnicodeToString(response.DataAsText);
			RENMERIODebuger.LogError(response.DataAsText);
            JsonData jsondata = JsonMapper.ToObject(response.DataAsText);

            // A return_code of 0 replaces this key's list with the parsed rank_list; any other
            // code keeps the previous list or adds an empty one, logs error_msg and shows the code
            // as a LoginErrorType dialog.
            int returnCode = (int)jsondata["return_code"];

            List<PlayerInfo> rankInfo = new List<PlayerInfo>();

            if (returnCode == 0)
            {
               for (int i = 0; i < jsondata["rank_list"].Count;i++ )
               {
                   rankInfo.Add(JsonMapper.ToObject<PlayerInfo>(jsondata["rank_list"][i].ToJson()));
               }

                if (playerDict.ContainsKey(rankkey))
                {
                    playerDict[rankkey] = rankInfo;
                }
                else
                {
                    playerDict.Add(rankkey, rankInfo);
                }
            }
            else
            {
                SetEmptyDatas();
                RENMERIODebuger.LogError(jsondata["error_msg"].ToJson());
                Singleton<ProxyLogin>.Instance.OpenDialogERROR_MSG((LoginErrorType)returnCode, false);
            }
        }
        catch(Exception)
        {
            // Any exception, such as a null response or text that does not parse as JSON, leaves
            // the key with its old list or an empty one.
            SetEmptyDatas();
        }

        // The key is reset and the callback then runs in every case, so callers must read
        // playerDict to see the result, since no argument is passed.
        rankkey = 0;
        if (GetHonorGameCallBack != null)
        {
            GetHonorGameCallBack();
        }
    }

    Callback GetHonorGameCallBack;
    Callback GetWorldHonorCallBack;
	Callback GetPopularityCallback;
	public string SelfPraise;

    public void GetWorldHonorRankList(Callback honorCallBack,string player_id, string rank_type, string uid)
    {
        // Uses factor 11, so for the same rank_type the world list sits apart from the game honor
        // list; "2" gives key 22.
        rankkey = 11 * int.Parse(rank_type);
        if (rankTimeDict.ContainsKey(rankkey))
        {
            rankTimeDict[rankkey] = Singleton<ProxyLogin>.Instance.GetServerTime();
        }
        else
        {
            rankTimeDict.Add(rankkey, Singleton<ProxyLogin>.Instance.GetServerTime());
        }

        GetWorldHonorCallBack = honorCallBack;
        int key = rankkey;
        var httpRequest = new HTTPRequest(new Uri(GameConfigInfo.Instance.GameRankWebIp() + "world_rank.php?player_id=" + player_id + "&uid=" + uid + "&rank_type=" + rank_type), HTTPMethods.Post, (req, resp) => { rankkey = key; ResWorldHonorRankList(req, resp); });
        httpRequest.Send();
    }

    public void ResWorldHonorRankList(HTTPRequest originalRequest, HTTPResponse response)
    {
        try
        {
			string result = ToolUtils.UnicodeToString(response.DataAsText);
            JsonData jsondata = JsonMapper.ToObject(response.DataAsText);

            List<PlayerInfo> rankInfo = new List<PlayerInfo>();

            int returnCode = (int)jsondata["return_code"];
            if (returnCode == 0)
            {
                for (int i = 0; i < jsondata["rank_list"].Count; i++)
                {
                    rankInfo.Add(JsonMapper.ToObject<PlayerInfo>(jsondata["rank_list"][i].ToJson()));
                }

                if (playerDict.ContainsKey(rankkey))
                {
                    playerDict[rankkey] = rankInfo;
                }
                else
                {
                    playerDict.Add(rankkey, rankInfo);
                }
            }
            else
            {
                SetEmptyDatas();
                RENMERIODebuger.LogError(jsondata["error_msg"].ToJson());
                Singleton<ProxyLogin>.Instance.OpenDialogERROR_MSG((LoginErrorType)((int)jsondata["error_msg"]), false);
            }
        }
        catch (Exception)
        {
            SetEmptyDatas();
        }

        rankkey = 0;
        if (GetWorldHonorCallBack != null)
        {
            GetWorldHonorCallBack();
        }
    }


    public void GetPopularityRankList(Callback popularCallBack, string player_id, string uid)
    {
		// Popularity has one fixed key, 100.
		rankkey = 100;
		if (rankTimeDict.ContainsKey(rankkey))
		{
			rankTimeDict[rankkey] = Singleton<ProxyLogin>.Instance.GetServerTime();
		}
		else
		{
			rankTimeDict.Add(rankkey, Singleton<ProxyLogin>.Instance.GetServerTime());
		}

		GetPopularityCallback = popularCallBack;
		int key = rankkey;
		var httpRequest = new HTTPRequest(new Uri(GameConfigInfo.Instance.GameRankWebIp() + "player_like_rank.php?player_id=" + player_id + "&uid=" + uid ), HTTPMethods.Post, (req, resp) => { rankkey = key; ResPopularityRankList(req, resp); });
		httpRequest.Send();
    }

	public void ResPopularityRankList(HTTPRequest originalRequest, HTTPResponse response)
	{
		try
		{
			string result = ToolUtils.UnicodeToString(response.DataAsText);
			JsonData jsondata = JsonMapper.ToObject(response.DataAsText);

			List<PlayerInfo> rankInfo = new List<PlayerInfo>();

			// self_like is read first and kept as text in SelfPraise; this reply has no
			// return_code, and success is judged by rank_list being present.
			SelfPraise = jsondata["self_like"].ToString();

			if (jsondata["rank_list"] != null)
			{
				for (int i = 0; i < jsondata["rank_list"].Count; i++)
				{
					rankInfo.Add(JsonMapper.ToObject<PlayerInfo>(jsondata["rank_list"][i].ToJson()));
				}

				if (playerDict.ContainsKey(rankkey))
				{
					playerDict[rankkey] = rankInfo;
				}
				else
				{
					playerDict.Add(rankkey, rankInfo);
				}
			}
			else
			{
				SetEmptyDatas();
				RENMERIODebuger.LogError(jsondata["error_msg"].ToJson());
				Singleton<ProxyLogin>.Instance.OpenDialogERROR_MSG((LoginErrorType)System.Enum.Parse(typeof(LoginErrorType), jsondata["error_msg"].ToString()), false);
			}
		}
		catch (Exception)
		{
			SetEmptyDatas();
		}

		rankkey = 0;
		if (GetPopularityCallback != null)
		{
			GetPopularityCallback();
		}
	}


    void SetEmptyDatas()
    {
        // Only fills a missing key with an empty list; a key that already has data keeps it, so a
        // failed refresh leaves the last good list.
        if (!playerDict.ContainsKey(rankkey))
        {
            playerDict[rankkey] = new List<PlayerInfo>();
        }
    }

    public int GetRank(int id,int key, GolryType golryType,bool isFilter = true)
    {
        // Returns the 1-based position of the first matching player in the list under key, or 999
        // when the key has no list, the list is empty or nobody matches; e.g. id 42 at index 2
        // returns 3.
        int res = 999;
        List<PlayerInfo> _Info;
        playerDict.TryGetValue(key, out _Info);
        if (_Info != null && _Info.Count != 0)
        {
            for (int i = 0; i < _Info.Count; i++)
            {
                // With isFilter set, the entry's h_type must also equal golryType as an int; id
                // and h_type go through int.Parse, and an exception from it is not caught here.
                if (isFilter)
                {
                    if (int.Parse(_Info[i].id) == id && (int)golryType == int.Parse(_Info[i].h_type))
                    {
                        res = i + 1;
                        break;
                    }
                }
                else
                {
                    if (int.Parse(_Info[i].id) == id)
                    {
                        res = i + 1;
                        break;
                    }
                }
            }
        }
        return res;
    }


	public void GetTourmentList(Callback recieveCallBack, string uid, string player_id)
	{
		getTournamentCallBack = recieveCallBack;
		// Unlike the rank requests, this one uses WebIp and sends uid and player_id as POST form
		// fields.
		var httpRequest = new HTTPRequest(new Uri(GameConfigInfo.Instance.WebIp() + reqTournamentRecordListUrl), HTTPMethods.Post, ResTournamentRecordList);
		httpRequest.AddField("uid", uid);
		httpRequest.AddField("player_id", player_id);
		httpRequest.Send();
	}

	List<LevelRank> levelRankList = new List<LevelRank>();
	List<TournamentRecord> tournamentRecordList = new List<TournamentRecord>();
	public void ResTournamentRecordList(HTTPRequest originalRequest, HTTPResponse response)
	{
		try
		{
			string result = ToolUtils.UnicodeToString(response.DataAsText);
			JsonData jsondata = JsonMapper.ToObject(result);

			int returnCode = (int)jsondata["return_code"];
			if (returnCode == 0)
			{
                // The list is cleared only on success, so a failed reply keeps the previous
                // records; the broadcast tells listeners the records changed.
                tournamentRecordList.Clear();
				for (int i = 0; i < jsondata["tournament_record_list"].Count; i++)
				{
					RENMERIODebuger.Log(jsondata["tournament_record_list"][i].ToJson());
					tournamentRecordList.Add(JsonMapper.ToObject<TournamentRecord>(jsondata["tournament_record_list"][i].ToJson()));
				}

                Messenger.Broadcast(MSG_HISTORYSEASON.RECORD_UPDATE_NOTICE.ToString());

			}
			else
			{
				RENMERIODebuger.LogError(jsondata["error_msg"].ToJson());

			}
		}
		catch (Exception)
		{
			RENMERIODebuger.LogError("php解析错误！： " + (response != null ? ToolUtils.UnicodeToString(response.DataAsText) : string.Empty));
		}

		// Called after success, error code and exception alike.
		if (getTournamentCallBack != null)
		{
			getTournamentCallBack();
		}
	}


    public List<LevelRank> GetLevelRecordList()
    {
        // Both list getters return null instead of an empty list.
        if (levelRankList != null && levelRankList.Count != 0)
        {
            return levelRankList;
        }
        else
        {
            return null;
        }
    }

    public List<TournamentRecord> GetTournamentRecordList()
    {
        if (tournamentRecordList != null && tournamentRecordList.Count!=0)
        {
            return tournamentRecordList;
        }
        else
        { 
            return null;
        }
    }
    public TournamentRecord GetCurrentRecord()
    {
        TournamentRecord record = null;
        foreach (TournamentRecord item in tournamentRecordList)
        {
            // Season "0" marks the current record here and in GetCurTournamentReocord; the first
            // such entry is returned.
            if (item.season.Equals("0"))
            {
                record = item;
                break;
            }
        }
        return record;
    }

    public void ClearAllDatas()
    {
        SelfPraise = string.Empty;
        tournamentRecordList.Clear();
        levelRankList.Clear();
        gameRankType = GameRankType.GameType;
        gameGolryType = GolryType.Red;
        playerDict.Clear();
        rankTimeDict.Clear();
    }
    public List<SeasonItem> GetSeasonRecordList()
    {
        // Returns three entries in order: the current season, the best season, and an imprint
        // entry counting records with max_rank of at least 26; missing records give zeros.
        List<SeasonItem> tempList = new List<SeasonItem>();
        int seasonPray = 0;
        if (tournamentRecordList != null && tournamentRecordList.Count > 0)
        {
            for (int i = 0, j = tournamentRecordList.Count; i < j; i++)
            {
                if (int.Parse(tournamentRecordList[i].max_rank) >= 26)
                {
                    seasonPray++;
                }
            }
        }
        SeasonItem curSeason = new SeasonItem(HistorySeasonType.Normal, GetCurTournamentReocord() != null ? int.Parse(GetCurTournamentReocord().max_rank) : 0, GetCurTournamentReocord() != null ? int.Parse(GetCurTournamentReocord().star) : 0, 0);
        tempList.Add(curSeason);
        SeasonItem maxSeason = new SeasonItem(HistorySeasonType.Max, GetMaxTournamentRecord() != null ? int.Parse(GetMaxTournamentRecord().max_rank) : 0, GetMaxTournamentRecord() != null ? int.Parse(GetMaxTournamentRecord().star) : 0, 0);
        tempList.Add(maxSeason);
        SeasonItem preSeason = new SeasonItem(HistorySeasonType.Imprint, 0, 0, seasonPray);
        tempList.Add(preSeason);

        return tempList;
    }

    public TournamentRecord GetMaxTournamentRecord()
    {
        int index = 0;
        TournamentRecord trr = null;

        if (tournamentRecordList != null && tournamentRecordList.Count > 0)
        {
            for (int i = 0, j = tournamentRecordList.Count; i < j; i++)
            {
                // The comparison uses >=, so on ties the later record wins; e.g. max_rank values
                // 5, 8, 8 pick index 2.
                if (int.Parse(tournamentRecordList[i].max_rank) >= int.Parse(tournamentRecordList[index].max_rank))
                {
                    index = i;
                }
            }

            trr = tournamentRecordList[index];

        }

        return trr;
    }
    public TournamentRecord GetCurTournamentReocord()
    {
        TournamentRecord trr = null;
        if (tournamentRecordList != null && tournamentRecordList.Count > 0)
        {
            for (int i = 0, j = tournamentRecordList.Count; i < j; i++)
            {
                if (tournamentRecordList[i].season.Equals("0"))
                {
                    trr = tournamentRecordList[i];
                    break;
                }
            }
        }

        return trr;
    }
}



public class LevelRank
{
    public string player_id;
    public string icon;
    public string player_name;
    public string level;
    public string head_frame;
}




/// <summary>
/// 赛季记录
/// </summary>
public class TournamentRecord
{
    /// <summary>
    /// All fields stay strings as read from JSON; the season getters convert max_rank and star with
    /// int.Parse.
    /// </summary>
    public string player_id;
    public string season;
    public string max_rank;
    public string star;
    public string max_wi_streak;
    public string season_win;
    public string season_lose;
    public List<string> cards_colour_use_times;
}

public class PlayerInfo
{
    /// <summary>
    /// LitJson maps each rank_list entry onto these fields by name; GetRank parses id and h_type as
    /// ints.
    /// </summary>
    public string id;
    public string dan_lv;
    public string dan_star;
    public string honor;
    public string h_type;
    public string player_name;
    public string level;
    public string icon;
	public string head_frame;
	public string skin;
	public string pedestal;
	public string server_id;
}
