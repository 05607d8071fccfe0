/*
 * Shows the logged-in SDK account name, submits the text in PrizeInput through
 * ProxyLanguage.MSG_CONVERSION_GIFT_REQ, and handles logout. Init refreshes the account text
 * through UpdateUI. Logout first opens an OK/Cancel tooltip, and only its confirm callback calls
 * GameBehaviour.Logout(false).
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 账户信息设置界面
/// </summary>
public class AccoutSetPanel : UISinglePanel
{
    public Text AccoutName;
    public InputField PrizeInput;

    public override void AddListener()
    {
        base.AddListener();
    }
    //UI初始化
    public override void Init()
    {
        base.Init();
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        AccoutName.text = Singleton<SDKManager>.Instance.LoginSdk.SdkUserInfo.account.ToString();
    }
                                              
    /// <summary>
    /// 兑换奖励
    /// </summary>
    public void Invoke_CashPrize()
    {
        // The raw input text is sent as it is, with no trimming and no empty check before the
        // request.
        string cdk = PrizeInput.text;
        Singleton<ProxyLanguage>.Instance.MSG_CONVERSION_GIFT_REQ(cdk);
    }

    public void Invoke_Logout()
    {
        TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.IsExitGame, TextUtil.OK, TextUtil.Cancel, LogoutCallBack
        );
    }
    public void LogoutCallBack()
    {
        UnitySingleton<GameBehaviour>.Instance.Logout(false);
    }
}
