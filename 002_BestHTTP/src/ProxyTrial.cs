/*
 * Holds the client-side trial state: trial records pushed by the game server, rank rows fetched
 * over HTTP, and the selected stage id. Init registers the handlers for the trial-list and reward
 * responses with the message center, and Remove unregisters them. Each handled response updates
 * the cached data or hands rewards to AwardManager, then broadcasts a UI refresh. The config
 * lookups scan TrialConfig by stage id or by weekday. InitUrl must run before httpTrialSend, whose
 * response rebuilds the rank list and then invokes the stored callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MSG;
using LitJson;

public class ProxyTrial : Singleton<ProxyTrial>, IProxy
{
    /// <summary>
    /// Null until a trial list decodes successfully, and null again after ClearAllDatas;
    /// GetCurMsgTrial checks for this.
    /// </summary>
    private List<msg_TrialData>   _mTrialData;
    /// <summary>
    /// Rebuilt only when a rank response has return_code 0, and null until then.
    /// </summary>
    private List<TrialInfos> _mTrislRankInfos;    
    private int _stage_id;
    /// <summary>
    /// A single slot, so a second httpTrialSend before the first reply arrives replaces it, and
    /// both replies then invoke the later callback.
    /// </summary>
    private Callback _RankInfosback;
    /// <summary>
    /// Left holding the last rank row parsed, as a side effect of the parsing loop.
    /// </summary>
    public TrialInfos datainfos;
    public List<msg_TrialData> getTrialData
    {
        get
        {
            return _mTrialData;
        }
    }
    public List<TrialInfos> getTrialInfos
    {
        get
        {
            return _mTrislRankInfos;
        }
    }
    public int getstage_id
    {
        get
        {
            return _stage_id;
        }
    }
    public void SetStageid(int stage_id)
    {
        _stage_id = stage_id;
    }
    /// <summary>
    /// Stays empty until InitUrl runs, and new Uri throws UriFormatException on an empty string, so
    /// httpTrialSend fails before that.
    /// </summary>
    public string phpTrialRankUrl = string.Empty;//立即挑战排行

    public override void Init()
    {
        base.Init();
        AddListener();
    }
    public override void Remove()
    {
        base.Remove();
        ReleaseListener();
    }

    public void InitUrl()
    {
        phpTrialRankUrl = GameConfigInfo.Instance.GameRankWebIp() + "trial_rank.php";
    }
    #region UI驱动数据


    public void AddListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_TRIAL_LIST_RES,
                                   new Callback_NetMessage_Handle(MSG_TRIAL_DATA_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG_TYPE.MSG_TRIAL_REWAED_RES,
                                   new Callback_NetMessage_Handle(MSG_TASK_REWAED_RES));
    }

    public void ReleaseListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_TRIAL_LIST_RES,
                                     new Callback_NetMessage_Handle(MSG_TRIAL_DATA_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG_TYPE.MSG_TRIAL_REWAED_RES,
                                     new Callback_NetMessage_Handle(MSG_TASK_REWAED_RES));
    }

    #region NetMessage_Handle
    /// <summary>
    /// 试炼列表
    /// </summary>
    /// <param name="_data"></param>
    private void MSG_TRIAL_DATA_RES(byte[] _data)
    {
        SyncTrialData _msg = GameSocketManager.ProtoBuf_Deserialize<SyncTrialData>(_data);
        // If decoding yields null, the previous list is kept, but the refresh below is still
        // broadcast.
        if (_msg != null)
        {
            _mTrialData = new List<msg_TrialData>();
            _mTrialData = _msg._list;
        }
        Messenger.Broadcast(MSG_UI.MSG_UI_REFRESH_TRIAL.ToString());
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="_msgData"></param>
    private void MSG_TASK_REWAED_RES(byte[] _msgData)
    {
        UseItemResMsg _msg = GameSocketManager.ProtoBuf_Deserialize<UseItemResMsg>(_msgData);
        // The decoded message is passed on without a null check.
        Singleton<AwardManager>.Instance.Reward(_msg);
        Messenger.Broadcast(MSG_UI.MSG_UI_REFRESH_TRIAL_REWARD.ToString());
    }
    /// <summary>
    /// 请求当前试炼数据
    /// </summary>
    /// <param name="StageId">当前ID</param>
    /// <returns>返回当前数据</returns>
    public msg_TrialData GetCurMsgTrial(int StageId)
    {
        if (_mTrialData == null)
        {
            return null;
        }
        // A linear scan that returns the first record whose trial_id matches, or null if none
        // does.
        for (int i = 0; i < _mTrialData.Count; i++)
        {
            if (_mTrialData[i].trial_id == StageId)
            {
                return _mTrialData[i];
            }
        }
        return null;
    }
#endregion
#endregion
    #region 配置数据

    /// <summary>
    /// 根据周返回试炼数据
    /// </summary>
    /// <param name="week">周几</param>
    /// <returns></returns>
    public List<TrialConfig.trial> getlistByWeek(int week)
    {
        List<TrialConfig.trial> nowTrialList = new List<TrialConfig.trial>();
        var trialLists = TrialConfig.GetDict().Values.ToList();

        for (int i = 0; i < trialLists.Count; i++)
        {
            // The week field lists days separated by "~". For example, "1~3~5" gives 1, 3 and 5,
            // so week 3 matches. Empty pieces are dropped ("1~~3" gives 1 and 3), and int.Parse
            // throws on a non-numeric piece. A day listed twice adds the trial twice.
            string[] curBossWeek = trialLists[i].week.Split(new string[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < curBossWeek.Length; j++)
            {
                if (int.Parse(curBossWeek[j]) == week)
                {
                    nowTrialList.Add(trialLists[i]);
                }
            }
        }
        return nowTrialList;
    }

    /// <summary>
    /// 判断当前boss今天时候开启
    /// </summary>
    /// <param name="BossId"></param>
    /// <returns></returns>
    public bool getCurrentBossIsToday(int week, int BossId)
    {
        var trialLists = TrialConfig.GetDict().Values.ToList();

        for (int i = 0; i < trialLists.Count; i++)
        {
            // Only entries whose stage_id equals BossId have their week field checked; every other
            // entry is skipped.
            if (trialLists[i].stage_id != BossId)
            {
                continue;
            }
            string[] curBossWeek = trialLists[i].week.Split(new string[] { "~" }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < curBossWeek.Length; j++)
            {
                if (int.Parse(curBossWeek[j]) == week)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 通过stageid获TrialConfig.trial
    /// </summary>
    /// <param name="stageId"></param>
    public TrialConfig.trial getCurrentById(int stageId)
    {

        // Returns the first match in the dictionary's value order, or null.
        var trialLists = TrialConfig.GetDict().Values.ToList();
        for (int i = 0; i < trialLists.Count; i++)
        {
            if (stageId == trialLists[i].stage_id)
            {
                return trialLists[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 返回当前物品奖励
    /// </summary>
    /// <param name="data">当前数据结构</param>
    /// <returns></returns>
    public List<Trial> getCurrentReward(TrialConfig.trial data)
    {
        // The four award slots are checked in order, and slots with null or empty items are
        // skipped. The slot number is passed through, so if item_1 is empty and item_2 is set, the
        // result holds one Trial carrying slot 2.
        List<Trial> nowStarts = new List<Trial>();
        if (!string.IsNullOrEmpty(data.award_item_1))
        {
            Trial trial = new Trial(data.award_item_1, data.boss_type, data.award_need_1, 1, data.stage_id);
            nowStarts.Add(trial);
        }
        if (!string.IsNullOrEmpty(data.award_item_2))
        {
            Trial trial = new Trial(data.award_item_2, data.boss_type, data.award_need_2, 2, data.stage_id);
            nowStarts.Add(trial);
        }
        if (!string.IsNullOrEmpty(data.award_item_3))
        {
            Trial trial = new Trial(data.award_item_3, data.boss_type, data.award_need_3, 3, data.stage_id);
            nowStarts.Add(trial);
        }
        if (!string.IsNullOrEmpty(data.award_item_4))
        {
            Trial trial = new Trial(data.award_item_4, data.boss_type, data.award_need_4, 4, data.stage_id);
            nowStarts.Add(trial);
        }
        return nowStarts;
    }

    #endregion
    #region UI请求协议
    /// <summary>
    /// 挑战战斗请求
    /// </summary>
    /// <param name="stageLvId"></param>
    public void MSG_TRIAL_BATTLE_REQ(uint stageLvId, uint cardGroup = 0, Action callback = null)
    {
        ReqChallengeBattleMsg data = new ReqChallengeBattleMsg();
        data.stage_id = stageLvId;
        data.card_group = cardGroup;
        // The reply is not handled in this class; only the request is sent here.
        Singleton<GameSocketManager>.Instance.SendMsg(MSG_TYPE.MSG_TRIAL_BATTLE_REQ, data, GameSocketType.GameServer);
    }
    #endregion
    #region http
    public void httpTrialSend(Callback callback, string trial_stageId)
    {
        // Stored before sending because the reply arrives later in _httpTrialSendback.
        _RankInfosback = callback;
        BestHTTP.HTTPRequest request = new BestHTTP.HTTPRequest(new Uri(phpTrialRankUrl), BestHTTP.HTTPMethods.Post, _httpTrialSendback);
        request.AddField("player_id", Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        // The stage id is passed through ToolUtils.FilterWord before it is posted; the player id
        // comes from the login proxy.
        request.AddField("Trial_stageId", ToolUtils.FilterWord(trial_stageId));
        request.Send();
    }
    private void _httpTrialSendback(BestHTTP.HTTPRequest originalRequest, BestHTTP.HTTPResponse response)
    {
        // Unicode escapes in the body are converted before the JSON is parsed.
        string _data = ToolUtils.UnicodeToString(response.DataAsText);
        JsonData _json = JsonMapper.ToObject(_data);
        int return_code = (int)_json["return_code"];
        // On a non-zero code, the existing rank list is kept and the callback is not invoked.
        if (return_code == 0)
        {
            _mTrislRankInfos = new List<TrialInfos>();
            // Each rank_list element is serialized back to JSON and mapped to a TrialInfos; null
            // results are skipped.
            for (int i = 0; i < _json["rank_list"].Count; i++)
            {
                datainfos = JsonMapper.ToObject<TrialInfos>(_json["rank_list"][i].ToJson());
                if (datainfos != null)
                    _mTrislRankInfos.Add(datainfos);
            }
            if (_RankInfosback != null)
                _RankInfosback();
        }
    }

    #endregion
    /// <summary>
    /// Maps 0 to 6 to weekday characters, with 0 standing for Sunday as in DayOfWeek. Any other
    /// value returns an empty string.
    /// </summary>
    public string numtoString(int day)
    {
        string days = string.Empty;
        switch (day)
        {
            case 1:
                days = "一";
                break;
            case 2:
                days = "二";
                break;
            case 3:
                days = "三";
                break;
            case 4:
                days = "四";
                break;
            case 5:
                days = "五";
                break;
            case 6:
                days = "六";
                break;
            case 0:
                days = "日";
                break;
            default:
                break;
        }
        return days;
    }
    /// <summary>
    /// Clears only the cached data; the stage id, URL, stored callback and listeners are left as
    /// they are.
    /// </summary>
    public void ClearAllDatas()
    {
        datainfos = null;
        _mTrialData = null;
        _mTrislRankInfos = null;
    }
}
/// <summary>
/// One rank row, filled by JsonMapper from a rank_list element by matching field names; all fields
/// are strings.
/// </summary>
public class TrialInfos
{
    public string id;
    public string player_name;
    public string icon;
    public string head_frame;  //头像框id
    public string progress;
}
