// Stand-in for the Google Play billing plug-in (GoogleIAB, GoogleIABManager), not the store: it
// answers on a later frame, and unpaid. Billing is supported, the inventory holds the products
// registered here and no purchases, and a purchase fails unless a test's own call lets it succeed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
    public enum GooglePurchaseState
    {
        Purchased,
        Canceled,
        Refunded
    }

    public string productId;
    public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo
{
    public string title;
    public string price;
    public string description;
    public string productId;
}

public static class GoogleIAB
{
    /// <summary>
    /// The products on sale, registered by a test or the host; none by default.
    /// </summary>
    public static readonly List<GoogleSkuInfo> products = new List<GoogleSkuInfo>();

    /// <summary>
    /// The account's purchases; none by default.
    /// </summary>
    public static readonly List<GooglePurchase> purchases = new List<GooglePurchase>();

    /// <summary>
    /// Only a test's own call sets this; otherwise every purchase fails unpaid.
    /// </summary>
    public static bool purchasesSucceed;

    static GoogleIAB()
    {
        Engine.Cleared += () =>
        {
            products.Clear();
            purchases.Clear();
            purchasesSucceed = false;
        };
    }

    public static void init(string publicKey)
    {
        // The public key is not used, so no purchase signature is checked, while the plug-in uses
        // it to verify purchases.
        PluginDevice.Later(GoogleIABManager.BillingSupported);
    }

    public static void queryInventory(string[] skus)
    {
        List<string> asked = new List<string>(skus);
        PluginDevice.Later(() => GoogleIABManager.InventoryQueried(purchases.FindAll(p => asked.Contains(p.productId)), products.FindAll(p => asked.Contains(p.productId))));
    }

    public static void purchaseProduct(string sku)
    {
        PluginDevice.Later(() =>
        {
            if (!purchasesSucceed || products.Find(p => p.productId == sku) == null)
            {
                GoogleIABManager.PurchaseFailed("The purchase of " + sku + " was not paid");
                return;
            }
            GooglePurchase purchase = new GooglePurchase();
            purchase.productId = sku;
            purchase.purchaseState = GooglePurchase.GooglePurchaseState.Purchased;
            purchases.Add(purchase);
            GoogleIABManager.Purchased(purchase);
        });
    }

    public static void consumeProduct(string sku)
    {
        PluginDevice.Later(() =>
        {
            GooglePurchase purchase = purchases.Find(p => p.productId == sku && p.purchaseState == GooglePurchase.GooglePurchaseState.Purchased);
            if (purchase == null)
            {
                GoogleIABManager.ConsumeFailed("Nothing to consume for " + sku);
                return;
            }
            purchases.Remove(purchase);
            GoogleIABManager.Consumed(purchase);
        });
    }
}

public class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    /// <summary>
    /// Of these, only purchaseFailedEvent and consumePurchaseFailedEvent are raised here. Billing
    /// is never reported unsupported and an inventory query never fails, unlike the plug-in on a
    /// device without billing.
    /// </summary>
    public static event Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, purchaseFailedEvent, consumePurchaseFailedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    /// <summary>
    /// This stub never raises it, so a purchase reports only through purchaseSucceededEvent, while
    /// the plug-in raises it with the purchase data and its signature.
    /// </summary>
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;

    static GoogleIABManager()
    {
        Engine.Cleared += () =>
        {
            billingSupportedEvent = null;
            billingNotSupportedEvent = queryInventoryFailedEvent = purchaseFailedEvent = consumePurchaseFailedEvent = null;
            queryInventorySucceededEvent = null;
            purchaseCompleteAwaitingVerificationEvent = null;
            purchaseSucceededEvent = consumePurchaseSucceededEvent = null;
        };
    }

    internal static void BillingSupported()
    {
        if (billingSupportedEvent != null)
        {
            billingSupportedEvent();
        }
    }

    internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        if (queryInventorySucceededEvent != null)
        {
            queryInventorySucceededEvent(purchases, skus);
        }
    }

    internal static void PurchaseFailed(string error)
    {
        if (purchaseFailedEvent != null)
        {
            purchaseFailedEvent(error);
        }
    }

    internal static void Purchased(GooglePurchase purchase)
    {
        if (purchaseSucceededEvent != null)
        {
            purchaseSucceededEvent(purchase);
        }
    }

    internal static void ConsumeFailed(string error)
    {
        if (consumePurchaseFailedEvent != null)
        {
            consumePurchaseFailedEvent(error);
        }
    }

    internal static void Consumed(GooglePurchase purchase)
    {
        if (consumePurchaseSucceededEvent != null)
        {
            consumePurchaseSucceededEvent(purchase);
        }
    }
}
