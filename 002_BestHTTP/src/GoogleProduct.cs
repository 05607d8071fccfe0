/*
 * Drives one Google Play purchase as a state machine. Handle checks the player context and acts on
 * productState: it requests an order id, starts the store purchase, posts the receipt to the
 * server for recharge, or asks the controller to consume the purchase. Callbacks advance the
 * state: OnGooglePurchaseSuccess moves to recharge, a server return code of 0 moves to consume,
 * and OnConsumeSuccess marks the purchase completed and clears the manager's current product. Each
 * network or store step opens the pay waiting UI, and the matching callback or an early return
 * closes it.
 */
using UnityEngine;
using Prime31;
using System;
using BestHTTP;
using LitJson;

public class GoogleProduct : Product
{
    private Action<string> _onComplete;
    public override void Handle()
    {
        // Handle does nothing unless a character is synced, player data exists and playerId
        // matches the logged-in player, so a product built for another account is ignored.
        if (Singleton<ProxyUser>.Instance.SyncCharMsg == null)
        {
            return;
        }

        if (Singleton<ProxyLogin>.Instance.GetDbPlayerData() == null)
        {
            return;
        }

        if (Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id != playerId)
        {
            return;
        }



        if (this.productState == (int)ProductState.GettingOrderId)
        {
            Debug.LogError("Handle : ProductState.GettingOrderId");
            ReqOrderId(topupId);
        }
        else if (this.productState == (int)ProductState.Paying)
        {
            Debug.LogError("Handle : ProductState.GooglePaying");

            WaitingUI.Instance.OpenWaitingUI(null, 7f, 93f, WaitingType.Pay);
            IAPManager.Instance.IAPCtrl.ReqPay(this.orderId, this.productIdentifier);

        }
        else if (this.productState == (int)ProductState.ReqingConsume)
        {
            Debug.LogError("Handle : ProductState.ReqingConsume");
            WaitingUI.Instance.OpenWaitingUI(null, 7f, 93f, WaitingType.Pay);
            // Consumption uses the product id of the stored store purchase, which
            // OnGooglePurchaseSuccess or the controller sets before this state is reached.
            IAPManager.Instance.IAPCtrl.ReqConsume(this.pruchase.productId);
        }
        else if (this.productState == (int)ProductState.ReqingRecharge)
        { 
            WaitingUI.Instance.OpenWaitingUI(null, 7f, 93f, WaitingType.Pay);
            Debug.LogError("Handle : ProductState.ReqingRecharge");
            DBPlayerData data = Singleton<ProxyLogin>.Instance.GetDbPlayerData();

            // These checks close the waiting UI opened just above, because returning without doing
            // so would leave it open.
            if (data == null)
            {
                WaitingUI.Instance.CloseWaitingUI(WaitingType.Pay);

                return;
            }

            if (Singleton<ProxyUser>.Instance.SyncCharMsg == null)
            {
                WaitingUI.Instance.CloseWaitingUI(WaitingType.Pay);

                return;
            }

            ReqRecharge(data.player_id); 

        }
    }


    public void SetCompleteCallback(Action<string> onComplete)
    {
        _onComplete = onComplete;
    }

    public override void OnGooglePurchaseSuccess(GooglePurchase MyPruchase)
    {
        // Keeps the store purchase so the recharge request can send its signature and original
        // JSON, and takes productIdentifier from it.
        pruchase = MyPruchase;

        TDGAVirtualCurrency.OnChargeSuccess(orderId);

        productIdentifier = this.pruchase.productId;

        productState = (int)ProductState.ReqingRecharge;

        Handle();

    }

    public override void OnConsumeSuccess(GooglePurchase MyPruchase)
    {
        // Clears the manager's current product; the controller assigns the next pending purchase,
        // if any, after this returns.
        IAPManager.Instance.CurProduct = null;

        productState = (int)ProductState.Completed;

        WaitingUI.Instance.CloseWaitingUI(WaitingType.Pay);
    }

    public override void ReqRecharge(string player_id, string orderId = "")
    {
        WaitingUI.Instance.OpenWaitingUI(null, 10f, 93f, WaitingType.Pay);

        // Posts the player id, the purchase signature and the original receipt JSON to the charge
        // server's recharge script; ResRecharge handles the reply.
        HTTPRequest r = new HTTPRequest(new Uri(GameConfigInfo.Instance.ChargeIp() + "game_google_recharge.php"), HTTPMethods.Post, ResRecharge);
       
        r.AddField("player_id", player_id);
        r.AddField("sign", this.pruchase.signature);
        r.AddField("google_receipt", this.pruchase.originalJson);

        r.Send();

    }

    //实际有效的支付收据回去获取充值属性
    public override void ResRecharge(HTTPRequest originalRequest, HTTPResponse response)
    {
        WaitingUI.Instance.CloseWaitingUI(WaitingType.Pay);

        // A missing or empty reply leaves productState unchanged, so the purchase is not consumed.
        if (response == null || string.IsNullOrEmpty(response.DataAsText))
		{
			return;
		}

        var json = JsonMapper.ToObject(response.DataAsText);
        // int.Parse throws if return_code is not numeric text.
        int returnCode = int.Parse(json["return_code"].ToString());

        // Only a return code of 0 moves on to consuming, so a receipt the server rejects is never
        // consumed here.
        if (returnCode == 0)
        {
            this.productState = (int)ProductState.ReqingConsume;

            Handle();

            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.PaySucessess);
        }
        else
        {
            Debug.LogError("ResRecharge " + json["error_msg"].ToString());
        }
    }
}
