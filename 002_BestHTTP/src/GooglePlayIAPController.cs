/*
 * Connects Google Play billing events to the IAP manager's current product. Init subscribes
 * handlers to the billing manager's static events, and InitOrder starts billing. When billing is
 * supported, the inventory is queried for a fixed SKU list, and owned but unconsumed purchases
 * found there are replayed through a new GoogleProduct in the recharge state. Purchase creates a
 * product and lets its Handle drive the flow, and that product calls back ReqPay and ReqConsume to
 * start the store purchase or the consumption. MyPurchases holds purchases still waiting to be
 * consumed, so after each consumption the next one is processed.
 */
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public class GooglePlayIAPController : AndroidIAPControllerBase
{
	/// <summary>
	/// Store response code that purchaseFailedEvent treats as "already owned": it triggers an
	/// inventory query to recover the owned purchase instead of showing the failure tip.
	/// </summary>
	private const int ItemAlreadyOwned = 7;

	/// <summary>
	/// Purchases waiting for server recharge and consumption; index 0 is the one processed next.
	/// </summary>
	List<GooglePurchase> MyPurchases = new List<GooglePurchase>();
	public override void Init(IAPManager manager)
	{
		base.Init(manager);
		PlatformType = Define.PlatformType.Android;
		this.ChannelType = ChannelType.GooglePlay;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;


		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
	}

	public override void InitOrder()
	{
		string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		GoogleIAB.init(key);
	}


	private void purchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log("purchaseSucceededEvent: " + purchase);

		MyPurchases.Add(purchase);

		// Hands the store purchase to the product that Purchase created, which moves it on to the
		// server recharge step.
		_manager.CurProduct.OnGooglePurchaseSuccess(purchase);

	}

	private void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		// Walks backwards so that removing an entry does not skip the next one; every pending
		// entry with the consumed product id is dropped, not only the first.
		for (int i = MyPurchases.Count - 1; i >= 0; i--)
		{
			if (MyPurchases[i].productId == purchase.productId)
			{
				MyPurchases.Remove(MyPurchases[i]);
			}
		}
		_manager.CurProduct.OnConsumeSuccess(purchase);

		// If purchases are still pending, the next one is wrapped in a fresh GoogleProduct. It
		// carries the logged-in player's id so that Handle accepts it, and goes straight to server
		// recharge.
		if (MyPurchases.Count > 0)
		{
			_manager.CurProduct = new GoogleProduct();
			_manager.CurProduct.pruchase = MyPurchases[0];
			_manager.CurProduct.productState = (int)ProductState.ReqingRecharge;
			_manager.CurProduct.playerId = Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id;

			_manager.CurProduct.Handle();
		}
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
	}

	private void purchaseFailedEvent(string error, int response)
	{
		WaitingUI.Instance.CloseWaitingUI(WaitingType.Pay);

		Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);

		// An already-owned item means an earlier purchase was never consumed; querying the
		// inventory again feeds it into queryInventorySucceededEvent.
		if (response == ItemAlreadyOwned)
		{
			billingSupportedEvent();
		}
		else
		{
			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, "充值失败");
		}

	}


	private void consumePurchaseFailedEvent(string error)
	{
		WaitingUI.Instance.CloseWaitingUI(WaitingType.Pay);
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}


	private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		Singleton<ProxyShop>.Instance.SetGoogleProduct(skus);
		// The inventory list is adopted only when nothing is pending, so a chain already running
		// from consumptions is not restarted. The list then becomes MyPurchases itself.
		if (purchases.Count > 0 && MyPurchases.Count == 0)
		{
			MyPurchases = purchases;
			_manager.CurProduct = new GoogleProduct();
			_manager.CurProduct.pruchase = MyPurchases[0];
			_manager.CurProduct.productState = (int)ProductState.ReqingRecharge;
			_manager.CurProduct.playerId = Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id;

			_manager.CurProduct.Handle();

			Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
		}

	}

	private void billingSupportedEvent()
	{
		Debug.Log("billingSupportedEvent");
		// SKU ids queried from the store; the returned sku details are also passed to the shop
		// through SetGoogleProduct.
		string[] items = new string[] { "coupon_1", "coupon_2", "coupon_3", "coupon_4", "coupon_5", "coupon_6", "monthcard_1" };
		GoogleIAB.queryInventory(items);
	}


	private void queryInventoryFailedEvent(string error)
	{
		Debug.Log("queryInventoryFailedEvent: " + error);
	}

	public override void Purchase(int productId)
	{
		_manager.CurProduct = ProductUtil.NewGoogleProduct(productId);
		_manager.CurProduct.Handle();
	}

	public override void ReqPay(string orderId, string productId)
	{
		Debug.LogError("preparing to purchase GoogleProduct: " + productId);

		// A null product id ends the flow here, so the pay waiting UI is closed because no store
		// callback will follow to close it.
		if (productId == null)
		{
			WaitingUI.Instance.CloseWaitingUI(WaitingType.Pay);
			return;
		}

		// The base request runs first; then the store purchase is launched with the server order
		// id passed next to the SKU.
		base.ReqPay(orderId, productId);

		GoogleIAB.purchaseProduct(productId, orderId);
	}

	public override void ReqConsume(string productId)
	{
		if (productId == null)
		{
			WaitingUI.Instance.CloseWaitingUI(WaitingType.Pay);
			return;
		}

		Debug.Log("ReqConsume  " + productId);

		GoogleIAB.consumeProduct(productId);
	}
}
