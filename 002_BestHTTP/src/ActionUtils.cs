/*
 * Builds a reusable action that asks the player to log in again, re-requesting game entry or
 * quitting.
 */
using System;

public class ActionUtils
{
    public static Action ReReqEnterGame = () =>
    {
        TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.ReLoginTip, TextUtil.Login, TextUtil.Cancel,
            () => { Singleton<ProxyLogin>.Instance.ReqEnterGame(); },
            () => { UnityEngine.Application.Quit(); },0,false);
    };
}
