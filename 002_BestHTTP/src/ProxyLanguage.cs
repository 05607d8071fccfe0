/*
 * Sends redeem codes to the game server and handles the two replies that can follow: a gift reply
 * whose rewards go to AwardManager, and error notices whose err_code picks a tooltip. Init
 * registers both handlers with MessageCenter and Remove unregisters them; it also offers a call
 * that quits the application.
 */
using MSG;
public class ProxyLanguage : Singleton<ProxyLanguage>,IProxy 
{
	public ProxyLanguage()
	{

	}

	public override void Init()
	{
		base.Init ();
		AddListener();
	}
	
	public override void Remove()
	{
		base.Remove ();
		ReleaseListener ();
	}

	//网络底层收到消息后的监听
	public void AddListener()
	{
		MessageCenter.Instance().addObsever(MSG_TYPE.MSG_CONVERSION_GIFT_RES,MSG_CONVERSION_GIFT_RES);
		MessageCenter.Instance().addObsever(MSG_TYPE.MSG_NOTIFY_ERROR_MSG, MSG_NOTIFY_ERROR_MSG);
	}
	
	//监听 注销
	public void ReleaseListener()
	{
		MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_CONVERSION_GIFT_RES,MSG_CONVERSION_GIFT_RES);
		MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_NOTIFY_ERROR_MSG, MSG_NOTIFY_ERROR_MSG);
	}


	#region (提供方法，供外部调用
	public void ApplicationQuit()
	{
		UnityEngine.Application.Quit();
	}
	#endregion

	#region 发送协议

	public void MSG_CONVERSION_GIFT_REQ(string exchangeCode)
	{
		msg_StringValue msg = new msg_StringValue();
		// The code is sent as the single string value of msg_StringValue.
		msg._value = exchangeCode;
		GameSocketManager.Instance.SendMsg(MSG_TYPE.MSG_CONVERSION_GIFT_REQ,msg, GameSocketType.GameServer);
	}

	#endregion
	#region 处理返回消息
	private void MSG_CONVERSION_GIFT_RES(byte[] _msgData)
	{
		RENMERIODebuger.LogError("兑奖成功！");
		// The gift reply is read as a UseItemResMsg, the same type item use replies are read as,
		// so AwardManager handles both alike.
		UseItemResMsg msg = GameSocketManager.ProtoBuf_Deserialize<UseItemResMsg>(_msgData);
		if (msg!=null)
        {
			AwardManager.Instance.Reward(msg);
        }

	}

	private void MSG_NOTIFY_ERROR_MSG(byte[] _msgData)
	{
		RENMERIODebuger.LogError("MSG_NOTIFY_ERROR_MSG");
		NotifyErrorMsg msg = GameSocketManager.ProtoBuf_Deserialize<MSG.NotifyErrorMsg>(_msgData);
		if (msg != null)
        {
            // Codes 2, 3, 5 and 4 each map to a redeem-code tooltip; any other code, or a null
            // message, shows nothing.
            if (msg.err_code == 2)
            {
				TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.RedeemCodeUserdTip);
			}else if (msg.err_code == 3)
            {
				TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.RedeemCodeErrorTip);
			}
			else if (msg.err_code == 5)
			{
				TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.RedeemCodeLimitTip);
			}
			else if (msg.err_code == 4)
			{
				TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.RedeemCodeinvalidTip);
			}
		}
	}
	#endregion


}
