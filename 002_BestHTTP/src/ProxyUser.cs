/*
 * Keeps the client's view of the player character in sync with the game server and serves it to
 * the UI. AddListener registers handlers that turn raw server bytes into protobuf messages. A full
 * char sync replaces the SyncCharMsg snapshot, and partial updates then patch fields of that same
 * snapshot. Look syncs merge owned look ids into lookDataDict, and _curChoiceDatas holds one
 * chosen look per type. The getters combine owned ids with config tables to build shop and
 * wardrobe lists. Init1 must run first, and Update polls for a deferred battle reconnect and a
 * pending client-update prompt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ProxyUser : Singleton<ProxyUser>, IProxy
{
	private static System.Action _firstStaticCallback;
	private static System.Action _secondStaticCallback;

	/// <summary>
	/// The numeric values are the look-type keys used in server messages and in lookDataDict, so
	/// renumbering one breaks matching; the last value is 13, not 10.
	/// </summary>
	public enum LookDataType
	{
		all = 0,
		cardBag = 1,
		cardDeck = 2,
		figure = 3,
		prop = 4,
		cardSkin = 5,
		pedestal = 6,
		cardBack = 7,
		headPortrait = 8,
		headPortraitBoard = 9,
        magiccontainer = 13
    }
	
	private static string SaveKey = "QualitySettingData";
	
	public int changelookid = -1;

	/// <summary>
	/// Replaced on every look sync. The dictionary can keep a reference to one of its id lists,
	/// because MSG_SYNC_LOOK adds a new type's list object itself rather than a copy.
	/// </summary>
	public MSG.SyncLookMsg SyncLookMsg;	
	/// <summary>
	/// Null until the first MSG_SYNC_CHAR. IsFirstUse, MSG_UPDATE_CHAR_DATA, the look and name
	/// responses, GetHeadData, GetChoiceIdByLookDataType and SaveRecordData dereference it without
	/// a check, so a full sync must arrive before they run.
	/// </summary>
	public MSG.SyncCharMsg SyncCharMsg;

	/// <summary>
	/// ExpRecord and LevelRecord are the exp and level saved by SaveRecordData at the last full
	/// sync. MSG_UPDATE_CHAR_DATA compares the patched values against them to decide whether to
	/// call OnExpChange.
	/// </summary>
	public int ExpRecord = 0;
	public int LevelRecord = 1;
	private int oldLv = -1;

	/// <summary>
	/// Backing field for NeedReconnectBattle. _reconnectBattleLogic marks a reconnect request that
	/// arrived before loading finished, which Update retries.
	/// </summary>
	private bool _needReconnectBattle = false;
	public bool ReconnectBattle = false;
	private bool _reconnectBattleLogic = false;

    /// <summary>
    /// Reassigned by GetHeadFrameData to the list returned by GetLookDataByType. For a synced type
    /// that is the list stored in lookDataDict, so changing this field's contents changes owned
    /// data.
    /// </summary>
    public List<uint> _ownheadframes = new List<uint>();

    public Define.ItemType itemType;  
    
    public QualitySettingData QualitySettingData;
	/// <summary>
	/// Maps the look type, as uint, to the owned look ids. Syncs only add ids, and only Clear
	/// removes them.
	/// </summary>
	Dictionary<uint, List<uint>> lookDataDict = new Dictionary<uint, List<uint>>();

	/// <summary>
	/// Holds at most one ImageData per look type, keyed by the type as int. AddCurEquip updates an
	/// existing entry in place instead of replacing it.
	/// </summary>
	Dictionary<int, MSG.ImageData> _curChoiceDatas = new Dictionary<int, MSG.ImageData> ();
    public ProxyUser()
    {

	}

    public override void Init()
	{
		base.Init();		
	}
		
	/// <summary>
	/// Registers the handlers before loading QualitySettingData. MSG_SYNC_CHAR writes to that data,
	/// so the settings must be loaded before the first sync arrives.
	/// </summary>
	public void Init1()
	{
		AddListener();
		NeedReconnectBattle = false;
        QualitySettingData = QualitySettingManager.Instance.Load();
	}

	/// <summary>
	/// ReleaseListener must pass the same handler and message type pairs that AddListener
	/// registered. When adding a handler, change both methods together.
	/// </summary>
	public override void Remove()
	{
		base.Remove();
		ReleaseListener();
	}

	/// <summary>
	/// Registers eleven message types. Each handler receives the undecoded message bytes and
	/// deserializes them itself.
	/// </summary>
	public void AddListener()
	{
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_SYNC_CHAR, this.MSG_SYNC_CHAR);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_UPDATE_CHAR_DATA, this.MSG_UPDATE_CHAR_DATA);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_SYNC_LOOK, this.MSG_SYNC_LOOK);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_ENTER_WORLD, this.MSG_ENTER_WORLD);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_CHANGE_CHAR_LOOK_RES, this.MSG_CHANGE_CHAR_LOOK_RES);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_CHANGE_CHAR_NAME_RES, this.MSG_CHANGE_CHAR_NAME_RES);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_NOTIFY_RECONNET_BATTLE, this.MSG_NOTIFY_RECONNET_BATTLE);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_BUY_CHAR_LOOK_RES, this.MSG_BUY_CHAR_LOOK_RES);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_SYNC_MONEY_RECORD_DATA, this.MSG_SYNC_MONEY_RECORD_DATA);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_NOTIFY_SERVER_CLOSE, this.MSG_NOTIFY_SERVER_CLOSE);
        MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_NOTIFY_CLIENT_UPDATE, this.MSG_NOTIFY_CLIENT_UPDATE);
    }

	public void ReleaseListener()
	{
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_SYNC_CHAR, this.MSG_SYNC_CHAR);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_UPDATE_CHAR_DATA, this.MSG_UPDATE_CHAR_DATA);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_SYNC_LOOK, this.MSG_SYNC_LOOK);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_ENTER_WORLD, this.MSG_ENTER_WORLD);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_CHANGE_CHAR_LOOK_RES, this.MSG_CHANGE_CHAR_LOOK_RES);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_CHANGE_CHAR_NAME_RES, this.MSG_CHANGE_CHAR_NAME_RES);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_NOTIFY_RECONNET_BATTLE, this.MSG_NOTIFY_RECONNET_BATTLE);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_BUY_CHAR_LOOK_RES, this.MSG_BUY_CHAR_LOOK_RES);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_SYNC_MONEY_RECORD_DATA, this.MSG_SYNC_MONEY_RECORD_DATA);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_NOTIFY_SERVER_CLOSE, this.MSG_NOTIFY_SERVER_CLOSE);
        MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_NOTIFY_CLIENT_UPDATE, this.MSG_NOTIFY_CLIENT_UPDATE);
    }

	/// <summary>
	/// Returns 0 when no snapshot exists or when itemId is not one of the five currency or exp
	/// types. For example, the Diamond id returns SyncCharMsg.diamond, and any other id returns 0.
	/// </summary>
	public int GetItemNum(int itemId)
	{
		int num = 0;

		if (SyncCharMsg != null)
		{

            if (itemId == (int)Define.PropType.Gold)
			{
				num = Singleton<ProxyUser>.Instance.SyncCharMsg.gold;
			}
			else if (itemId == (int)Define.PropType.Diamond)
			{
				num = Singleton<ProxyUser>.Instance.SyncCharMsg.diamond;
			}
            else if (itemId == (int)Define.PropType.Coupon)
			{
				num = Singleton<ProxyUser>.Instance.SyncCharMsg.ticket;
			}
			else if (itemId == (int)Define.PropType.CardExp)
			{
				num = Singleton<ProxyUser>.Instance.SyncCharMsg.card_exp;
			}
            else if (itemId == (int)Define.PropType.PlayerExp)
            {
                num = Singleton<ProxyUser>.Instance.SyncCharMsg.exp;
            }
        }

		return num;
    }
	/// <summary>
	/// 该功能是否免费
	/// </summary>
	/// <param name="func"></param>
	/// <returns></returns>
	public bool IsFirstUse(MSG.SyncCharMsg.FirstUseFun func)
	{
		// The function counts as a first use when its bit is clear in first_mask. For example,
		// with func 4 and mask 5 (binary 101), 5 & 4 = 4, so the result is false. With mask 1, 1 &
		// 4 = 0, so it logs and returns true.
		if((SyncCharMsg.first_mask & (int)func) == 0)
		{
			RENMERIODebuger.LogError ("免费");
		}
		return (SyncCharMsg.first_mask & (int)func) == 0;
    }
	
	void MSG_SYNC_CHAR(byte[] _msgData)
	{
		// The previous level is kept only when it was above 1. A first sync, or a previous level
		// of 1, can therefore never fire ON_UPGRADE_LV. For example, going from 3 to 5 fires both
		// the upgrade and update events. Going from 1 to 2, or from no snapshot, fires only
		// ON_UPDATE_LV.
		bool isSetLevel = false;
		int curLv = -1;
		if (SyncCharMsg != null && SyncCharMsg.level > 1)
		{
			curLv = SyncCharMsg.level;
		}
		MSG.SyncCharMsg msgSyncCharMsg = GameSocketManager.ProtoBuf_Deserialize<MSG.SyncCharMsg>(_msgData);
		if (SyncCharMsg == null)
        {
            isSetLevel = true;
        }
        else if (SyncCharMsg.level != msgSyncCharMsg.level)
		{
			isSetLevel = true;
		}
		// The snapshot is replaced before any broadcast, so listeners read the new values.
		SyncCharMsg = msgSyncCharMsg;

        if (curLv != -1 && SyncCharMsg.level > curLv)
		{
			Messenger.Broadcast(MSG_UI.ON_UPGRADE_LV.ToString());
		}

		if(isSetLevel)
		{
			Messenger.Broadcast(MSG_UI.ON_UPDATE_LV.ToString());
		}

		Messenger.Broadcast(MSG_UI.ON_SYNC_CHAR.ToString());

		// Creates the analytics account if it is missing, then reports the new level only if
		// creation succeeded.
		if (TalkingDataMono.Account == null)
		{
			TalkingDataMono.Instance.SetAccount();
		}
		if (TalkingDataMono.Account != null)
		{
            TalkingDataMono.Account.SetLevel(SyncCharMsg.level);
		}

		// A resync dismisses the server-close dialog shown by MSG_NOTIFY_SERVER_CLOSE if it is
		// still open. The check matches the tooltip text exactly and assumes ToolTips has an
		// element 0.
		if(TooltipUI.Instance.ToolTips[0].gameObject.activeSelf)
		{
			if (TooltipUI.Instance.ToolTips[0].DescriptTxt.text.Equals(TextUtil.CloseServer))
			{
				TooltipUI.Instance.Invoke_Close();
			}
		}

        // Seeds the choices with the equipped skin, pedestal and artifact. The card back is not
        // seeded here; GetChoiceIdByLookDataType reads it from the snapshot instead.
        AddCurEquip(LookDataType.figure, SyncCharMsg.skin);
        AddCurEquip(LookDataType.pedestal, SyncCharMsg.pedestal);
        AddCurEquip(LookDataType.magiccontainer, SyncCharMsg.artifact);

		SaveRecordData();

        IAPManager.Instance.CheckProduct();
        IAPManager.Instance.CheckGooglePurchse();
		// Runs once per device. When the level exceeds the configured limit and the PlayerPrefs
		// flag is 0, it turns FuZhu off, saves the settings and sets the flag to 1, so later syncs
		// skip this block.
		if (Singleton<ProxyUser>.Instance.SyncCharMsg.level > GameConfig.Instance.Battle_TuiJianMaxLevel && PlayerPrefs.GetInt("SetTuiJianClose",0) == 0)
		{
			this.QualitySettingData.FuZhu = false;
			QualitySettingManager.Instance.Save(this.QualitySettingData);
			PlayerPrefs.SetInt("SetTuiJianClose",1);
		}
    }

    void MSG_SYNC_LOOK(byte[] _msgData)
    {
        SyncLookMsg = GameSocketManager.ProtoBuf_Deserialize<MSG.SyncLookMsg>(_msgData);
		if (SyncLookMsg != null)
		{
            // Merges the message into the dictionary without removing anything. For example, if
            // type 3 holds [101] and the message brings [101, 102], the result is [101, 102]. A
            // type seen for the first time stores the message's own list.
            for (int i = 0; i < SyncLookMsg.charlook.Count; i++) {
                if (lookDataDict.ContainsKey(SyncLookMsg.charlook[i].looktype)) {
                    foreach (uint itemId in SyncLookMsg.charlook[i].lookid) {
                        if (!lookDataDict[SyncLookMsg.charlook[i].looktype].Contains(itemId)) {
                           lookDataDict[SyncLookMsg.charlook[i].looktype].Add(itemId);
                        }
                    }
                } else {
                    lookDataDict.Add(SyncLookMsg.charlook[i].looktype, SyncLookMsg.charlook[i].lookid);
                }
            }
        } 
    }

    
    public List<uint> GetLookDataByLookDataType(LookDataType lookType)
    {
        // This returns null and logs when the type has never been synced; GetLookDataByType gives
        // an empty list instead.
        if (lookDataDict.ContainsKey((uint)lookType)) {
            // Returns the stored list itself, so changes made by a caller alter the owned data.
            return lookDataDict[(uint)lookType];
        } else {
            RENMERIODebuger.LogError("Not Find lookType == " + lookType.ToString());
            return null ;
        }
    }

    /// <summary>
    /// Maps four item config types to look types and looks up the item's parameter, converted to an
    /// id, in that type's owned list. An unknown item id, another item type or an unsynced look
    /// type all give false.
    /// </summary>
    public bool IsHaveItem(int itemId) 
    {
        bool isContains = false;
        
        ItemConfig.item itemCfg = ItemConfig.FinditemById(itemId);
        if (itemCfg != null) {
			uint parameter = (uint)ToolUtils.ConvertToInt(itemCfg.parameter);
            if (itemCfg.type == (int)Define.ItemType.CardBack) {
                isContains = lookDataDict.ContainsKey((uint)LookDataType.cardBack) && lookDataDict[(uint)LookDataType.cardBack].Contains(parameter);
            } else if (itemCfg.type == (int)Define.ItemType.Pedestal) {
                isContains = lookDataDict.ContainsKey((uint)LookDataType.pedestal) && lookDataDict[(uint)LookDataType.pedestal].Contains(parameter);
            } else if (itemCfg.type == (int)Define.ItemType.SummonerFigure) {
                isContains = lookDataDict.ContainsKey((uint)LookDataType.figure) && lookDataDict[(uint)LookDataType.figure].Contains(parameter);
            }else if (itemCfg.type == (int)Define.ItemType.MagicContainer) {
                isContains = lookDataDict.ContainsKey((uint)LookDataType.magiccontainer) && lookDataDict[(uint)LookDataType.magiccontainer].Contains(parameter);
            }
        } 

        return isContains;
    }

    /// <summary>
    /// Uses the same mapping as IsHaveItem, but any other item type falls back to figure. It then
    /// opens the change UI at that look type and id. An unknown item id opens nothing.
    /// </summary>
    public void LookAndOpen(int itemId) {
        ItemConfig.item itemCfg = ItemConfig.FinditemById(itemId);
        if (itemCfg != null) {
			int parameterInt = ToolUtils.ConvertToInt(itemCfg.parameter);
            int dataType = (int)LookDataType.figure;
            if (itemCfg.type == (int)Define.ItemType.CardBack) {
                dataType = (int)LookDataType.cardBack;
            } else if (itemCfg.type == (int)Define.ItemType.Pedestal) {
                dataType = (int)LookDataType.pedestal;
            } else if (itemCfg.type == (int)Define.ItemType.SummonerFigure) {
                dataType = (int)LookDataType.figure;
            }
            else if (itemCfg.type == (int)Define.ItemType.MagicContainer) {
                dataType = (int)LookDataType.magiccontainer;
            }
            FigureChangUI.Open(dataType, parameterInt);
        } 
    }

	/// <summary>
	/// Ignored while a battle is running.
	/// </summary>
	void MSG_ENTER_WORLD(byte[] _msgData)
	{
		if (!Singleton<BattleManager>.Instance.IsEnterBattle)
		{
			Singleton<ProxyLogin>.Instance.OnEnterWorld();
		}
    }
	
	/// <summary>
	/// The server's reply is handled by MSG_CHANGE_CHAR_LOOK_RES.
	/// </summary>
	public void MSG_CHANGE_CHAR_LOOK_REQ(List<MSG.ImageData> _lookReqData) {
        MSG.ChangeCharLookReqMsg req = new MSG.ChangeCharLookReqMsg();
        req.change_list.AddRange(_lookReqData);
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_CHANGE_CHAR_LOOK_REQ, req, GameSocketType.GameServer);
    }

    public void MSG_CHANGE_CHAR_LOOK_RES(byte[] _msgData) {
		string json = System.Text.Encoding.UTF8.GetString(_msgData);
        MSG.ChangeCharLookResMsg res = GameSocketManager.ProtoBuf_Deserialize<MSG.ChangeCharLookResMsg>(_msgData);
		// On success, each change is written into the snapshot with a type-specific broadcast, and
		// the general change event fires after the loop. A figure change also updates the stored
		// player data's skin string. Figure, pedestal and container changes also update the
		// choices, while head frame and card back do not. Any other look type is skipped.
		if (res.errorCode == 0) {
			foreach (MSG.ImageData imageData in res.change_list) {
				if (imageData.look_type == (uint)LookDataType.headPortraitBoard) {
					SyncCharMsg.head_frame = (int)imageData.look_id;
					Messenger.Broadcast(Define.SUCCESS_CHANGE_HEADFRAME_Notify.ToString());
				} else if (imageData.look_type == (uint)LookDataType.figure) {
					SyncCharMsg.skin = (int)imageData.look_id;
					DBPlayerData playerdata = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
					playerdata.player_skin=imageData.look_id+"";
					AddCurEquip (LookDataType.figure,SyncCharMsg.skin);
					Messenger.Broadcast<int>(Define.SUCCESS_CHANGE_FIGURE_Notify.ToString(), (int)imageData.look_id);
				} else if (imageData.look_type == (uint)LookDataType.cardBack) {
					SyncCharMsg.card_background = (int)imageData.look_id;
					Messenger.Broadcast<int>(Define.SUCCESS_CHANGE_CARDBACK_Notify.ToString(), (int)imageData.look_id);
				} else if (imageData.look_type == (uint)LookDataType.pedestal) {
                    SyncCharMsg.pedestal = (int)imageData.look_id;
                    AddCurEquip(LookDataType.pedestal, SyncCharMsg.pedestal);
                    Messenger.Broadcast<int>(Define.SUCCESS_CHANGE_PEDESTAL_Notify.ToString(), (int)imageData.look_id);
                } else if (imageData.look_type == (uint)LookDataType.magiccontainer) {
                    SyncCharMsg.artifact = (int)imageData.look_id;
                    AddCurEquip(LookDataType.magiccontainer, SyncCharMsg.artifact);
                    Messenger.Broadcast<int>(Define.SUCCESS_CHANGE_MAGICCONTAINER_Notify.ToString(), (int)imageData.look_id);
                }
			}
			Messenger.Broadcast(Define.SUCCESS_CHANGE_LOOK_Notify.ToString());
		} else {
			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.changeFail);
		}
    }
	
    /// <summary>
    /// The name-change reply arrives in MSG_CHANGE_CHAR_NAME_RES.
    /// </summary>
    public void MSG_CHANGE_CHAR_NAME_REQ(string name,int moneytype)
    {
        MSG.ChangeCharNameReqMsg req = new MSG.ChangeCharNameReqMsg();
        req.char_name = name;
		req.buy_moneytype = (uint)moneytype;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_CHANGE_CHAR_NAME_REQ, req, GameSocketType.GameServer);
    }

    public void MSG_CHANGE_CHAR_NAME_RES(byte[] _msgData)
    {
        MSG.ChangeCharNameResMsg req = GameSocketManager.ProtoBuf_Deserialize<MSG.ChangeCharNameResMsg>(_msgData);
		// Success updates the snapshot name and rebroadcasts ON_SYNC_CHAR. Error codes 1 to 6 each
		// open their own tooltip, and any other code shows nothing.
		if (req.errorCode == 0)
        {
			SyncCharMsg.name = req.char_name;
			Messenger.Broadcast(MSG_UI.ON_SYNC_CHAR.ToString());
			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.ChangSuccessTip);
        }else
		{
			switch((int)req.errorCode)
			{			
				case 1:
					TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.repeatName);
					break;
				case 2:
					TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.MessagePanelTipIllegalChar);
					break;
				case 3:
					TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.diamondNotEnough);
					break;
				case 4:
					TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.ticketNotEnough);
					break;
				case 5:
					TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.NoSupportMoneyType);
					break;
				case 6:
					TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.MessagePanelTipLeastChar);
					break;			
			}
        }
    }

    /// <summary>
    /// Patches single fields of the existing snapshot instead of replacing it. A null message or a
    /// null list returns without any broadcast.
    /// </summary>
    public void MSG_UPDATE_CHAR_DATA(byte[] _msgData)
	{
		MSG.UpdateCharMsg msg = GameSocketManager.ProtoBuf_Deserialize<MSG.UpdateCharMsg>(_msgData);		
		if (msg == null || msg._list == null)
        {
			return;
        }

        for (int i = 0; i < msg._list.Count; i++)
        {
            MSG.UpdateChar update = msg._list[i];
			switch (update._type)
			{
				case MSG.UpdateChar.UPDATE_CHAR_TYPE.GOLD:
                    SyncCharMsg.gold = update._value;
					break;
				// Unlike MSG_SYNC_CHAR, this broadcasts ON_UPGRADE_LV whenever a level update
				// arrives, without comparing the old and new levels.
				case MSG.UpdateChar.UPDATE_CHAR_TYPE.LEVEL:
					oldLv = SyncCharMsg.level;
                    SyncCharMsg.level = update._value;
					Messenger.Broadcast(MSG_UI.ON_UPGRADE_LV.ToString());
                    Messenger.Broadcast(MSG_UI.ON_UPDATE_LV.ToString());
                    oldLv = SyncCharMsg.level;
					Messenger.Broadcast(MSG_SYNCCHARMSG.MSG_SYNCCHAR_CHANGE.ToString());
					// Unlike MSG_SYNC_CHAR, this does not create the analytics account when it is
					// missing; the level is then not reported.
					if (TalkingDataMono.Account != null)
						TalkingDataMono.Account.SetLevel(SyncCharMsg.level);
                    break;
				case MSG.UpdateChar.UPDATE_CHAR_TYPE.EXP:
                    SyncCharMsg.exp = update._value;
					Messenger.Broadcast(MSG_SYNCCHARMSG.MSG_SYNCCHAR_CHANGE.ToString());
                    break;
                case MSG.UpdateChar.UPDATE_CHAR_TYPE.DIAMOND:
                    SyncCharMsg.diamond = update._value;
                    break;
                case MSG.UpdateChar.UPDATE_CHAR_TYPE.SKIN:
                    SyncCharMsg.skin = update._value;
                    AddCurEquip (LookDataType.figure, SyncCharMsg.skin);
					break;
                case MSG.UpdateChar.UPDATE_CHAR_TYPE.CARD_BG:
                    SyncCharMsg.card_background = update._value;
                    break;
                case MSG.UpdateChar.UPDATE_CHAR_TYPE.ICON:
                    SyncCharMsg.icon = update._value;
                    break;
                case MSG.UpdateChar.UPDATE_CHAR_TYPE.HEAD_FRAME:
                    SyncCharMsg.head_frame = update._value;
                    break;
                case MSG.UpdateChar.UPDATE_CHAR_TYPE.TICKET:
                    SyncCharMsg.ticket = update._value;
                    break;
                case MSG.UpdateChar.UPDATE_CHAR_TYPE.CARD_EXP:
                    SyncCharMsg.card_exp = update._value;
                    break;
                case MSG.UpdateChar.UPDATE_CHAR_TYPE.PEDESTAL:
                    SyncCharMsg.pedestal = update._value;
                    AddCurEquip(LookDataType.pedestal, SyncCharMsg.pedestal);
                    break;
                case MSG.UpdateChar.UPDATE_CHAR_TYPE.FIRST_USE:
                    SyncCharMsg.first_mask = update._value;
					break;
                case MSG.UpdateChar.UPDATE_CHAR_TYPE.ARTIFACT:
                    SyncCharMsg.artifact = update._value;
                    AddCurEquip(LookDataType.magiccontainer, SyncCharMsg.artifact);
                    break;
                case MSG.UpdateChar.UPDATE_CHAR_TYPE.VIP_TIME:
                    SyncCharMsg.vip_last_time = update._value;
					break;
				default:                    
                    break;
            }
        }

		// Compares against the values saved at the last full sync, which this method does not
		// refresh. For example, if ExpRecord is 200 and an update sets exp to 250, OnExpChange
		// runs, and it runs again on later updates as long as exp stays different from 200.
		if(ExpRecord != SyncCharMsg.exp || LevelRecord != SyncCharMsg.level)
		{
			Singleton<SummerExpManager>.Instance.OnExpChange();
		}
        Messenger.Broadcast(MSG_UI.ON_SYNC_CHAR.ToString());
    }

	public bool NeedReconnectBattle
	{
		get
		{
			return _needReconnectBattle;
		}

		set
		{
			_needReconnectBattle = value;
		}
	}
	/// <summary>
	/// Ignored while in battle. Otherwise it stores the start-battle message on ProxyRoom, raises
	/// both reconnect flags, and opens the reconnect UI now if loading has finished or defers it to
	/// Update if not.
	/// </summary>
	public void MSG_NOTIFY_RECONNET_BATTLE(byte[] _msgData)
	{
		Debug.LogError("MSG_NOTIFY_RECONNET_BATTLE");
		if (Singleton<BattleManager>.Instance.IsEnterBattle)
        {
            return;
        }

		Debug.LogError("战斗需要断线重连 : " + Singleton<ProxyLogin>.Instance.LoadingToOK);
        MSG.NotifyStartBattleMsg msg = GameSocketManager.ProtoBuf_Deserialize<MSG.NotifyStartBattleMsg>(_msgData);
		Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg =  msg;
		NeedReconnectBattle = true;
		ReconnectBattle = true;
	
		if (Singleton<ProxyLogin>.Instance.LoadingToOK)
		{
            Singleton<UIManager>.Instance.OpenUI(UIType.ReconnectBattleUI);
        }
		else
		{
			_reconnectBattleLogic = true;
			//等待场景加载完成
        }
    }

	/// <summary>
	/// Called from Update. It opens the reconnect UI once loading finishes and then clears the
	/// flag, so the UI opens only once per deferred request.
	/// </summary>
	void RecconnectBattleLogic()
	{
		if (_reconnectBattleLogic)
		{
			if (Singleton<ProxyLogin>.Instance.LoadingToOK)
			{
	            Singleton<UIManager>.Instance.OpenUI(UIType.ReconnectBattleUI);
				_reconnectBattleLogic = false;
			}
		}
	}

	/// <summary>
	/// The look type, id and money type are sent as uint; negative ints would wrap around.
	/// </summary>
	public void MSG_BUY_CHAR_LOOK_REQ(int type,int look_id,int buy_moneytype)
	{
        MSG.BuyCharLookReqMsg req = new MSG.BuyCharLookReqMsg();
		req.look_type = (uint)type;
        req.look_id = (uint)look_id;
		req.buy_moneytype = (uint)buy_moneytype;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_BUY_CHAR_LOOK_REQ, req, GameSocketType.GameServer);
	}

	/// <summary>
	/// On success, only a broadcast is sent; the owned lists and the snapshot stay unchanged. Magic
	/// containers and other types get no type-specific event.
	/// </summary>
	public void MSG_BUY_CHAR_LOOK_RES(byte[] _msgData)
	{
		MSG.BuyCharLookResMsg res = GameSocketManager.ProtoBuf_Deserialize<MSG.BuyCharLookResMsg>(_msgData);
        if (res.errorCode == 0) {
            if (res.look_type == (uint)LookDataType.headPortraitBoard) {
				Messenger.Broadcast(Define.SUCCESS_BUY_HEADFRAME_Notify.ToString());
			} else if (res.look_type == (uint)LookDataType.figure) {
				Messenger.Broadcast(Define.SUCCESS_BUY_FIGURE_Notify.ToString());
			} else if (res.look_type == (uint)LookDataType.cardBack) {
				Messenger.Broadcast(Define.SUCCESS_BUY_CARDBACK_Notify.ToString());
			} else if (res.look_type == (uint)LookDataType.pedestal) {
                Messenger.Broadcast(Define.SUCCESS_BUY_PEDESTAL_Notify.ToString());
            }
        }else{
			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.buyFail);
		}
	}

  
	public List<uint> GetLookDataByType(LookDataType lookType)      
    {
		// A type that was never synced gives an empty list.
		List<uint> ids;
		if (!lookDataDict.TryGetValue((uint)lookType, out ids))
			ids = new List<uint>();
		return ids;
    }

    /// <summary>
    /// Owned figures come first, marked Already, in their stored order, even if they are not in the
    /// config. Then come config figures that are visible, not owned and not expired, marked
    /// Havenot. For example, owned [3] and config {1, 2, 3} with 2 hidden gives 3 Already, then 1
    /// Havenot.
    /// </summary>
    public List<Figure> GetFigureData() 
    {          
        List<Figure> figures = new List<Figure>();

		List<uint> curFigureIds = GetLookDataByType(LookDataType.figure);

		Dictionary<int, SummonerFigureConfig.summonerfigure> figureDict = SummonerFigureConfig.GetDict();

        for (int i = 0; i < curFigureIds.Count; i ++) {
            figures.Add(new Figure((int) curFigureIds[i], FigureStatus.Already));
        } 

        foreach (KeyValuePair<int,SummonerFigureConfig.summonerfigure> figurePair in figureDict) {
			if (figurePair.Value.client_visual == 0) {
				continue;
			}


			if (curFigureIds.Contains((uint)figurePair.Key)) {
                continue;
            }

			if (ToolUtils.ShopItemExpire(figurePair.Key, (int)Define.ItemType.SummonerFigure)) {
                continue;
            }
			figures.Add(new Figure(figurePair.Key, FigureStatus.Havenot));
        }

		return figures;
	}

    /// <summary>
    /// Follows the same pattern as GetFigureData but without the visibility filter.
    /// </summary>
    public List<Pedestal> GetPedestalData() 
    {  
        List<Pedestal> pedestals = new List<Pedestal>();
        List<uint> curPedestalIDs = GetLookDataByType(LookDataType.pedestal);
		Dictionary<int, PedestalConfig.pedestal> PedestalDict = PedestalConfig.GetDict();

        for (int i = 0; i < curPedestalIDs.Count; i ++) {
            pedestals.Add(new Pedestal((int) curPedestalIDs[i], FigureStatus.Already));
        } 

		foreach (KeyValuePair<int,PedestalConfig.pedestal> pedestalPair in PedestalDict) {
			if (curPedestalIDs.Contains((uint)pedestalPair.Key)) {
                continue;
            }
			
			if (ToolUtils.ShopItemExpire(pedestalPair.Key, (int)Define.ItemType.Pedestal)) {
                continue;
            }
			pedestals.Add(new Pedestal(pedestalPair.Key, FigureStatus.Havenot));
        }

		return pedestals;
    }

	/// <summary>
	/// When the type was never synced, 10001 counts as owned. For example, with no synced
	/// containers and config {10001, 10002}, the result is 10001 Already, then 10002 Havenot if it
	/// has not expired.
	/// </summary>
	public List<MagicContainer> GetMagicContainerData() 
    {  
        List<MagicContainer> magicContainers = new List<MagicContainer>();
		List<uint> curMagicContainerIds = GetLookDataByType(LookDataType.magiccontainer);
        if (!lookDataDict.ContainsKey((uint)LookDataType.magiccontainer)) {
            curMagicContainerIds = new List<uint>();
            curMagicContainerIds.Add(10001);
        }

        Dictionary<int, MagicContainerConfig.magiccontainer> magicContainerDict = MagicContainerConfig.GetDict();

        for (int i = 0; i < curMagicContainerIds.Count; i++) {
            magicContainers.Add(new MagicContainer((int)curMagicContainerIds[i], FigureStatus.Already));
        }

        foreach (KeyValuePair<int, MagicContainerConfig.magiccontainer> magicContainerPair in magicContainerDict) {

            if (curMagicContainerIds.Contains((uint)magicContainerPair.Key)) {
                continue;
            }

            if (ToolUtils.ShopItemExpire(magicContainerPair.Key, (int)Define.ItemType.MagicContainer)) {
                continue;
            }
            magicContainers.Add(new MagicContainer(magicContainerPair.Key, FigureStatus.Havenot));
        }

        return magicContainers;
    }

    /// <summary>
    /// Ownership is tested against each entry's id field, but expiry and the new entry use the
    /// dictionary key, so the two must agree in the config.
    /// </summary>
    public List<CardBack> GetCardBackData() 
    { 
        List<CardBack> cardbacks = new List<CardBack>();
        List<uint> curCardBackIDs = GetLookDataByType(LookDataType.cardBack);
		
		Dictionary<int, CardBackConfig.cardback> cardbackDict = CardBackConfig.GetDict();
        
        for (int i = 0; i < curCardBackIDs.Count; i ++) {
            cardbacks.Add(new CardBack((int) curCardBackIDs[i], FigureStatus.Already));
        } 
		foreach (KeyValuePair<int,CardBackConfig.cardback> cardBackPair in cardbackDict) {
			if (curCardBackIDs.Contains((uint)cardBackPair.Value.id)) {
                continue;
            }

			if (ToolUtils.ShopItemExpire(cardBackPair.Key, (int)Define.ItemType.CardBack)) {
                continue;
            }

			cardbacks.Add(new CardBack(cardBackPair.Key, FigureStatus.Havenot));
        }
        return cardbacks;
    }

    /// <summary>
    /// Unlike the other getters, there is no expiry filter, and the owned list is also kept in
    /// _ownheadframes.
    /// </summary>
    public List<HeadFrame> GetHeadFrameData()   
    {
        List<HeadFrame> headFrames = new List<HeadFrame>();
        _ownheadframes = GetLookDataByType(LookDataType.headPortraitBoard);
		
		Dictionary<int, AvatarBorderConfig.avatarborder> headFrameDict = AvatarBorderConfig.GetDict();
        
        for (int i = 0; i < _ownheadframes.Count; i++) {
            headFrames.Add(new HeadFrame((int) _ownheadframes[i], FigureStatus.Already));
        }
		
		foreach(KeyValuePair<int,AvatarBorderConfig.avatarborder> headFramePair in headFrameDict)
		{
			if(_ownheadframes.Contains((uint)headFramePair.Value.id))
			{
				continue;
			}
			headFrames.Add(new HeadFrame(headFramePair.Key, FigureStatus.Havenot));
		}
		
		return headFrames;
	}

	/// <summary>
	/// Returns every avatar config entry with no ownership filter. If the snapshot's upload_icon is
	/// nonzero, a new avatar with id 0 is inserted at the front.
	/// </summary>
	public List<AvatarConfig.avatar> GetHeadData()   
	{
		List<AvatarConfig.avatar> doHeadFrame = new List<AvatarConfig.avatar>();
		List<uint> curheadIDs = GetLookDataByType(LookDataType.headPortrait);
		
		Dictionary<int, AvatarConfig.avatar> headDict = AvatarConfig.GetDict();
		
		foreach(KeyValuePair<int,AvatarConfig.avatar> headPair in headDict)
		{
			doHeadFrame.Add(headPair.Value);
		}

		if (Singleton<ProxyUser>.Instance.SyncCharMsg.upload_icon != 0){
			AvatarConfig.avatar aa = new AvatarConfig.avatar ();
			aa.id = 0;
			doHeadFrame.Insert (0, aa);
		}
		Debug.LogError ("heass.count: " + doHeadFrame.Count);
		return doHeadFrame;
	}

	/// <summary>
	/// Empties only the owned looks; the snapshot and the choices are kept.
	/// </summary>
	public void Clear()
	{
		lookDataDict.Clear();
	}

	/// <summary>
	/// Forwards each money record to _talkingData for analytics; nothing is stored.
	/// </summary>
	void MSG_SYNC_MONEY_RECORD_DATA(byte[] _msgData)
	{
		MSG.msg_SyncRecord msg = GameSocketManager.ProtoBuf_Deserialize<MSG.msg_SyncRecord>(_msgData);

		for(int i = 0; i < msg._list.Count; i++)
		{
			_talkingData(msg._list[i]);
		}
	}

	/// <summary>
	/// Inside a battle the notice is dropped and not shown later. Otherwise it opens a dialog whose
	/// button quits the application.
	/// </summary>
	void MSG_NOTIFY_SERVER_CLOSE(byte[] _msgData)
	{
		if (Singleton<BattleManager>.Instance.IsEnterBattle)
		{
			return;
		}
		TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok,TextUtil.CloseServer,TextUtil.Exit,delegate {			
			Application.Quit();
		});
	}

    /// <summary>
    /// Set by the handler and consumed in Update, so the restart prompt waits until the player is
    /// out of battle.
    /// </summary>
    bool _notifyClientUpdate = false;
    void MSG_NOTIFY_CLIENT_UPDATE(byte[] _msgData) {
        _notifyClientUpdate = true;
	}
	
	/// <summary>
	/// Chooses a label for money types 1, 3 and 5. Events are reported for types 1, 2 and 3, with
	/// the absolute amount and the source name. For example, type 3 with change -50 reports a
	/// purchase of 50 and a consume event of 50. A change of 0 reports nothing.
	/// </summary>
	void _talkingData(MSG.msg_RecordData data)
	{
		string key = string.Empty;

		if(data.money_type == 1)
		{
			key = "金币";
		}else if(data.money_type == 3){
			key = "钻石";
		}else if(data.money_type == 5){
			key = "点券";
		}

		if(data.money_type == 3)
		{
			if(data.change_value < 0){
                TDGAItem.OnPurchase(((Define.SrcTypeChinese)data.src_type).ToString(), 1, System.Math.Abs(data.change_value));
            }
		}


		if(data.money_type == 1 || data.money_type == 2 || data.money_type == 3)
		{
			if(data.change_value > 0)
			{
				string addkey = key + "_获得";
				Dictionary<string,object> dict = new Dictionary<string, object>();
				dict.Add("数量",System.Math.Abs(data.change_value));
                dict.Add ("途径", ((Define.SrcTypeChinese)data.src_type).ToString());
				TalkingDataMono.Instance.OnEvent(addkey,dict);
			}else if(data.change_value < 0){
   				string addkey = key + "_消耗";
				Dictionary<string,object> dict = new Dictionary<string, object>();
				dict.Add("数量",System.Math.Abs(data.change_value));
				dict.Add ("途径", ((Define.SrcTypeChinese)data.src_type).ToString());
				TalkingDataMono.Instance.OnEvent(addkey,dict);
			}
		}
	}

    /// <summary>
    /// Returns the stored ImageData objects, one per chosen type, so editing them changes the
    /// choices.
    /// </summary>
    public List<MSG.ImageData>  GetCurEquip()   
    {
        List<MSG.ImageData> ableNeedBuyFilters = new List<MSG.ImageData>();

        if (_curChoiceDatas.Count != 0) {
            foreach (KeyValuePair<int, MSG.ImageData> pairs in _curChoiceDatas) {
                ableNeedBuyFilters.Add(pairs.Value);
            }
        }

        return ableNeedBuyFilters;
    }

    /// <summary>
    /// Keeps only the choices whose id is already in the owned list for their type.
    /// </summary>
    public List<MSG.ImageData> GetCurAbleEquip()   
    {
        List<MSG.ImageData> ableNeedBuyFilters = new List<MSG.ImageData>();

        if (_curChoiceDatas.Count != 0) {
            foreach (KeyValuePair<int, MSG.ImageData> pairs in _curChoiceDatas) {
                if (IsOwnLookId((LookDataType)pairs.Value.look_type, (int)pairs.Value.look_id)) {
                    ableNeedBuyFilters.Add(pairs.Value);
                }
            }
        }

        return ableNeedBuyFilters;
    }


    /// <summary>
    /// Updates an existing entry in place. An ImageData already returned by GetCurEquip, or placed
    /// in a request list, therefore sees the new id.
    /// </summary>
    public void AddCurEquip(LookDataType _type,int _id)
    {
        if (_curChoiceDatas.ContainsKey((int)_type)) {
            _curChoiceDatas[(int)_type].look_id = (uint)_id;
        } else {
            MSG.ImageData temData = new MSG.ImageData();
            temData.look_type = (uint)_type;
            temData.look_id = (uint)_id;
            _curChoiceDatas.Add((int)_type, temData);
        }
    }

    /// <summary>
    /// Uses the choice first, then the snapshot field for figure, pedestal, container and card
    /// back. Any other type with no choice returns 10001, for example a head frame.
    /// </summary>
    public int GetChoiceIdByLookDataType(LookDataType _type)   
    {
        if (_curChoiceDatas.ContainsKey((int)_type)) {
            return (int)_curChoiceDatas[(int)_type].look_id;
        } else if(_type == LookDataType.figure) {
            return SyncCharMsg.skin;
        } else if (_type == LookDataType.pedestal) {
            return SyncCharMsg.pedestal;
        } else if (_type == LookDataType.magiccontainer) {
            return SyncCharMsg.artifact;
        } else if (_type == LookDataType.cardBack) {
            return SyncCharMsg.card_background;
        } else {
            return 10001;
        }
    }

    /// <summary>
    /// Builds one filter per current choice, in dictionary enumeration order.
    /// </summary>
    public List<BuyFilter> GetBuyFilter()  
    {
        List<BuyFilter> ableNeedBuyFilters = new List<BuyFilter>();
        foreach (MSG.ImageData tempData in _curChoiceDatas.Values) {
            BuyFilter temFilter = new BuyFilter((int)tempData.look_type,(int)tempData.look_id);
            ableNeedBuyFilters.Add(temFilter);
        }
        return ableNeedBuyFilters;
    }

    public List<BuyFilter> GetHaveNotBuyFilter()  
    {
        List<BuyFilter> buyFilters = GetBuyFilter();
        List<BuyFilter> ableNeedBuyFilters = new List<BuyFilter>();
        foreach (BuyFilter buyFilter in buyFilters) {
            // The choices are compared to the owned lists through their look type. An unsynced
            // type gives an empty list from GetLookDataByType.
            if (!IsOwnLookId((LookDataType)buyFilter.Type, buyFilter.ID)) {
                ableNeedBuyFilters.Add(buyFilter);
            } 
        }
        return ableNeedBuyFilters;
    }

    /// <summary>
    /// Owned choices are dropped after the buy-type check.
    /// </summary>
    public List<BuyFilter> GetAbleBuyFilter()  
    {
        List<BuyFilter> buyFilters = GetBuyFilter();
        List<BuyFilter> ableNeedBuyFilters = new List<BuyFilter>();

        foreach (BuyFilter buyFilter in buyFilters) {
            // Only choices whose get type is buy count as buyable here.
            if (buyFilter.GetBuyType != (int)MSG.AvatarOrderType.GOTEMBLEM_TYPE_BUY) {
                continue;
            }
            
            if (!IsOwnLookId((LookDataType)buyFilter.Type, buyFilter.ID)) {
                ableNeedBuyFilters.Add(buyFilter);
            } 
        }
        return ableNeedBuyFilters;
    }

    /// <summary>
    /// A look type with no synced list owns nothing.
    /// </summary>
    public bool IsOwnLookId(LookDataType _lookType, int _id)
    {
        if (GetLookDataByType(_lookType).Contains((uint)_id)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// GetAbleBuyFilter already drops owned choices, so this returns true exactly when that list is
    /// non-empty.
    /// </summary>
    public bool IsBuyLook() {
        
        List<BuyFilter> buyFilters = GetAbleBuyFilter();
        foreach (BuyFilter buyfilter in buyFilters) {
            if (!IsOwnLookId((LookDataType)buyfilter.Type, buyfilter.ID)) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Requires a snapshot. MSG_SYNC_CHAR calls it after each full sync.
    /// </summary>
    public void SaveRecordData(){
		LevelRecord=SyncCharMsg.level;
		ExpRecord=SyncCharMsg.exp;
	}

	/// <summary>
	/// Retries any deferred reconnect on each Update call before checking the restart prompt.
	/// </summary>
	public override void Update()
    {
        base.Update();
		RecconnectBattleLogic();

        // The prompt opens only outside battle, and clearing the flag makes it appear once per
        // notice.
        if (_notifyClientUpdate && !Singleton<BattleManager>.Instance.IsEnterBattle) {
            TooltipUI.Instance.OpenOKTooltip(TooltipType.Ok, ((object)TextUtil.NeedRestartClientTxt).ToString(), TextUtil.OK, delegate
            {
                Application.Quit();
            }, null, 100);
            _notifyClientUpdate = false;
        }
    }

    /// <summary>
    /// Only the two Chinese system languages change the setting; any other language keeps the
    /// stored value. QualitySettingData must already be loaded.
    /// </summary>
    private void SetSystemLanguage()
    {
        SystemLanguage language = Application.systemLanguage;
        if (language == SystemLanguage.ChineseSimplified)
        {
            QualitySettingData.Language = (int)QualitySettingManager.Lauguage.ZH_CN;
        }
        else if (language == SystemLanguage.ChineseTraditional)
        {
            QualitySettingData.Language = (int)QualitySettingManager.Lauguage.ZH_HK;
        }
    }
}
