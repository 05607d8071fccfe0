/*
 * Caches the rank, season and record sync messages the server pushes, so other code can read them.
 * It also handles the first-rank inheritance exchange and rank reward claims. MSG_SYNC_RANK
 * compares each new rank message with the cached one to decide on a dynamic feed post and a
 * rank-up broadcast. It then moves the cached message into _oldSyncRankMsg, and
 * JudeGolryTypeChange compares that against the new one. Both reward response types go to one
 * handler.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 排名模块代理类
/// Caches the latest rank, season and record sync messages; ClearAllDatas resets them on re-login.
/// </summary>
public class ProxyRank : Singleton<ProxyRank>, IProxy
{
    /// <summary>
    /// Stays null until the first rank sync arrives, and again after ClearAllDatas.
    /// </summary>
    public MSG.SyncRankMsg SyncRankMsg;

	/// <summary>
	/// Holds the rank message that was current before the latest sync, for comparison in
	/// JudeGolryTypeChange.
	/// </summary>
	private MSG.SyncRankMsg _oldSyncRankMsg;

    public MSG.SyncSeasonMsg SyncSeasonMsg;
	
	public MSG.SyncRankRecordMsg SyncRankRecordMsg;
	
	/// <summary>
	/// Set when a record sync deserialises to non-null, and cleared when the first-rank response
	/// arrives.
	/// </summary>
	public bool isFirst;
	
	public bool isRank = true;//是否是排位界面

	public ProxyRank()
	{

	}

	public override void Init()
	{
		base.Init ();
		AddListener();
	}

	public override void Remove()
	{
		base.Remove();
		ReleaseListener();
	}
	
    public void AddListener()
    {
        MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_SYNC_RANK, MSG_SYNC_RANK);
        MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_SYNC_SEASON, MSG_SYNC_SEASON);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_SYNC_RANK_RECORD,MSG_SYNC_RANK_RECORD);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_FIRST_RANK_RES, MSG_FIRST_RANK_RES);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_GET_RANK_REWARD_RES, MSG_GET_RANK_REWARD_RES);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_GET_CAREERRANK_REWARD_RES, MSG_GET_RANK_REWARD_RES);
	}

    public void ReleaseListener()
    {
        MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_SYNC_RANK, MSG_SYNC_RANK);
        MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_SYNC_SEASON, MSG_SYNC_SEASON);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_SYNC_RANK_RECORD,MSG_SYNC_RANK_RECORD);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_FIRST_RANK_RES, MSG_FIRST_RANK_RES);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_GET_RANK_REWARD_RES, MSG_GET_RANK_REWARD_RES);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_GET_CAREERRANK_REWARD_RES, MSG_GET_RANK_REWARD_RES);
	}

    public int GetRankCardGroup()
    {
        // With no sync yet, 0 is returned and an error is logged.
        if(SyncRankMsg == null)
        {
            RENMERIODebuger.LogError("错误");
            return 0;
        }
        int groupid = SyncRankMsg.card_group;
        bool containsGroup = Singleton<ProxyCard>.Instance.ContainsCardGroup(groupid);
        // Falls back to the default group when ProxyCard no longer holds the synced group. For
        // example, if the synced group 3 no longer exists, the default id is returned.
        return containsGroup ? groupid : Singleton<ProxyCard>.Instance.GetDefaultCardGroupID();
    }

    private void MSG_SYNC_RANK(byte[] _msgData)
	{
	    string str = System.Text.Encoding.BigEndianUnicode.GetString(_msgData);
		MSG.SyncRankMsg syncRankMsg = GameSocketManager.ProtoBuf_Deserialize<MSG.SyncRankMsg>(_msgData);
		if(SyncRankMsg !=null)
		{
			var old_TournamentConfig_tournament = TournamentConfig.FindtournamentById(SyncRankMsg.max_rank);
			var new_TournamentConfig_tournament = TournamentConfig.FindtournamentById(syncRankMsg.max_rank);
			// Posts only when max_rank's tournament rankType rises and lands at 4 or above. A rise
			// from 3 to 4 posts, and a rise from 2 to 3 does not. This branch reads
			// SyncSeasonMsg.season_id, so a season sync is expected to have arrived first.
			if(old_TournamentConfig_tournament.rankType < new_TournamentConfig_tournament.rankType && new_TournamentConfig_tournament.rankType >= 4)
			{
				var season = TournamentSeason.FindtournamentseasonById((int)SyncSeasonMsg.season_id);
				if(season  != null)
				{
					
					Singleton<ProxyDynamic>.Instance.httpdynamicSend(string.Format(TextUtil.LevelDynamic, season.season_name, new_TournamentConfig_tournament.szName),5, string.Empty, false);
				}		
			}


			// The rank-up broadcast compares the raw max_rank numbers and is independent of the
			// rankType check above.
			if(SyncRankMsg.max_rank < syncRankMsg.max_rank)
			{
				// 升级
				Messenger.Broadcast<int>(MSG_RANK.RANK_UP.ToString (),syncRankMsg.max_rank);
			}
		}

		//排位首次同步  请求服务器大礼包排位卡卡
		if (SyncRankMsg == null && syncRankMsg != null)
		{
			// Runs before the field is assigned, so listeners get the new message as the argument
			// while SyncRankMsg is still null.
			Messenger.Broadcast<MSG.SyncRankMsg>(MSG_RANK.GET_RANK_MSG.ToString(),syncRankMsg);
		}
		// The old value must be saved before it is overwritten, and the update broadcast comes
		// last so listeners see both fields already set.
		_oldSyncRankMsg = SyncRankMsg;
        SyncRankMsg = syncRankMsg;
		Messenger.Broadcast(MSG_SYNCRANK.MSG_SYNCRANK_UPDATE.ToString ());
	}

	private void MSG_SYNC_SEASON(byte[] _msgData)
	{
        SyncSeasonMsg = GameSocketManager.ProtoBuf_Deserialize<MSG.SyncSeasonMsg>(_msgData);
	}

	private void MSG_SYNC_RANK_RECORD(byte[] _msgData)
	{
		SyncRankRecordMsg = GameSocketManager.ProtoBuf_Deserialize<MSG.SyncRankRecordMsg>(_msgData);
		if(SyncRankRecordMsg!=null)
		{
			RENMERIODebuger.Log("ceshijinalai","");
			isFirst = true;
		}
	}
	//心相印请求
	public void MSG_FIRST_RANK_REQ()
	{
		MSG.EmptyMsg msg = new MSG.EmptyMsg();
		Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_FIRST_RANK_REQ, msg, GameSocketType.GameServer);
	}
	/// <summary>
	/// Ignores the payload, opens the grade inheritance UI and clears isFirst.
	/// </summary>
	public void MSG_FIRST_RANK_RES(byte[] _msgData)
	{
		RENMERIODebuger.LogError("MSG_FIRST_RANK_RES");
		UIManager.Instance.OpenUI(UIType.GradeInheritanceUI);
		isFirst = false;
		
	}
	//限时大礼包请求
	public void MSG_GET_RANK_REWARD_REQ(int rewardid)
	{
		MSG.msg_IntValue msg = new MSG.msg_IntValue();
		msg._value = rewardid;
		Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_GET_RANK_REWARD_REQ, msg, GameSocketType.GameServer);
		
	}

	/// <summary>
	/// Sends the same msg_IntValue shape as MSG_GET_RANK_REWARD_REQ, and its response is routed to
	/// the same handler.
	/// </summary>
	public void MSG_GET_CAREERRANK_REWARD_REQ(int rewardId)
	{
		MSG.msg_IntValue msg = new MSG.msg_IntValue();
		msg._value = rewardId;
		Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_GET_CAREERRANK_REWARD_REQ, msg, GameSocketType.GameServer);
	}
	
	//心相印响应
	private  void MSG_GET_RANK_REWARD_RES(byte[] _msgDatas)
	{
        // Both reward response types are parsed as UseItemResMsg and handed to AwardManager, and a
        // null result shows the award-failure tip.
        MSG.UseItemResMsg use_item_res = GameSocketManager.ProtoBuf_Deserialize<MSG.UseItemResMsg>(_msgDatas);
        if (use_item_res != null)
        {
            AwardManager.Instance.Reward(use_item_res);
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.AwardFail);
        }
	}
	
	//***************************重新登录时清除数据********************************
	public void ClearAllDatas()
	{
		SyncRankRecordMsg = null;
		isFirst = false;
		SyncRankMsg = null;
		_oldSyncRankMsg = null;
		SyncSeasonMsg = null;
	}

	//判断是否需要转换排位卡背
	public GolryType JudeGolryTypeChange()
	{
		// Walks the old use_cards_honor list by index and returns index+1 as a GolryType for the
		// first entry that differs. A difference at index 2 returns value 3. With no old message
		// or no difference, the result is Red.
		if (_oldSyncRankMsg != null)
		{
			for (int i = 0, length = _oldSyncRankMsg.use_cards_honor.Count; i < length; i++)
			{
				if (_oldSyncRankMsg.use_cards_honor[i] != SyncRankMsg.use_cards_honor[i])
				{
					return (GolryType)(i+1);
				}
			}
		}
		return GolryType.Red;
	}
}
