// Stands in for Prime31's Google In-App Billing plugin (GoogleIAB, GoogleIABManager and the
// purchase/product records). There is no store here, so it answers unpaid: inventory queries and
// purchases fail through the manager's failure events.
using System;
using System.Collections.Generic;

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
        internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
        internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }

    }

    public static class GoogleIAB
    {
        const string Unavailable = "Google Play billing is not available";

        /// <summary>The billing service never reports itself supported here.</summary>
        public static void init(string publicKey) { }

        public static void queryInventory(string[] skus) { GoogleIABManager.QueryInventoryFailed(Unavailable); }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            GoogleIABManager.PurchaseFailed(Unavailable, GoogleIABManager.BillingUnavailable);
        }

        public static void consumeProduct(string sku) { GoogleIABManager.ConsumeFailed(Unavailable); }
    }
}
