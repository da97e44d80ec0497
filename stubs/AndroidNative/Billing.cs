// Stand-in for the Android Native kit's Google Play billing: a store that answers every purchase unpaid unless a test asks for paid.
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchaseTemplate
{
    public string SKU;
    public string orderId;
}

// What the store answers to a purchase.
public class BillingResult
{
    public bool isSuccess;
    public GooglePurchaseTemplate purchase;
}

public class AndroidInventory
{
    private readonly HashSet<string> owned = new HashSet<string>();

    public bool IsProductPurchased(string sku)
    {
        return owned.Contains(sku);
    }

    public void Add(string sku) { owned.Add(sku); }
    public bool Remove(string sku) { return owned.Remove(sku); }
}

public class AndroidInAppPurchaseManager : Singletone<AndroidInAppPurchaseManager>
{
    public const string ON_PRODUCT_PURCHASED = "on_product_purchased";

    // Only a test sets this: then purchases are answered paid.
    public static bool answerPaid = false;
    private static int orderCount;

    public readonly AndroidInventory inventory = new AndroidInventory();
    public bool isConnected;

    public void connect()
    {
        isConnected = true;
        Debug.Log("Billing: connected");
    }

    public void purchase(string sku)
    {
        BillingResult result = new BillingResult { isSuccess = isConnected && answerPaid, purchase = new GooglePurchaseTemplate { SKU = sku, orderId = "" } };
        if (result.isSuccess)
        {
            orderCount++;
            result.purchase.orderId = "GPA.0000-" + orderCount;
            inventory.Add(sku);
        }
        Debug.Log("Billing: purchase " + sku + (result.isSuccess ? " paid, order " + result.purchase.orderId : " not paid"));
        // The answer is dispatched before purchase returns, with no store screen shown; Google
        // Play answers a real purchase later, after the user has gone through its payment screen.
        dispatch(ON_PRODUCT_PURCHASED, result);
    }

    public void consume(string sku)
    {
        bool owned = isConnected && inventory.Remove(sku);
        Debug.Log("Billing: consume " + sku + (owned ? " done" : " failed, not owned"));
    }
}

public static class GPaymnetManagerExample
{
    private static AndroidInAppPurchaseManager listened;

    // True once the store (the one alive now) is connected.
    public static bool isInited
    {
        get { return listened != null && listened.isConnected; }
    }

    public static void init()
    {
        AndroidInAppPurchaseManager store = AndroidInAppPurchaseManager.instance;
        if (listened == store)
            return;
        listened = store;
        store.addEventListener(AndroidInAppPurchaseManager.ON_PRODUCT_PURCHASED, OnProductPurchased);
        store.connect();
    }

    public static void consume(string sku)
    {
        AndroidInAppPurchaseManager.instance.consume(sku);
    }

    private static void OnProductPurchased(CEvent e)
    {
        BillingResult result = (BillingResult)e.data;
        ManagerMarker.f_AnswerGooglePlayMarket(result.isSuccess, result.purchase);
    }
}
