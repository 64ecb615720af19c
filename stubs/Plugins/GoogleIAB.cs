// Stand-in for the Google Play in-app billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo).
// No store here: it answers unpaid. An inventory query succeeds with nothing owned, a purchase fails.
// Only a test's own call (GoogleIAB.GrantForTest) can make it own an item.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
    public string productId;

    public override string ToString() { return "productId: " + productId; }
}

// What the store tells of a product (none here: the stand-in has no store).
public class GoogleSkuInfo { }

public static class GoogleIABManager
{
#pragma warning disable CS0067 // the events of a paid or failed store: never raised here
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore CS0067

    internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
    internal static void QueryInventorySucceeded(List<GooglePurchase> purchases) { queryInventorySucceededEvent?.Invoke(purchases, new List<GoogleSkuInfo>()); }
    internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
}

public static class GoogleIAB
{
    // Items owned: only GrantForTest adds to it.
    static readonly List<string> s_owned = new List<string>();

    public static void init(string publicKey)
    {
        GoogleIABManager.BillingSupported();
    }

    public static void setAutoVerifySignatures(bool shouldVerify)
    {
    }

    // Succeeds with the owned items among the asked skus.
    public static void queryInventory(string[] skus)
    {
        List<GooglePurchase> purchases = new List<GooglePurchase>();
        foreach (string sku in skus)
            if (s_owned.Contains(sku))
                purchases.Add(new GooglePurchase { productId = sku });
        GoogleIABManager.QueryInventorySucceeded(purchases);
    }

    // Nobody pays here: the purchase is shown and refused.
    public static void purchaseProduct(string sku)
    {
        StubHost.Print("purchase " + sku + ": refused (not paid)");
        GoogleIABManager.PurchaseFailed("purchase of " + sku + " not paid", 1);
    }

    public static void unbindService()
    {
    }

    // Stand-in only (tests): make the store own an item, so that the next inventory query returns it.
    public static void GrantForTest(string sku)
    {
        s_owned.Add(sku);
    }

    // Stand-in only (tests): own nothing again.
    public static void ResetForTest()
    {
        s_owned.Clear();
    }
}
