// Stand-in for the EasyStoreKit in-app-purchase plug-in, a billing service that never takes
// payment: products are listed from the assigned identifiers, every purchase fails, and a restore
// finds nothing bought.
using System;

public static class EasyStoreKit
{
#pragma warning disable 0067
    public static event Action<StoreKitProduct[]> productsLoadedEvent;
    public static event Action<string> transactionPurchasedEvent;
    public static event Action<string, string> transactionFailedEvent;
    public static event Action<string> transactionRestoredEvent;
    public static event Action<string> transactionCancelledEvent;
    public static event Action restoreCompletedEvent;
    public static event Action<string> restoreFailedEvent;
#pragma warning restore 0067

    static string[] identifiers = new string[0];

    public static void AssignIdentifiers(string[] productIdentifiers)
    {
        identifiers = productIdentifiers;
    }

    public static bool CanMakePayments()
    {
        return true;
    }

    public static void LoadProducts()
    {
        StoreKitProduct[] products = new StoreKitProduct[identifiers.Length];
        for (int i = 0; i < identifiers.Length; i++)
            products[i] = new StoreKitProduct(identifiers[i]);
        if (productsLoadedEvent != null)
            productsLoadedEvent(products);
    }

    /// <summary>
    /// False for an identifier never assigned; otherwise the payment fails and this answers true.
    /// </summary>
    public static bool BuyProductWithIdentifier(string productIdentifier, int quantity)
    {
        if (Array.IndexOf(identifiers, productIdentifier) < 0)
            return false;
        if (transactionFailedEvent != null)
            transactionFailedEvent(productIdentifier, "Payment not completed: no payment can be taken here");
        return true;
    }

    public static void RestoreProducts()
    {
        if (restoreCompletedEvent != null)
            restoreCompletedEvent();
    }
}
