/*
 * Tracks a single in-app purchase as a state machine that Handle advances. In GettingOrderId it
 * asks the charge server for an order id. In Paying it saves itself and hands off to the platform
 * controller. In ReqingRecharge it sends a signed recharge request, and the reply marks it
 * Completed. The controller calls OnPurchaseSuccess when the store payment succeeds. The public
 * fields are what ProductUtil saves to PlayerPrefs so an interrupted purchase can be resumed, and
 * the completion callback fires at most once.
 */
using System;
using System.Security.Cryptography;
using BestHTTP;
using Debuger = RENMERIODebuger;
using LitJson;
using UnityEngine;
using Prime31;

public class Product
{
    /// <summary>
    /// Holds a ProductState value as an int.
    /// </summary>
    public int productState;

    public GooglePurchase pruchase;

    public int topupId;

    public string productIdentifier;

    public string transactionIdentifier;

    public string orderId;

    public string playerId;

    public string ReceiveData;

    /// <summary>
    /// A product restored by ProductUtil.Get is newly constructed, so IAPManager re-attaches this
    /// callback after loading.
    /// </summary>
    System.Action<string> _onComplete;

    public Product()
    {
    }

    public virtual void Handle()
    {
        // Handle does nothing until the player is logged in and synced. It acts only for the
        // player who started the purchase, so a product saved under another account is left alone.
        if (Singleton<ProxyUser>.Instance.SyncCharMsg == null)
            return;

        if (Singleton<ProxyLogin>.Instance.GetDbPlayerData() == null)
            return;

        if (Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id != playerId)
            return;

        if (productState == (int)ProductState.GettingOrderId)
        {
            Debug.LogError("Handle : ProductState.GettingOrderId");
            ReqOrderId(topupId);
        }
        else if (productState == (int)ProductState.Paying)
        {
            Debug.LogError("Handle : ProductState.Paying");
            WaitingUI.Instance.OpenWaitingUI(null, 7f, 93f);

            // Saved before ReqPay so that quitting during the store payment resumes at Paying.
            ProductUtil.Save(this);
            IAPManager.Instance.IAPCtrl.ReqPay(orderId, productIdentifier);
        }
        else if (productState == (int)ProductState.ReqingRecharge)
        {
            WaitingUI.Instance.OpenWaitingUI(null, 7f, 93f);

            Debug.LogError("Handle : ProductState.ReqingRecharge");
            DBPlayerData player = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
            // These checks close the waiting UI opened just above before giving up.
            if (player == null)
            {
                WaitingUI.Instance.CloseWaitingUI();
                return;
            }

            if (Singleton<ProxyUser>.Instance.SyncCharMsg == null)
            {
                WaitingUI.Instance.CloseWaitingUI();
                return;
            }

            ReqRecharge(
                player.player_id,
                orderId);
        }
    }

    public void SetCompleteCallback(Action<string> onComplete)
    {
        _onComplete = onComplete;
    }

    public void OnPurchaseSuccess(string transactionIdentifier, string receiveData)
    {
        TDGAVirtualCurrency.OnChargeSuccess(orderId);

        this.transactionIdentifier = transactionIdentifier;
        ReceiveData = receiveData;
        // The state and receipt are saved before Handle, so if the recharge reply is lost, the
        // next launch retries from ReqingRecharge.
        productState = (int)ProductState.ReqingRecharge;
        

        ProductUtil.Save(this);
        Handle();
    }

    /// <summary>
    /// 请求游戏订单号
    /// </summary>
    public void ReqOrderId(int topupId)
    {
        DBPlayerData player = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
        if (player == null)
            return;

        WaitingUI.Instance.OpenWaitingUI(null, 7f, 93f);

        var url = new Uri(GameConfigInfo.Instance.ChargeIp() + "game_order_id.php");

        var request = new HTTPRequest(url, HTTPMethods.Post, ResOrderId);

        request.AddField("player_id", Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
        // The server receives the topup id, not the store productIdentifier.
        request.AddField("product_id", topupId.ToString());

        request.Send();
    }

    public virtual void OnGooglePurchaseSuccess(GooglePurchase MyPruchase)
    {
    }

    public virtual void OnConsumeSuccess(GooglePurchase MyPruchase)
    {
    }

    public void ResOrderId(HTTPRequest originalRequest, HTTPResponse response)
    {
        // A null response, or a body without data, leaves the state at GettingOrderId, so the next
        // Handle asks again.
        if (response == null)
        {
            Debug.LogError("出错 : ResOrderId~~~");
            WaitingUI.Instance.CloseWaitingUI();
            return;
        }

        var webMsg_OrderId = JsonMapper.ToObject<WebOrderInfoBase>(response.DataAsText);

        if (webMsg_OrderId == null || webMsg_OrderId.data == null)
        {
            WaitingUI.Instance.CloseWaitingUI();
            return;
        }


        orderId = webMsg_OrderId.data.orderid;
        productState = (int)ProductState.Paying;
        // The state is now Paying, so Handle takes the save-and-pay branch.
        Handle();
    }

    public virtual void ReqRecharge(string player_id, string orderId)
    {
        WaitingUI.Instance.OpenWaitingUI(null, 10f, 93f);

        var url = new Uri(GameConfigInfo.Instance.ChargeIp() + "game_recharge.php");

        var request = new HTTPRequest(url, HTTPMethods.Post, ResRecharge);

        request.AddField("player_id", player_id);
        request.AddField("order_id", orderId);
        // payTime is the long time string plus unpadded milliseconds, e.g. "14:03:07.52" for 52
        // ms. The current culture decides the time format.
        string payTime = DateTime.Now.ToLongTimeString() + "." + DateTime.Now.Millisecond;
        MD5 md5 = MD5.Create();
        // The sign is the MD5 of this key=value note in uppercase hex, wrapped in fixed prefix and
        // suffix text and hashed again into lowercase hex. The pay_time field sent below must be
        // the same string used in the note.
        string note = "player_id=" + player_id + ";order_id=" + orderId + ";pay_time=" +
                      payTime +
                      ";private_key=" +
                      "PRIVATE_KEY_PLACEHOLDER";
        var hash = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(note));
        var s1 = new System.Text.StringBuilder();
        for (var i = 0; i < hash.Length; ++i)
        {
            s1.Append(hash[i].ToString("X2"));
        }

        var nexts = "SIGN_PREFIX_PLACEHOLDER" + s1 + "SIGN_SUFFIX_PLACEHOLDER";
        hash = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(nexts));
        var s = new System.Text.StringBuilder();
        for (var i = 0; i < hash.Length; ++i)
        {
            s.Append(hash[i].ToString("x2"));
        }
        string sign = s.ToString();

        request.AddField("pay_time", payTime);
        request.AddField("sign", sign);
        request.AddField("apple_receipt", ReceiveData);

        Debug.LogError("ReqRecharge ~~~~~~~~~~~~~");
       
        request.Send();
    }

    public virtual void ResRecharge(HTTPRequest originalRequest, HTTPResponse response)
    {
        // The callback is cleared after its call, so a repeated response cannot complete the
        // purchase twice.
        productState = (int)ProductState.Completed;
        WaitingUI.Instance.CloseWaitingUI();
        if (_onComplete != null)
        {
            _onComplete(transactionIdentifier);
            _onComplete = null;
        }
    }
}
