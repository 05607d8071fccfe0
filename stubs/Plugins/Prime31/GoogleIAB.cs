// Stands in for Prime31's Google In-App Billing plugin (GoogleIAB, GoogleIABManager and the
// purchase/product records). There is no store here, so it answers unpaid: inventory queries and
// purchases fail through the manager's failure events. Only a test's own call (PayNextPurchase,
// internal, for the test assembly alone) makes the next purchase paid, and that purchase can then
// be consumed; no setting, file or start reaches it.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;
        public string orderId;
        public string signature;
        public string originalJson;
        public override string ToString() { return "<GooglePurchase> productId: " + productId + ", orderId: " + orderId; }
    }

    public class GoogleSkuInfo
    {
        public string productId;
        public string title;
        public string price;
    }

    public class StoreKitProduct
    {
        public string productIdentifier;
    }

    public static class GoogleIABManager
    {
        /// <summary>Billing error code sent with every failed purchase: the service is unavailable.</summary>
        public const int BillingUnavailable = 3;

        public static event Action billingSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        internal static void QueryInventoryFailed(string error) { queryInventoryFailedEvent?.Invoke(error); }
        internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
        internal static void ConsumeSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
        internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
        internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }

    }

    public static class GoogleIAB
    {
        const string Unavailable = "Google Play billing is not available";

        /// <summary>The billing service never reports itself supported here.</summary>
        public static void init(string publicKey) { }

        public static void queryInventory(string[] skus) { GoogleIABManager.QueryInventoryFailed(Unavailable); }

        static bool s_PayNext;
        static readonly List<GooglePurchase> s_Owned = new List<GooglePurchase>();

        /// <summary>A test's own call: the next purchase is paid.</summary>
        internal static void PayNextPurchase() { s_PayNext = true; }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (!s_PayNext)
            {
                GoogleIABManager.PurchaseFailed(Unavailable, GoogleIABManager.BillingUnavailable);
                return;
            }
            s_PayNext = false;
            var token = Guid.NewGuid().ToString("N");
            var purchase = new GooglePurchase
            {
                productId = sku,
                orderId = "GPA." + token.Substring(0, 16),
                signature = token,
                originalJson = "{\"productId\":\"" + sku + "\",\"developerPayload\":\"" + developerPayload + "\",\"purchaseToken\":\"" + token + "\"}"
            };
            s_Owned.Add(purchase);
            GoogleIABManager.PurchaseSucceeded(purchase);
        }

        /// <summary>Consumes an owned (paid) purchase of the product; there is none unless a test paid.</summary>
        public static void consumeProduct(string sku)
        {
            var purchase = s_Owned.Find(p => p.productId == sku);
            if (purchase == null) { GoogleIABManager.ConsumeFailed(Unavailable); return; }
            s_Owned.Remove(purchase);
            GoogleIABManager.ConsumeSucceeded(purchase);
        }
    }
}
