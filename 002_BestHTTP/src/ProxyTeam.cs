/*
 * Keeps the client's copy of team state and exchanges it with the game server: the player's own
 * team record, the recommended or searched teams, the members, the applicants, the logo flags,
 * queued invitations and team records. Request methods build protobuf messages and send them
 * through GameSocketManager. Replies come in through MessageCenter observers, which Init registers
 * via AddListener and Remove detaches. Each reply is deserialized into the cached fields, then a
 * MSG_TEAM event is broadcast or a tooltip or UI is opened, so views re-read the getters. Several
 * handlers write into _myteamData's fields, so they expect a team data reply to have set it first.
 */
using UnityEngine;
using System.Collections.Generic;
using NorlaLix;
using MSG;
using System;

public class ProxyTeam : Singleton<ProxyTeam>,IProxy
{
    /// <summary>
    /// The player's own team record. Each team data reply replaces it whole, and team_id 0 marks
    /// that the player is in no team.
    /// </summary>
    MSG.msg_TeamData _myteamData;
    /// <summary>
    /// Replaced by both the team list reply and the search reply. getAllowlist filters it.
    /// </summary>
    List<MSG.msg_TeamData> _recommendlist = new List<msg_TeamData>();
    List<MSG.msg_TeamMemberData> _memberlist = new List<msg_TeamMemberData>();
    /// <summary>
    /// Replaced by the apply list reply. Single entries are removed by APPLY_LIST_CHANGE replies
    /// and the whole list by CLEAN_APPLY_LIST_REQ replies.
    /// </summary>
    List<MSG.msg_TeamMemberData> _applyList = new List<msg_TeamMemberData>();
    List<TeamFlag> _logoList = new List<TeamFlag>();
    /// <summary>
    /// Queue of invitation requests as the server echoed them. The entry at index 0 is the one
    /// shown in the confirmation dialog.
    /// </summary>
    List<MSG.msg_TeamCommonReq> _inviteList = new List<msg_TeamCommonReq>();
    /// <summary>
    /// Starts at -1 and is only stored and returned here, through the Set/Get pairs below.
    /// </summary>
    int _selectLogo = -1;
    int _selectTeam = -1;
    /// <summary>
    /// Set by GetTeamRecord and invoked after each team record reply.
    /// </summary>
    Callback _getDynamiclistBack;
    //新加动态战报集合
    List<MSG.msg_TeamRecord> _Dynamiclist = new List<MSG.msg_TeamRecord>();
    /// <summary>
    /// Returns the live list, so later replies and ClearDynamicList change what the caller holds.
    /// </summary>
    public List<MSG.msg_TeamRecord> GetdynamicInfolist()
    {
        return _Dynamiclist;
    }  

    /// <summary>
    /// Handlers reassign several of these fields to newly deserialized lists. A reference taken
    /// earlier therefore goes stale, and callers should read again after the matching broadcast.
    /// </summary>
    public msg_TeamData getTeamData
    {
        get { return _myteamData; }
    }
   
    public List<MSG.msg_TeamData> getCommmendlist
    {
        get { return _recommendlist; }
    }

    public List<MSG.msg_TeamMemberData> getApplylist
    {
        get { return _applyList; }
    }

    public List<MSG.msg_TeamMemberData> getMemberlist
    {
        get { return _memberlist; }
    }

    public List<TeamFlag> getLogolist
    {
        get { return _logoList;}
    }

    /// <summary>
    /// Listeners are attached after base initialisation, so team replies are only handled once Init
    /// has run.
    /// </summary>
    public override void Init()
    {
        base.Init();
        AddListener();
        
    }

    public void sortMemberlist()
    {
        // Sorts in place, so anyone holding the getMemberlist reference sees the new order.
        _memberlist.Sort(MemberSort);
    }

    /// <summary>
    /// Ordering: ascending last_time, then descending member_type, then descending player_lv.
    /// Example: last_time and member_type equal, a.player_lv 10 and b.player_lv 30, so the result
    /// is 30 - 10 = 20 &gt; 0 and b sorts before a.
    /// </summary>
    public int MemberSort(MSG.msg_TeamMemberData a,MSG.msg_TeamMemberData b)
    {
        if (a.last_time == b.last_time)
        {
            if (a.member_type == b.member_type)
            {
                if (a.player_lv == b.player_lv)
                {
                    return 0;
                }
                else
                {
                    return b.player_lv - a.player_lv;
                }
            }
            else 
            {
                return b.member_type - a.member_type;
            }

        }
        else
        {
            return a.last_time - b.last_time;
        }
   
    }
    /// <summary>
    /// Listeners are detached after base.Remove; ReleaseListener removes every observer
    /// added in AddListener.
    /// </summary>
    public override void Remove()
    {
        base.Remove();
        ReleaseListener();

        
    }

    /// <summary>
    /// Registers 15 handlers. MSG_CREATE_TEAM_RES is routed to MSG_TEAM_DATA_RES, while
    /// MSG_TEAM_DATA_RES goes to MSG_MY_TEAM_DATA_RES, so the handler names do not match the
    /// message names one to one.
    /// </summary>
    public void AddListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_CREATE_TEAM_RES,MSG_TEAM_DATA_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_TEAM_DATA_CHANGE_RES, MSG_TEAM_DATA_CHANGE_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_TEAM_NAME_CHANGE_RES, MSG_TEAM_NAME_CHANGE_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_TEAM_LIST_RES,MSG_TEAM_LIST_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_TEAM_MEMBER_RES,MSG_TEAM_MEMBER_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_TEAM_APPLY_LIST_RES, MSG_TEAM_APPLY_LIST_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_TEAM_SEARCH_RES, MSG_TEAM_SEARCH_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_TEAM_MEMBER_LIST_RES,MSG_TEAM_MEMBER_LIST_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_JOIN_TEAM_RES,MSG_JOIN_TEAM_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_REMOVE_MEMBER_RES,MSG_REMOVE_MEMBER_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_ESC_TEAM_RES,MSG_ESC_TEAM_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_TEAM_COMMON_RES, MSG_TEAM_COMMON_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_TEAM_DATA_RES, MSG_MY_TEAM_DATA_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_TEAM_ERROR_CODE, MSG_TEAM_ERROR_CODE);
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_TEAM_RECORD_RES, MSG_TEAM_RECORD_RES);
    }
    /// <summary>
    /// Must mirror AddListener pair for pair. A handler added there and not removed here stays
    /// attached after Remove.
    /// </summary>
    public void ReleaseListener()
    {

        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_TEAM_NAME_CHANGE_RES, MSG_TEAM_NAME_CHANGE_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_CREATE_TEAM_RES, MSG_TEAM_DATA_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_TEAM_DATA_RES,MSG_MY_TEAM_DATA_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_TEAM_DATA_CHANGE_RES,MSG_TEAM_DATA_CHANGE_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_TEAM_SEARCH_RES,MSG_TEAM_SEARCH_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_TEAM_LIST_RES,MSG_TEAM_LIST_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_TEAM_MEMBER_LIST_RES,MSG_TEAM_MEMBER_LIST_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_JOIN_TEAM_RES,MSG_JOIN_TEAM_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_REMOVE_MEMBER_RES,MSG_REMOVE_MEMBER_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_ESC_TEAM_RES,MSG_ESC_TEAM_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_TEAM_MEMBER_RES,MSG_TEAM_MEMBER_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_TEAM_ERROR_CODE,MSG_TEAM_ERROR_CODE);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_TEAM_RECORD_RES, MSG_TEAM_RECORD_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_TEAM_COMMON_RES, MSG_TEAM_COMMON_RES);
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_TEAM_APPLY_LIST_RES, MSG_TEAM_APPLY_LIST_RES);
    }

   /// <summary>
   /// A null message leaves the old list in place, but SHOW_TEAM_LIST is still broadcast, so views
   /// redraw with the previous data.
   /// </summary>
   void MSG_TEAM_LIST_RES(byte[] _data)
    {

        MSG.SyncTeamMsg msg = GameSocketManager.ProtoBuf_Deserialize<SyncTeamMsg>(_data);
        if(null!=msg)
        {
           _recommendlist = msg._list;
        }
        Messenger.Broadcast(MSG_TEAM.SHOW_TEAM_LIST.ToString());
    }
   /// <summary>
   /// A null reply empties the applicant list. TeamReqUI opens in both cases.
   /// </summary>
   void MSG_TEAM_APPLY_LIST_RES(byte[] _data)
   {
       MSG.SyncTeamMemberMsg msg = GameSocketManager.ProtoBuf_Deserialize<SyncTeamMemberMsg>(_data);
       if (null != msg)
       {
          _applyList = msg._list;
       }
       else
       {
           _applyList.Clear();
       }
       UIManager.Instance.OpenUI(UIType.TeamReqUI);
       
   }

    /// <summary>
    /// Registered for the create-team reply. On success it stores the new team, shows the success
    /// tooltip and broadcasts CREATE_TEAM. A null reply changes nothing and shows nothing.
    /// </summary>
    void MSG_TEAM_DATA_RES(byte[] _data)
    {
        msg_TeamData data = GameSocketManager.ProtoBuf_Deserialize<msg_TeamData>(_data);
        if (null != data)
        {
            _myteamData = new msg_TeamData();
            _myteamData = data;
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamCREATE_SUCESS,null);
            Messenger.Broadcast(MSG_TEAM.CREATE_TEAM.ToString());
        }
    }

    /// <summary>
    /// Replaces the team record and broadcasts CHANGE_TEAM. SHOW_INFO_UI() supplies the local
    /// player's member_type, and when that is 2 or 3 a further tooltip is opened.
    /// </summary>
    void MSG_TEAM_DATA_CHANGE_RES(byte[] _data)
    {
        msg_TeamData data = GameSocketManager.ProtoBuf_Deserialize<msg_TeamData>(_data);
        if (null != data)
        {
            _myteamData = new msg_TeamData();
            _myteamData = data;
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamCHANGE_SUCESS,null);
            int type = SHOW_INFO_UI();
            if (type == 2 || type ==3)
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamCHANGE_SUCESS, null);
            }
            Messenger.Broadcast(MSG_TEAM.CHANGE_TEAM.ToString());
        }
    }

    /// <summary>
    /// Same replacement as the data change reply, but with no tooltip.
    /// </summary>
    void MSG_TEAM_NAME_CHANGE_RES(byte[] _data)
    {
        msg_TeamData data = GameSocketManager.ProtoBuf_Deserialize<msg_TeamData>(_data);
        if (null != data)
        {
            _myteamData = new msg_TeamData();
            _myteamData = data;
            Messenger.Broadcast(MSG_TEAM.CHANGE_TEAM.ToString());
        }
    }
    /// <summary>
    /// Only sends the request. The cached name changes when MSG_TEAM_NAME_CHANGE_RES arrives.
    /// </summary>
    public void MSG_CHANGE_TEAM_NAME(string name)
    {
        MSG.msg_StringValue msg = new MSG.msg_StringValue();
        msg._value = name;
        GameSocketManager.Instance.SendMsg(MSG.MSG_TYPE.MSG_TEAM_NAME_CHANGE_REQ, msg, GameSocketType.GameServer);
    }
    /// <summary>
    /// Reply with the player's own team. On success it also builds the logo list, once.
    /// </summary>
    void MSG_MY_TEAM_DATA_RES(byte[] _data)
    {
        msg_TeamData data = GameSocketManager.ProtoBuf_Deserialize<msg_TeamData>(_data);
        if (null != data)
        {
            _myteamData = new msg_TeamData();
            _myteamData = data;
           
            InitTeamLogoList();
        }
        else
        {
            // A null reply means no team; team_id 0 is the "not in a team" marker also set after
            // dissolution or leaving. An empty record is created when none was stored yet.
            if (_myteamData == null)
            {
                _myteamData = new msg_TeamData();
            }
            _myteamData.team_id = 0;
        }
        // Broadcast in both branches, so views re-check team_id whether or not a team came back.
        Messenger.Broadcast(MSG_TEAM.CREATE_TEAM.ToString());
    }

    /// <summary>
    /// A single member update, merged into the member list by AddData.
    /// </summary>
    void MSG_TEAM_MEMBER_RES(byte[] _data)
    {
        MSG.msg_TeamMemberData data = GameSocketManager.ProtoBuf_Deserialize<MSG.msg_TeamMemberData>(_data);
        if (null != data)
        {
            AddData(data);
            Messenger.Broadcast(MSG_TEAM.SHOW_MEMBER_LIST.ToString());
            
        }
    }

    /// <summary>
    /// Inserts or updates by player_id. A known member is replaced at the same position, and only a
    /// new member raises team_member_num. Example: four members and an unknown id gives Count 5 and
    /// team_member_num 5.
    /// </summary>
    void AddData(msg_TeamMemberData data)
    {
        bool isadd = true;
        for (int i = 0; i < _memberlist.Count;i++ )
        {
            if (_memberlist[i].player_id == data.player_id)
            {
                _memberlist[i] = data;

                // member_type 3 copies this member into the team's leader id, dan and name, and
                // then broadcasts CHANGE_MEMBER.
                if (data.member_type == 3)
                {
                    _myteamData.team_leader_id = data.player_id;
                    _myteamData.team_leader_dan = data.season_dan;
                    _myteamData.team_leader_name = data.player_name;
                    Messenger.Broadcast(MSG_TEAM.CHANGE_MEMBER.ToString());
                }
                isadd = false;
                break;
            }
            
        }

        if (isadd)
        {
            _memberlist.Add(data);
            _myteamData.team_member_num = _memberlist.Count;
        }
    }
    /// <summary>
    /// Handles replies to every msg_TeamCommonReq sub-type. data.msg_req echoes the original
    /// request, and its msg_type selects the branch. Any code first goes to the tooltip mapping.
    /// Then come the code-12 tooltips, the join success tooltip and applicant removal. The early
    /// return stops all non-OK codes before the state changes below.
    /// </summary>
    void MSG_TEAM_COMMON_RES(byte[] _data)
    {
        msg_TeamCommonRes data = GameSocketManager.ProtoBuf_Deserialize<msg_TeamCommonRes>(_data);
        if (null != data)
        {

            int content_type = (int)(data.msg_req.msg_type);
             SHOW_TEAM_ERROR_CODE(data.err_code);
             // Code 12 is absent from SHOW_TEAM_ERROR_CODE, so it gets its tooltips here. For a
             // search, the recommend list is also emptied and redrawn.
             if (data.err_code == 12)
             {
                 if(content_type ==(int)msg_TeamCommonReq.CHILD_TYPE.TEAM_SEARCH)
                 {
                     _recommendlist.Clear();
                     Messenger.Broadcast(MSG_TEAM.SHOW_TEAM_LIST.ToString());
                     TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamNO_EXIST, null);

                 }
                 else if (content_type == (int)msg_TeamCommonReq.CHILD_TYPE.APPLY_JOIN)
                 {
                     TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TEAM_HAVE_DESTORY, null);
                 }
             }

             if (content_type == (int)msg_TeamCommonReq.CHILD_TYPE.APPLY_JOIN && data.err_code == (int)msg_TEAM_ERR.CODE_TYPE.ERROR_OK)
             {
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.JOIN_TEAM_SUC, null);
             }
             if (content_type == (int)msg_TeamCommonReq.CHILD_TYPE.APPLY_LIST_CHANGE)
             {
                 // An APPLY_LIST_CHANGE reply removes the applicant even on error, so a handled or
                 // stale application leaves the list either way.
                 _applyList.RemoveAll(
                        (msg_TeamMemberData j) =>
                        {
                            return j.player_id == data.msg_req.player_id;
                        });
                 Messenger.Broadcast(MSG_TEAM.SHOW_APPLY_LIST.ToString());
             }

             // Codes above ERROR_OK end here. The branches below run only when err_code is
             // ERROR_OK or lower.
             if (data.err_code > (int)msg_TEAM_ERR.CODE_TYPE.ERROR_OK)
             {
                 return;
             }
            

            if (content_type == (int)msg_TeamCommonReq.CHILD_TYPE.CLEAN_APPLY_LIST_REQ)
            {
                _applyList.Clear();
                Messenger.Broadcast(MSG_TEAM.SHOW_APPLY_LIST.ToString());
            }
            else if (content_type == (int)msg_TeamCommonReq.CHILD_TYPE.REMOVE_MEMBER)
            {
                // Removes every entry with the kicked player's id, then recounts team_member_num
                // from the list.
                _memberlist.RemoveAll(
                       (msg_TeamMemberData j) =>
                       {
                           return j.player_id == data.msg_req.player_id;
                       });
                _myteamData.team_member_num = _memberlist.Count;
                Messenger.Broadcast(MSG_TEAM.SHOW_MEMBER_LIST.ToString());
            }
            else if (content_type == (int)msg_TeamCommonReq.CHILD_TYPE.DISSOLUTION)
            {
                // Dissolving and leaving both set the same team_id 0 marker as a null team data
                // reply, and broadcast CREATE_TEAM so views switch to the no-team state.
                _myteamData.team_id = 0;
                Messenger.Broadcast(MSG_TEAM.CREATE_TEAM.ToString());
            }
            else if (content_type == (int)msg_TeamCommonReq.CHILD_TYPE.ESC_TEAM)
            {
                _myteamData.team_id = 0;
                Messenger.Broadcast(MSG_TEAM.CREATE_TEAM.ToString());
            }
            else if (content_type == (int)msg_TeamCommonReq.CHILD_TYPE.TEAM_INVITATION)
            {
                // int.Parse throws if the stored local player id is not numeric. When the echoed
                // player_id is someone else, only a tooltip is shown, and only on success. When it
                // is the local player, the request is queued.
                if (data.msg_req.player_id != int.Parse(ProxyLogin.Instance.GetDbPlayerData().player_id))
                {
                    if (data.err_code == (int)msg_TEAM_ERR.CODE_TYPE.ERROR_OK)
                    {
                        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TEAM_INVITE_CONTENT, null);
                    }
                }
                else
                {
                    // The dialog opens at once only when no invitation is pending and no battle is
                    // active. Otherwise the request just waits in the queue, and the queue
                    // advances through cancel.
                    if (_inviteList.Count == 0 && !BattleManager.Instance.IsEnterBattle)
                    {
                        _inviteList.Add(data.msg_req);
                        invite();
                    }
                    else
                    {
                        _inviteList.Add(data.msg_req);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sends APPLY_JOIN with the team id in int_value. Chat team data is cleared right after
    /// sending, without waiting for the reply.
    /// </summary>
    public void JionTeam(int id)
    {
        msg_TeamCommonReq msg = new msg_TeamCommonReq();
        msg.msg_type = MSG.msg_TeamCommonReq.CHILD_TYPE.APPLY_JOIN;
        msg.int_value = id;
        GameSocketManager.Instance.SendMsg(MSG.MSG_TYPE.MSG_TEAM_COMMON_REQ, msg, GameSocketType.GameServer);
        ProxyChat.Instance.ClearTeamDatas();
    }
    /// <summary>
    /// Accepting applies to the team of the head invitation and drops every other queued
    /// invitation.
    /// </summary>
    void agree()
    {
        JionTeam(_inviteList[0].int_value);
        _inviteList.Clear();
    }
    /// <summary>
    /// Declining removes the head and, if more remain, shows the next dialog after a 0.3 second
    /// timer.
    /// </summary>
    void cancel()
    {
        _inviteList.RemoveAt(0);
        if (_inviteList.Count > 0)
        {
            TimerManager.Instance.Excute(0.3f, invite);
        }
    }
    /// <summary>
    /// The dialog text takes player_name and str_value from the head request. Its OK and Cancel
    /// buttons call agree and cancel.
    /// </summary>
    void invite()
    {
        if (_inviteList.Count == 0)
            return;
        TooltipUI.Instance.OpenOKCancelTooltip(string.Format(TextUtil.INVITE_CORRECT, _inviteList[0].player_name, _inviteList[0].str_value), TextUtil.OK, TextUtil.Cancel, agree, cancel, 0, false);
    }
    /// <summary>
    /// Unlike the team list reply, a null search reply neither changes the list nor broadcasts.
    /// </summary>
    void MSG_TEAM_SEARCH_RES(byte[] _data)
    {
        MSG.SyncTeamMsg msg = GameSocketManager.ProtoBuf_Deserialize<SyncTeamMsg>(_data);
        if (null != msg)
        {
            _recommendlist = msg._list;
            Messenger.Broadcast(MSG_TEAM.SHOW_TEAM_LIST.ToString());
        }
    }

    /// <summary>
    /// Replaces the whole member list, updates team_member_num and broadcasts both the list and the
    /// member change events.
    /// </summary>
    void MSG_TEAM_MEMBER_LIST_RES(byte[] _data)
    {
        MSG.SyncTeamMemberMsg msg = GameSocketManager.ProtoBuf_Deserialize<SyncTeamMemberMsg>(_data);
        if (null != msg)
        {
            _memberlist = msg._list;
            _myteamData.team_member_num = _memberlist.Count;
            Messenger.Broadcast(MSG_TEAM.SHOW_MEMBER_LIST.ToString());
            Messenger.Broadcast(MSG_TEAM.CHANGE_MEMBER.ToString());
        }
    }
    void MSG_JOIN_TEAM_RES(byte[] _data)
    {
        

    }
    void MSG_REMOVE_MEMBER_RES(byte[] _data)
    {
        MSG.msg_TeamMemberData msg = GameSocketManager.ProtoBuf_Deserialize<MSG.msg_TeamMemberData>(_data);
        if (null != msg)
        {
           
        }
    }
    void MSG_ESC_TEAM_RES(byte[] _data)
    {
        

    }
    /// <summary>
    /// Error notifications reuse the same code-to-tooltip mapping as the common reply.
    /// </summary>
    void MSG_TEAM_ERROR_CODE(byte[] _data)
    {
        MSG.NotifyErrorMsg msg = GameSocketManager.ProtoBuf_Deserialize<NotifyErrorMsg>(_data);
        if (null != msg)
            SHOW_TEAM_ERROR_CODE(msg.err_code);
    }
    /// <summary>
    /// Codes not listed here, among them 0, 12, 19 and 23, show no tooltip.
    /// </summary>
    void SHOW_TEAM_ERROR_CODE(int type)
    {
         switch(type)
         {
             case 1:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamSAME_NAME,null);
                 break;
             case 2:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamINVALID_NAME,null);
                 break;
             case 3:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamDIAMOND_LIMIT,null);
                 break;
             case 4:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamTICKET_LIMIT,null);
                 break;
             case 5:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamNONSUPPORT_MONEY_TYPE,null);
                 break;
             case 6:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamNONE_NAME,null);
                 break;
             case 7:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamWORD_LIMITE,null);
                 break;
             case 8:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamNO_PERMISSION,null);
                 break;
             case 9:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamERROR_CHOICE,null);
                 break;
             case 10:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamWAIT_LIST,null);
                 break;
             case 11:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamFULL_PEOPLE,null);
                 break;
             case 13:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamHAVE_TEAM,null);
                 break;
             case 14:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamNUM_LIMITE,null);
                 break;
             case 15:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TeamTIME_LIMIT,null);
                 break;
             case 16:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.NO_TEAM_MEMBER,null);
                 break;
             case 17:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.YOU_NOHAVE_TEAM,null);
                 break;
             case 18:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TEAM_NOT_ALLOW, null);
                 break;
             case 20:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.INVITATION_TIMES_LIMITE, null);
                 break;
             case 21:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TEAM_LEADER_ERROR, null);
                 break;
             case 22:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TEAM_NORMAL_ERROR, null);
                 break;
             case 24:
                 TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.TEAM_MEMBER_NOONLINE, null);
                 break;
         }
    }

    void MSG_DISSOLUTION_TEAM_RES(byte[] _data)
    {

    }

    /// <summary>
    /// Builds the flags only while the list is empty, so later team data replies do not add
    /// duplicates. The count read from parameter 5004 gives flags with ids 1 to count. For example,
    /// count 3 gives flags 1, 2 and 3.
    /// </summary>
    public void InitTeamLogoList()
    {
        if (_logoList.Count == 0)
        {
            int count = ParameterConfig.FindparameterById(5004, false).value; //获取数量
            for (int i = 1; i <= count; i++)
            {
                TeamFlag flag = new TeamFlag();
                flag.Init(i);
                _logoList.Add(flag);
            }
        }
       
    }
    /// <summary>
    /// typeNum is sent as the team_logo value. The reply is handled by MSG_TEAM_DATA_RES.
    /// </summary>
    public void MSG_CREATE_TEAM(string name,int typeNum)
    {
        MSG.msg_CreateTeam msg = new MSG.msg_CreateTeam();
        msg.team_name = name;
        msg.team_logo = typeNum;
        GameSocketManager.Instance.SendMsg(MSG.MSG_TYPE.MSG_CREATE_TEAM_REQ, msg, GameSocketType.GameServer);
    }

    /// <summary>
    /// Uses _myteamData.team_id, so the own team record must already be loaded. The reply arrives
    /// as MSG_TEAM_APPLY_LIST_RES.
    /// </summary>
    public void MSG_APPLY_LIST()
    {
        MSG.msg_TeamCommonReq msg = new MSG.msg_TeamCommonReq();
        msg.msg_type =  msg_TeamCommonReq.CHILD_TYPE.APPLY_LIST_REQ;
        msg.int_value = _myteamData.team_id;
        GameSocketManager.Instance.SendMsg(MSG.MSG_TYPE.MSG_TEAM_COMMON_REQ, msg, GameSocketType.GameServer);
    }
    /// <summary>
    /// Its success reply empties _applyList in the CLEAN_APPLY_LIST_REQ branch of
    /// MSG_TEAM_COMMON_RES.
    /// </summary>
    public void CLEAR_APPLY_LIST()
    {
      
        msg_TeamCommonReq msg = new msg_TeamCommonReq();
        msg.msg_type = msg_TeamCommonReq.CHILD_TYPE.CLEAN_APPLY_LIST_REQ;
        msg.int_value = _myteamData.team_id;
        GameSocketManager.Instance.SendMsg(MSG.MSG_TYPE.MSG_TEAM_COMMON_REQ,msg, GameSocketType.GameServer);
    }

    public void SetSelectLogoId(int id)
    {
        _selectLogo = id;
    }
    public int GetSelectLogoId()
    {
        return _selectLogo;
    }

    public void SetSelectTeam(int id)
    {
        _selectTeam = id;
    }
    public int GetSelectTeam()
    {
        return _selectTeam;
    }
    /// <summary>
    /// Builds a new list on each call, keeping only recommended teams whose team_condition equals
    /// CONDITION_NO.
    /// </summary>
    public List<MSG.msg_TeamData> getAllowlist()
    {
        List<MSG.msg_TeamData> allowlist = new List<msg_TeamData>();
        for (int i = 0; i < _recommendlist.Count;i++ )
        {
            if (_recommendlist[i].team_condition == (int)Team_Condition.CONDITION_NO)
            {
                allowlist.Add(_recommendlist[i]);
            }
        }
        
        return allowlist;
    }
    /// <summary>
    /// The server's reply sets team_id to 0 in the ESC_TEAM branch of MSG_TEAM_COMMON_RES.
    /// </summary>
    public void MSG_ESC_TEAM()
    {
        msg_TeamCommonReq msg = new msg_TeamCommonReq();
        msg.msg_type = msg_TeamCommonReq.CHILD_TYPE.ESC_TEAM;
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_TEAM_COMMON_REQ, msg, GameSocketType.GameServer);
    }

    /// <summary>
    /// On success, the REMOVE_MEMBER branch of MSG_TEAM_COMMON_RES removes this player_id from the
    /// member list.
    /// </summary>
    public void MSG_KICK_TEAM(int id)
    {
        msg_TeamCommonReq msg = new msg_TeamCommonReq();
        msg.msg_type = msg_TeamCommonReq.CHILD_TYPE.REMOVE_MEMBER;
        msg.player_id = id;
        GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_TEAM_COMMON_REQ, msg, GameSocketType.GameServer);
    }
    /// <summary>
    /// Refused locally while the member list holds more than one entry. With 0 or 1 entries the
    /// request is sent.
    /// </summary>
    public void MSG_DESTORY_TEAM()
    {
        if (_memberlist.Count > 1)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.TeamDESTORY_TEAM,null);
            return;
        }

        msg_TeamCommonReq msg = new msg_TeamCommonReq();
        msg.msg_type = msg_TeamCommonReq.CHILD_TYPE.DISSOLUTION;
        GameSocketManager.Instance.SendMsg(MSG.MSG_TYPE.MSG_TEAM_COMMON_REQ, msg, GameSocketType.GameServer);
    }
    /// <summary>
    /// Sends the target id and the requested member_type. MSG_TEAM_COMMON_RES has no branch for
    /// MEMBER_CHANGE, so its reply only passes through the error tooltip.
    /// </summary>
    public void MSG_CHANGE_TEAM(int id,int memberType)
    {
        msg_TeamCommonReq msg = new msg_TeamCommonReq();
        msg.msg_type = msg_TeamCommonReq.CHILD_TYPE.MEMBER_CHANGE;
        msg.int_value = memberType;
        msg.player_id = id;
        GameSocketManager.Instance.SendMsg(MSG.MSG_TYPE.MSG_TEAM_COMMON_REQ, msg, GameSocketType.GameServer);
    }

    /// <summary>
    /// Chooses FriendInfoUI's functionType from the local player's member_type and the target's
    /// member_type. For the player's own entry the result is 2 when the own type is 3, else 1.
    /// Example with another member: own type 2 and target type 1 gives 4. When no rule matches, for
    /// instance own type 0 because the player is not in the list, functionType stays 0.
    /// </summary>
    public void SHOW_INFO_UI(msg_TeamMemberData data) //公会界面数据显示
    {
        int functionType = 0;
        int typeNum = SHOW_INFO_UI();
        if (data.player_id == int.Parse(ProxyLogin.Instance.GetDbPlayerData().player_id))
        {
            if (typeNum == 3)
            {
                functionType = 2;// 功能界面
            }
            else
            {
                functionType = 1;//个人信息
            }
        }
        else
        {
            if (typeNum== 1 ||(typeNum == 2 && data.member_type == 3))
            {
                functionType = 3;
            }
            else if (typeNum == 2 && data.member_type == 1)
            {
                functionType = 4;
            }
            else if (typeNum == 3 && data.member_type == 2)
            {
                functionType = 5;
            }
            else if (typeNum == 3 && data.member_type == 1)
            {
                functionType = 6;
            }
        }

        FriendInfoUI.Instance.Show(data.player_id, false, functionType);
    }

   /// <summary>
   /// Returns the local player's member_type from the member list, or 0 when the player is not in
   /// it. The player id is parsed again on each iteration.
   /// </summary>
   public  int SHOW_INFO_UI() //公会界面数据显示
   {
       for (int i = 0; i < _memberlist.Count; i++)
       {
           if (_memberlist[i].player_id == int.Parse(ProxyLogin.Instance.GetDbPlayerData().player_id))
           {
              return _memberlist[i].member_type;
           }
       }
       return 0;
   }

   /// <summary>
   /// Returns 1 when any member has member_type 2, whoever it is, and 0 otherwise, including for an
   /// empty list.
   /// </summary>
   public int GET_IS_LEADER()
   {
       for (int i = 0; i < _memberlist.Count; i++)
       {
           if (_memberlist[i].member_type == 2)
           {
               return 1;
           }
       }
       return 0;
   }

   public Sprite GetTeamIcon(int id)
   {
       // Ids below 10 are zero-padded: 7 gives team_icon_07_l and 12 gives team_icon_12_l.
       if (id < 10)
           return UIPathDefines.GetSpriteByPath("Atlas_TeamUI", "team_icon_0" + id + "_l");
       else
           return UIPathDefines.GetSpriteByPath("Atlas_TeamUI", "team_icon_" + id + "_l");
   }

   public MSG.msg_TeamRecord GetTeamRecordByIndex(int index)
   {
       // Out-of-range indexes give null rather than throwing.
       if (index < 0 || index >= _Dynamiclist.Count)
       {
           return null;
       }
       return _Dynamiclist[index];
   }

   /// <summary>
   /// Overwrites any earlier callback. The request carries the id and then a flag that is 1 while
   /// the record cache is empty and 0 once it holds entries.
   /// </summary>
   public void GetTeamRecord(Callback callback,int id)
   {
       _getDynamiclistBack = callback;
      
       msg_IntValues msg = new msg_IntValues();
       msg._value.Add(id);
       int isfirst = 1;
       if (_Dynamiclist.Count>0)
       {
           isfirst = 0;
       }
        //0 表示后面  1 表示开始
       msg._value.Add(isfirst); 
       GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_TEAM_RECORD_REQ,msg,GameSocketType.GameServer);
   }

   /// <summary>
   /// Appends only non-null entries not already in the list, as judged by List.Contains with the
   /// type's equality. The callback runs even for a null reply, and it is kept, so it also fires
   /// for later replies.
   /// </summary>
   void MSG_TEAM_RECORD_RES(byte[] _data)
   {
       MSG.SyncTeamRecoredMsg msg = GameSocketManager.ProtoBuf_Deserialize<SyncTeamRecoredMsg>(_data);
       if (null != msg)
       {
           foreach (var data in msg._list)
           {    
               if ((null != data) && (!_Dynamiclist.Contains(data)))
               {
                   _Dynamiclist.Add(data);
               }
           }
       }
       if (null != _getDynamiclistBack)
       {
           _getDynamiclistBack();      
       }
   }

   /// <summary>
   /// Emptying the cache makes the next GetTeamRecord send the flag 1 again.
   /// </summary>
   public void ClearDynamicList()
   {
       if (null != _Dynamiclist && _Dynamiclist.Count > 0)
       {
           _Dynamiclist.Clear();
       }
   }

   /// <summary>
   /// Sets only the own team, recommend and member references to null. The applicant, invitation,
   /// logo and record lists keep their contents.
   /// </summary>
   public void ClearAllDatas()
   {
       _myteamData = null;
       _recommendlist = null;
       _memberlist = null;
   }
}
