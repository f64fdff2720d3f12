/*
 * Buys a single App Store product through EasyStoreKit and reports the outcome through a
 * SellBack_DiamStore callback. Buy records the wanted identifier and callback and asks for the
 * product list. ProductsLoaded then calls BuyProduct, which buys one unit of the product with the
 * matching identifier. The purchased, failed and cancelled events pass the identifier, a success
 * flag and a message to the stored callback. Restore events only update the status text in
 * m_message.
 */
using UnityEngine;

using SDKConection;

public class BKIStorePayManager : MonoBehaviour, IMarketSDKHandle
{
    #region GeneralParam

    public string Identifier;
    public string[] ProductsIdentifier;
    public StoreKitProduct[] products;

    public string m_message;
    public string restoreIdentifier;

    public SellBack_DiamStore TransactionCallBack;
    #endregion

    #region GeneralFunc
    void Start()
    {
        ConfigureStoreKitEvents();
        // Start subscribes to the events before assigning identifiers; Buy assigns them again on
        // each call.
        EasyStoreKit.AssignIdentifiers(ProductsIdentifier);
    }


    public void Buy(string _IdentityID,SellBack_DiamStore _SellBack)
    {
        Identifier = _IdentityID;
        TransactionCallBack = _SellBack;
        EasyStoreKit.AssignIdentifiers(ProductsIdentifier);

        if (EasyStoreKit.CanMakePayments())
        {
            // products is cleared so that BuyProduct cannot act on an old list before
            // ProductsLoaded delivers a fresh one.
            products = null;
            m_message = "can buy product";
            EasyStoreKit.LoadProducts();
        }
        else
        {
            m_message = "Application is nor allow to make payments";
        }
    }

    public void BuyProduct()
    {
        if (products != null)
        {
            int count = 0;
            foreach (StoreKitProduct product in products)
            {
                // If no loaded product matches Identifier, nothing is bought and m_message keeps
                // "can buy product".
                if (Identifier== product.identifier)
                {
                    if (EasyStoreKit.BuyProductWithIdentifier(product.identifier, 1))
                    {
                        // This message reflects only the request call; the purchase result reaches
                        // the caller through TransactionPurchased, TransactionFailed or
                        // TransactionCancelled.
                        m_message = "product buy success";
                        return;
                    }
                    else
                    {
                        m_message = " Invalied product identifier: " + product.identifier;
                    }
                }
                count++;
            }
        }
    }

    void ConfigureStoreKitEvents()
    {

        EasyStoreKit.productsLoadedEvent += ProductsLoaded;

        
        // these events are fired after a transaction has been made. Only the appropriate
        // one will be fired following a purchase.
        EasyStoreKit.transactionPurchasedEvent += TransactionPurchased;
        EasyStoreKit.transactionFailedEvent += TransactionFailed;
        EasyStoreKit.transactionRestoredEvent += TransactionRestored;
        EasyStoreKit.transactionCancelledEvent += TransactionCancelled;

        // these events are fired after a restore purchases call
        EasyStoreKit.restoreCompletedEvent += RestoreComplete;
        EasyStoreKit.restoreFailedEvent += RestoreFailed;
    }


    void ProductsLoaded(StoreKitProduct[] _products)
    {
        //每次启动app时注册了的商品信息
        products = _products;
        BuyProduct();
    }

    void TransactionPurchased(string _productIdentifier)
    {

        m_message = " Successfully Purchase : " + _productIdentifier;
        TransactionCallBack(_productIdentifier, true, m_message);

    }

    void TransactionFailed(string _productIdentifier, string _errorMessage)
    {

        m_message = " Transaction failed for : " + _productIdentifier + " : " + _errorMessage;
        TransactionCallBack(_productIdentifier, false, m_message);
    }

    void TransactionRestored(string _productIdentifier)
    {
        // Restored identifiers build up space-separated across events and are never cleared, so
        // RestoreComplete lists every identifier restored since the component started.
        restoreIdentifier = restoreIdentifier + _productIdentifier + " ";
    }

    void TransactionCancelled(string _productIdentifier)
    {
        // A cancellation is reported to the caller as a failure, with a fixed message.
        TransactionCallBack(_productIdentifier, false, "购买已被取消");
    }

    void RestoreComplete()
    {
        m_message = " Restored " + restoreIdentifier;
    }

    void RestoreFailed(string _errorMessage)
    {
        m_message = " Restore failed " + _errorMessage;
    }



    #endregion
}
