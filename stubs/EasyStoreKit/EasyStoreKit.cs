// Stand-in for the EasyStoreKit iOS StoreKit plugin: no App Store here, so payments are unavailable and nothing is ever bought.
using System;

public static class EasyStoreKit
{
#pragma warning disable 0067 // raised only by a store, and there is none here
    public static event Action<StoreKitProduct[]> productsLoadedEvent;
    public static event Action<string> transactionPurchasedEvent;
    public static event Action<string, string> transactionFailedEvent;
    public static event Action<string> transactionRestoredEvent;
    public static event Action<string> transactionCancelledEvent;
    public static event Action restoreCompletedEvent;
    public static event Action<string> restoreFailedEvent;
#pragma warning restore 0067

    /// <summary>The product identifiers last assigned.</summary>
    public static string[] Identifiers = new string[0];

    public static void AssignIdentifiers(string[] identifiers)
    {
        Identifiers = identifiers == null ? new string[0] : (string[])identifiers.Clone();
    }

    /// <summary>No store is reachable on this machine.</summary>
    public static bool CanMakePayments()
    {
        return false;
    }

    /// <summary>The store answers with no products (it knows none of the identifiers).</summary>
    public static void LoadProducts()
    {
        Action<StoreKitProduct[]> handler = productsLoadedEvent;
        if (handler != null) handler(new StoreKitProduct[0]);
    }

    /// <summary>A purchase cannot be started without a store: false, and no transaction event follows.</summary>
    public static bool BuyProductWithIdentifier(string productIdentifier, int quantity)
    {
        return false;
    }

}
