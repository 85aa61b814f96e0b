using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;


/// <summary>
/// Unity IAP listener for one non-consumable and two consumable products. Grants go straight into
/// GameManager.
/// </summary>
public class InAppPurchases : MonoBehaviour, IStoreListener
{
    private static InAppPurchases instance;
    /// <summary>
    /// These IDs must match the products configured in each store. A mismatch makes the lookup in
    /// BuyProductID fail.
    /// </summary>
    public static String SKU_PURCHASE_REMOVEADS = "com.brilalio.supermarket.girl.cashier.games.removeads";
    public static String SKU_PURCHASE_COINSPACKONE = "com.brilalio.supermarket.girl.cashier.games.coinspackone";
    public static String SKU_PURCHASE_COINSPACKTWO = "com.brilalio.supermarket.girl.cashier.games.coinspacktwo";
    /// <summary>
    /// Static, so a connection made once is kept by later instances, and Start skips initializing
    /// again.
    /// </summary>
    static IStoreController m_StoreController;          // The Unity Purchasing system.
    static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public static InAppPurchases Instance
    {
        get
        {
            // Found lazily in the scene. Stays null if no InAppPurchases object exists.
            if (instance == null)
            {
                instance = (InAppPurchases)FindObjectOfType(typeof(InAppPurchases));
            }
            return instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }



    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Non-consumable, so the store can restore it. The coin packs are granted again on every
        // purchase.
        builder.AddProduct(SKU_PURCHASE_REMOVEADS, ProductType.NonConsumable);
        builder.AddProduct(SKU_PURCHASE_COINSPACKONE, ProductType.Consumable);
        builder.AddProduct(SKU_PURCHASE_COINSPACKTWO, ProductType.Consumable);


        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both must be set, and only OnInitialized sets them.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// Called when a purchase completes.
    ///
    /// May be called at any time after OnInitialized().
    /// </summary>


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ordinal comparison, so IDs must match exactly, including case.
        if (String.Equals(args.purchasedProduct.definition.id, SKU_PURCHASE_REMOVEADS, StringComparison.Ordinal))
        {
            GameManager.Instance.removeAds = 1;
            Debug.Log(SKU_PURCHASE_REMOVEADS + " Purchased Successfully.");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, SKU_PURCHASE_COINSPACKONE, StringComparison.Ordinal))
        {
            GameManager.Instance.coins += 500;
            Debug.Log(SKU_PURCHASE_COINSPACKONE + " Purchased Successfully.");
        }
        else if (String.Equals(args.purchasedProduct.definition.id, SKU_PURCHASE_COINSPACKTWO, StringComparison.Ordinal))
        {
            GameManager.Instance.coins += 1000;
            Debug.Log(SKU_PURCHASE_COINSPACKTWO + " Purchased Successfully.");
        }
        else
        {
            Debug.Log(string.Format("Purchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Runs for every delivery, including unrecognized IDs.
        GameManager.Instance.SetStats();
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Called when a purchase fails.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// Nothing retries here. Purchases log "Not initialized" until InitializePurchasing succeeds.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Only reachable through the three button methods below.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initialization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    //  Button calls  
    public void PurchaseRemoveAds()
    {
        BuyProductID(SKU_PURCHASE_REMOVEADS);
    }

    public void PurchaseCoinsPackOne()
    {
        BuyProductID(SKU_PURCHASE_COINSPACKONE);
    }

    public void PurchaseCoinsPackTwo()
    {
        BuyProductID(SKU_PURCHASE_COINSPACKTWO);
    }


    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.

            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
}
