/*
 * Handles the coupon recharge flow and the server's recharge data sync. MSG_BUY_COUPON_REQ
 * remembers the config entry for the requested index and sends the request to the game server. The
 * response handler then uses that remembered entry to pick a month-card message or a coupon-count
 * message, and broadcasts a pay-success event when the result code passes. The sync handler stores
 * the server's integer in _fristRechange and rebroadcasts it to the UI. Init registers both
 * handlers and Remove unregisters them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 充值模块代理类
/// </summary>
public class ProxyPay : Singleton<ProxyPay>, IProxy
{
	private int _fristRechange;

	public ProxyPay()
	{

	}

	/// <summary>
	/// Listeners are added only after base initialisation, and Remove drops them again, so the two
	/// calls are meant to be paired.
	/// </summary>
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
        MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_BUY_COUPON_RES, MSG_BUY_COUPON_RES);
		MessageCenter.Instance().addObsever(MSG.MSG_TYPE.MSG_RECHARGE_DATA_SYNC, MSG_RECHARGE_DATA_SYNC);
    }

    /// <summary>
    /// The same method groups are passed as at registration, so each handler added in AddListener
    /// is matched here.
    /// </summary>
    public void ReleaseListener()
    {
        MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_BUY_COUPON_RES, MSG_BUY_COUPON_RES);
		MessageCenter.Instance().removeObserver(MSG.MSG_TYPE.MSG_RECHARGE_DATA_SYNC, MSG_RECHARGE_DATA_SYNC);
    }

	/// <summary>
	/// 根据充值ID获取对应的现金充值结构 
	/// </summary>
	/// <param name="topupId"></param>
	/// <returns></returns>
	public TopupConfig.topup GetTopup(string topupId)
	{
		// Scans every entry linearly and keeps the first one whose product_id and channel both
		// match, where the channel is the bootstrap ChannelType's string. If two entries share a
		// product_id but differ in channel, only the one for the running channel is returned. With
		// no match, the error is logged and null is returned.
		TopupConfig.topup topup = null;
		foreach(var v in TopupConfig.GetDict().Values)
		{
			if (v.product_id == topupId && v.channel == UnitySingleton<LanteBex_Bootstrap>.Instance.ChannelType.ToString())
			{
				topup = v;
				break;
			}
		}
		if (topup == null)
		{
			RENMERIODebuger.LogError("查找不到TopupConfig, product_id : " + topupId);
		}
		return topup;
	}

	/// <summary>
	/// Set by each purchase request and read when the response arrives, so it always holds the most
	/// recently requested item.
	/// </summary>
	private TopupConfig.topup topup;

	public int FristRechange
	{
		get
		{
			return _fristRechange;
		}
		set
		{
			_fristRechange = value;
		}
	}

    public void MSG_BUY_COUPON_REQ(int index)
    {
        MSG.BuyCouponReqMsg buyCouponReqMsg = new MSG.BuyCouponReqMsg();

		// The same index is used for the config lookup and, cast to uint, as the request payload.
		topup = TopupConfig.FindtopupById(index);
        buyCouponReqMsg.index = (uint)index;

        GameSocketManager.Instance.SendMsg(MSG.MSG_TYPE.MSG_BUY_COUPON_REQ, buyCouponReqMsg, GameSocketType.GameServer);
    }

    private void MSG_BUY_COUPON_RES(byte[] _msgData)
    {
		// The waiting overlay is closed before the payload is checked, so it closes on both
		// success and failure.
		WaitingUI.Instance.CloseWaitingUI(1);

        MSG.BuyCouponResMsg res = GameSocketManager.ProtoBuf_Deserialize<MSG.BuyCouponResMsg>(_msgData);
        if (ToolUtils.CheckSucess(res.errorCode))
        {
			AudioManager.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_chongzhi", 1);
			// A month-card purchase shows a plain success tip, and any other purchase formats
			// give_coupon into the message.
			if(topup !=null && topup.product_id == ToolUtils.GetMonthCard())
				TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.BuySuccess);
			else
            	TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, string.Format(TextUtil.PaySucess, res.give_coupon));

	        Messenger.Broadcast(MSG_PAY.SUCCESS_PAY.ToString());
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.PayFail);
        }
    }
	/// <summary>
	/// 服务器发送后返回的值
	/// </summary>
	/// <param name="_msgData"></param>
	private void MSG_RECHARGE_DATA_SYNC(byte[] _msgData)
	{
		MSG.msg_IntValue msg_IntValue = GameSocketManager.ProtoBuf_Deserialize<MSG.msg_IntValue>(_msgData);
		// A null payload returns early, which keeps the previous _fristRechange value and skips
		// the UI broadcast.
		if(msg_IntValue != null) 
		{
		}
		else 
		{
			return;	
		}
		_fristRechange = msg_IntValue._value;
		Messenger.Broadcast<int>(MSG_UI.MSG_UI_RECHANGE_DATA_SYNC.ToString(),_fristRechange);//UI界面监听
	}
}
