/*
 * Keeps the client's mail list in EmailDatas and talks to the server about it: request methods
 * send protobuf messages through GameSocketManager, and handlers registered with MessageCenter in
 * Init receive the replies as raw bytes. Each handler deserializes its reply, replaces, appends
 * to, removes from or changes the state of entries in EmailDatas, and then broadcasts a Messenger
 * event so listeners can refresh. Claim replies are kept in useItemResMsg and passed to
 * AwardManager. The query methods rebuild sorted Mail wrappers from EmailDatas on every call
 * through GetMailData, which uses _mailDic. Init must run first, because it creates _mailDic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using MSG;

/// <summary>
/// 邮件系统协议请求集合
/// </summary>
public class ProxyEmail : Singleton<ProxyEmail>, IProxy
{
	#region Attribute

	/// <summary>
	/// 邮件
	/// </summary>
	public List<EmailData> EmailDatas = new List<EmailData>();

	/// <summary>
	/// 领取后的物品数据
	/// </summary>
	public UseItemResMsg useItemResMsg;

	#endregion


	/// <summary>
	/// _mailDic is created here, so calling GetMailData or ClearAllDatas before Init dereferences a
	/// null dictionary.
	/// </summary>
	public override void Init()
	{
		base.Init();
		_mailDic = new Dictionary<uint, Mail>();
		this.AddListener();
	}

	/// <summary>
	/// Remove unregisters the handlers but leaves EmailDatas and the other cached data untouched.
	/// </summary>
	public override void Remove()
	{
		base.Remove();
		this.ReleaseListener();
	}

	#region 添加协议监听

	/// <summary>
	/// 添加协议监听
	/// </summary>
	public void AddListener()
	{
		// Each message type is paired with its handler method, and ReleaseListener must remove
		// exactly the same pairs.
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_EMAIL_LIST_RES, MSG_EMAIL_LIST_RES);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_EMAIL_DEL_RES, MSG_EMAIL_DEL_RES);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_EMAIL_GET_ANNEX_RES, MSG_EMAIL_GET_ANNEX_RES);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_EMAIL_READ_RES, MSG_EMAIL_READ_RES);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_EMAIL_RECEIVE_ALL_RES, MSG_EMAIL_RECEIVE_ALL_RES);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_EMAIL_DEL_ALL_RES, MSG_EMAIL_DEL_ALL_RES);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_SYNC_EMAIL_DATA, MSG_SYNC_EMAIL_DATA);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_SYNC_EMAIL_STATE,MSG_SYNC_EMAIL_STATE);
	}

	/// <summary>
	/// 移除协议监听
	/// </summary>
	public void ReleaseListener()
	{
		//邮件
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_EMAIL_LIST_RES, MSG_EMAIL_LIST_RES);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_EMAIL_DEL_RES, MSG_EMAIL_DEL_RES);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_EMAIL_GET_ANNEX_RES, MSG_EMAIL_GET_ANNEX_RES);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_EMAIL_READ_RES, MSG_EMAIL_READ_RES);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_EMAIL_RECEIVE_ALL_RES, MSG_EMAIL_RECEIVE_ALL_RES);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_EMAIL_DEL_ALL_RES, MSG_EMAIL_DEL_ALL_RES);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_SYNC_EMAIL_DATA, MSG_SYNC_EMAIL_DATA);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_SYNC_EMAIL_STATE,MSG_SYNC_EMAIL_STATE);
	}

	#endregion


	#region 邮件系统协议

	/// <summary>
	/// 邮件列表（请求）
	/// </summary>
	public void EmailListReqMsg()
	{
		// The request has no fields, and the reply arrives later at MSG_EMAIL_LIST_RES.
		MSG.EmailListReqMsg msg = new MSG.EmailListReqMsg();
		Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_EMAIL_LIST_REQ, msg);
	}

	/// <summary>
	/// 邮件列表（返回）
	/// </summary>
	/// <param name="_msgData"></param>
	public void MSG_EMAIL_LIST_RES(byte[] _msgData)
	{
		String mss = System.Text.Encoding.BigEndianUnicode.GetString(_msgData);

		// The list is cleared before the reply is checked, so a reply with isHave == 0 leaves it
		// empty rather than holding old mail.
		EmailDatas.Clear();

		MSG.EmailListResMsg msg = GameSocketManager.ProtoBuf_Deserialize<MSG.EmailListResMsg>(_msgData);
		if (msg.isHave == 0)
		{
			RENMERIODebuger.LogError("没有邮件！");
		}
		else
		{
			// The field now refers to the message's own list object, and later handlers modify
			// that list.
			this.EmailDatas = msg.emailList;
		}
	}
	/// <summary>
	/// 删除邮件（请求）
	/// </summary>
	/// <param name="emailId">邮件ID</param>
	public void DeleteEmailReqMsg(int emailId)
	{
		DeleteEmailReqMsg msg = new DeleteEmailReqMsg();
		// The int id is cast to uint, so a negative id wraps around, for example -1 becomes
		// 4294967295.
		msg.emailId = (uint)emailId;
		Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_EMAIL_DEL_REQ, msg);
	}

	/// <summary>
	/// 删除邮件（返回）
	/// </summary>
	/// <param name="_msgData"></param>
	public void MSG_EMAIL_DEL_RES(byte[] _msgData)
	{
		DeleteEmailResMsg msg = GameSocketManager.ProtoBuf_Deserialize<DeleteEmailResMsg>(_msgData);

		// isDelete is compared as a string, so only "0" counts as failure and any other value
		// takes the success path.
		if (msg.isDelete.Equals("0"))
		{
			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.DeleteFail);
		}
		else
		{
			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.DeleteSuccess);
			EmailData data = new EmailData();
			// A linear scan finds the entry whose id matches the deleted id, and the first match
			// wins.
			for (int i = 0, len = EmailDatas.Count; i < len; i++)
			{
				if (EmailDatas[i].emailId == msg.emailId)
				{
					data = EmailDatas[i];
					break;
				}
			}
			if (data!=null)
			{
				EmailDatas.Remove(data);
			}
			// The delete event is broadcast only on the success path.
			Messenger.Broadcast(MSG_EMAIL.MSG_DELETE_EMAIL.ToString());
		}
	}

	/// <summary>
	/// 提取附件（请求）
	/// </summary>
	/// <param name="emailId">邮件ID</param>
	public void GetAnnexReqMsg(int emailId)
	{
		GetAnnexReqMsg msg = new GetAnnexReqMsg();
		msg.emailId = (uint)emailId;
		Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_EMAIL_GET_ANNEX_REQ, msg);
	}

	/// <summary>
	/// 提取附件（返回）
	/// </summary>
	/// <param name="_msgData"></param>
	public void MSG_EMAIL_GET_ANNEX_RES(byte[] _msgData)
	{
		// The reply is kept in the field. Rewards are granted only when errorCode is USE_SUCCESS
		// and the reward list is non-empty.
		useItemResMsg = GameSocketManager.ProtoBuf_Deserialize<UseItemResMsg>(_msgData);
		if (useItemResMsg.errorCode == (uint)UseItemResMsg.ERRCODE.USE_SUCCESS)
		{
			if (useItemResMsg.reward != null && useItemResMsg.reward.Count > 0)
			{
				AwardManager.Instance.Reward(useItemResMsg);
			}
			// A successful claim broadcasts even when it carried no reward, while a failure shows
			// the tooltip for text key A1279 instead.
			Messenger.Broadcast(MSG_UI.ON_SYNC_EMAIL.ToString());
		}
		else
		{
			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, LanguageConfig.Get("A1279"));
		}

	}
	
	/// <summary>
	/// 阅读邮件
	/// </summary>
	/// <param name="emailId"></param>
	public void ReadEmailReqMsg(int emailId)
	{
		ReadEmailReqMsg msg = new ReadEmailReqMsg();
		msg.emailId = (uint)emailId;
		Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_EMAIL_READ_REQ, msg);
	}

	/// <summary>
	/// 阅读邮件返回
	/// </summary>
	/// <param name="_msgData"></param>
	public void MSG_EMAIL_READ_RES(byte[] _msgData)
	{
		// Only emailId is read from the reply, and the new state is worked out locally from the
		// attachments.
		ReadEmailResMsg msg = GameSocketManager.ProtoBuf_Deserialize<ReadEmailResMsg>(_msgData);

		for (int i = 0; i < EmailDatas.Count; i++)
		{
			if (EmailDatas[i].emailId.Equals(msg.emailId))
			{
				// A mail with items or money moves from None (unread) to Doing, meaning read but not yet
				// claimed. A mail with no attachment always ends as Read. Any other state, such as
				// Reward, is left alone.
				int total = EmailDatas[i].accessory_item.Count + EmailDatas[i].accessory_money.Count;
				if (total > 0)
				{
					switch (EmailDatas[i].state)
					{
						case (uint)MailStatus.None:
							EmailDatas[i].state = (uint)(MailStatus.Doing);
							break;

						case (uint)MailStatus.Read:
							EmailDatas[i].state = (uint)(MailStatus.Read);
							break;
						case (uint)MailStatus.Doing:
							EmailDatas[i].state = (uint)(MailStatus.Doing);
							break;
					}
				}
				else
				{
					// A mail with 0 items and 0 money becomes Read from any of these three states,
					// for example Doing becomes Read.
					switch (EmailDatas[i].state)
					{
						case (uint)MailStatus.None:
						case (uint)MailStatus.Read:
						case (uint)MailStatus.Doing:
							EmailDatas[i].state = (uint)(MailStatus.Read);
							break;
					}
				}
				// The matched entry is kept as the last read mail. When no id matches, the field
				// keeps its old value, but the notify below is still broadcast.
				EmailData = EmailDatas[i];
				break;
			}
		}
		Messenger.Broadcast(Define.Mail_State_Change_Notify.ToString());
	}

	/// <summary>
	/// 一键领取邮件附件物品
	/// </summary>
	public void MSG_EMAIL_RECEIVE_ALL_REQ()
	{
		// The empty message lets the server choose which mails to claim, and its reply is handled
		// the same way as a single claim.
		EmptyMsg msg = new EmptyMsg();
		Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_EMAIL_RECEIVE_ALL_REQ, msg);
	}

	/// <summary>
	/// 一件领取邮件附件物品返回
	/// </summary>
	/// <param name="_msgData"></param>
	public void MSG_EMAIL_RECEIVE_ALL_RES(byte[] _msgData)
	{
		// This handler does not change EmailDatas itself. It only grants rewards and broadcasts.
		useItemResMsg = GameSocketManager.ProtoBuf_Deserialize<UseItemResMsg>(_msgData);
		if (useItemResMsg.errorCode == (uint)UseItemResMsg.ERRCODE.USE_SUCCESS)
		{
			if (useItemResMsg.reward != null && useItemResMsg.reward.Count > 0)
			{
				AwardManager.Instance.Reward(useItemResMsg);
			}

			Messenger.Broadcast(MSG_UI.ON_SYNC_EMAIL.ToString());
		}
		else
		{
			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, LanguageConfig.Get("A1279"));
		}

	}

	/// <summary>
	/// 一键删除 (请求)
	/// </summary>
	public void MSG_EMAIL_DEL_ALL_REQ()
	{
		EmptyMsg msg = new EmptyMsg();
		Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_EMAIL_DEL_ALL_REQ, msg);
	}


	/// <summary>
	/// 一键删除 (返回)
	/// </summary>
	/// <param name="_msgData"></param>
	public void MSG_EMAIL_DEL_ALL_RES(byte[] _msgData)
	{
		// The reply is a list of int ids. A null message returns early without any broadcast.
		MSG.msg_IntValues msg = GameSocketManager.ProtoBuf_Deserialize<msg_IntValues>(_msgData);
		if(msg== null)return;

		// Matching entries are collected first and removed in a second pass, because removing from
		// EmailDatas inside the foreach would throw InvalidOperationException.
		List<EmailData> delMails = new List<EmailData>();
		foreach (EmailData emailData in EmailDatas)
		{
			// emailId is cast to int so it can be compared with the reply's int list, for example
			// id 7 matches when _value contains 7.
			if (msg._value.Contains((int)emailData.emailId))
			{
				delMails.Add(emailData);
				Debug.LogError(emailData.emailId);
			}
		}

		if (delMails != null && delMails.Count > 0)
		{
			for (int i = 0, count = delMails.Count; i < count; i++)
			{
			   
				EmailDatas.Remove(delMails[i]);
			}
		}
		Messenger.Broadcast(MSG_UI.ON_SYNC_EMAIL.ToString());
	}
	/// <summary>
	/// 同步邮件
	/// </summary>
	/// <param name="_msgData"></param>
	public void MSG_SYNC_EMAIL_DATA(byte[] _msgData)
	{
		// New mails are appended to the end. An entry with an id already in the list is not
		// replaced, and GetMailData later collapses such duplicates into one Mail.
		SyncEmailDataMsg msg = GameSocketManager.ProtoBuf_Deserialize<SyncEmailDataMsg>(_msgData);
		if (msg != null)
		{

			EmailDatas.AddRange(msg.emailList);
		}

		Messenger.Broadcast(MSG_UI.ON_SYNC_EMAIL.ToString());
	}


	/// <summary>
	/// 同步状态
	/// </summary>
	/// <param name="_msgData"></param>
	public void MSG_SYNC_EMAIL_STATE(byte[] _msgData)
	{
		Debug.LogError ("MSG_SYNC_EMAIL_STATE");

		List<EmailData> list = new List<EmailData>();
		// For each update, every local entry with the same id is checked. None, Read and Doing
		// copy the server's state, Reward marks the entry for removal, and any other value is
		// ignored.
		MSG.UpdateEamilMsg msg = GameSocketManager.ProtoBuf_Deserialize<UpdateEamilMsg>(_msgData);
		if (msg.update_list.Count != 0) {
			for (int i = 0; i < msg.update_list.Count; i++) {
				for (int j = 0; j < EmailDatas.Count; j++) {
					if (msg.update_list [i].emailId == EmailDatas [j].emailId) {
						switch (msg.update_list [i].state) {
						case (uint)MailStatus.None:
						case (uint)MailStatus.Read:
						case (uint)MailStatus.Doing:
							EmailDatas [j].state = msg.update_list [i].state;
							break;
						case (uint)MailStatus.Reward:
							list.Add (EmailDatas [j]);
							break;
						}
					}
				}
			}
		}
		// Removal waits until both loops finish so the index-based scan over EmailDatas is not
		// shifted while it runs.
		if (list.Count > 0) {
			for(int i = 0; i < list.Count; i++){
				EmailDatas.Remove(list[i]);
			}
		}
		else {
			RENMERIODebuger.LogError ("为空！");
		}

		Messenger.Broadcast (MSG_UI.ON_SYNC_EMAIL.ToString());
	}

	#endregion 

	#region 邮件数据

	/// <summary>
	/// Maps a mail id to its Mail wrapper and is rebuilt from EmailDatas by GetMailData.
	/// </summary>
	private Dictionary<uint, Mail> _mailDic; //id 对应的
	public EmailData EmailData;

	/// <summary>
	/// 获取邮件数据
	/// </summary>
	/// <returns></returns>

	public List<Mail> GetMailData()
	{
		List<Mail> mailDatas = new List<Mail>();

		// Because the dictionary is cleared, each call builds fresh Mail objects. The ContainsKey
		// branch is reached only for duplicate ids, where the later entry re-inits the existing
		// Mail, so the last one wins.
		_mailDic.Clear();

		foreach (var emailData in EmailDatas)
		{
			if (_mailDic.ContainsKey(emailData.emailId))
			{
				_mailDic[emailData.emailId].Init(emailData);

			}
			else
			{
				_mailDic.Add(emailData.emailId, new Mail(emailData));
			}
		}
		foreach (var mail in _mailDic.Values)
		{
			mailDatas.Add(mail);
		}
		// Sort uses Mail's default comparison, so every query method sees mails in that order.
		mailDatas.Sort();
		return mailDatas;
	}
	/// <summary>
	/// Each call rebuilds the whole mail list before scanning it.
	/// </summary>
	public bool IsExsistMail(int id)
	{
		bool isExsis = false;
		List<Mail> mailDatas = GetMailData();
		foreach (Mail mail in mailDatas)
		{
			if (mail.MailId == id)
			{
				isExsis = true;
			}
		}
		return isExsis;
	}
	//已读未领取的没删除

	public bool IsCanDelMail()
	{
		// Returns true once any mail is deletable: a mail with a reward already in Reward status,
		// or a mail without a reward that is not in Doing. For example, a read mail without
		// attachments gives true, and a lone mail with a reward in Doing gives false.
		bool isCan = false;
		List<Mail> mailDatas = GetMailData();
		foreach (Mail mail in mailDatas)
		{
			if (mail.Reward && mail.Status == MailStatus.Reward)
			{
				isCan = true;
				break;
			}
			if (!mail.Reward && mail.Status != MailStatus.Doing)
			{
				isCan = true;
				break;
			}
		}
		return isCan;
	}

	/// <summary>
	/// 检查是否有邮件可领取
	/// </summary>
	/// <returns></returns>
	public bool IsCanAward()
	{
		// Returns true if any mail with a reward has not reached Reward status, that is, it is
		// still None or Doing.
		bool isCan = false;
		List<Mail> mailDatas = GetMailData();
		foreach (Mail mail in mailDatas)
		{
			if (mail.Reward && mail.Status != MailStatus.Reward)
			{
				isCan = true;
				break;
			}
		}
		return isCan;
	}
	public Mail GetMailById(int id)
	{
		// The scan does not stop early, so the last match is returned, and null is returned when
		// no MailId equals id.
		List<Mail> mailDatas = GetMailData();
		Mail mail = null;
		foreach (Mail m in mailDatas)
		{
			if (m.MailId == id)
			{
				mail = m;
			}
		}
		return mail;
	}
	#endregion

	/// <summary>
	/// Resets every cached value, while the message listeners stay registered.
	/// </summary>
	public void ClearAllDatas()
	{
		EmailDatas.Clear();
		useItemResMsg=null;
		_mailDic.Clear();
		EmailData= null;
	}
}
