using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Wraps Unity IAP. It registers four products, fills the price labels, and credits coins or
/// removes ads when a purchase completes.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    //Singleton
    public static IAPManager Instance { get; set; }

    /// <summary>
    /// These IDs must match the IDs set up in the store. ProcessPurchase compares them ordinally,
    /// so case matters.
    /// </summary>
    public static string PRODUCT_1000_GOLD = "1000coins";
    public static string PRODUCT_5000_GOLD = "5000coins";
    public static string PRODUCT_15000_GOLD = "15000coins";

    public static string NO_ADS = "noads";

    /// <summary>
    /// These are static, so they outlive this component. A later instance's Start then skips a
    /// second initialization.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public Text price_1, price_2, price_3, price_4;

    void Awake()
    {
        // Each Awake overwrites Instance, so callers reach whichever manager woke last.
        Instance = this;
    }

    /// <summary>
    /// Setup runs only if no earlier instance has already received a controller.
    /// </summary>
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    /// <summary>
    /// Called before OnInitialized has run, this leaves the labels unchanged. It must be called
    /// again once the store is ready for prices to appear.
    /// </summary>
    public void SetPrice()
    {
        if (!IsInitialized())
        {
            return;
        }

        // Labels map in order: price_1 to price_3 show the three coin packs, and price_4 shows
        // no-ads.
        price_1.text = m_StoreController.products.WithID(PRODUCT_1000_GOLD).metadata.localizedPrice.ToString();
        price_2.text = m_StoreController.products.WithID(PRODUCT_5000_GOLD).metadata.localizedPrice.ToString();
        price_3.text = m_StoreController.products.WithID(PRODUCT_15000_GOLD).metadata.localizedPrice.ToString();
        price_4.text = m_StoreController.products.WithID(NO_ADS).metadata.localizedPrice.ToString();
    }

    public void InitializePurchasing()
    {
        //If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            //... we are done here.
            return;
        }

        //// Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //Add a product to sell
        //consumable
        builder.AddProduct(PRODUCT_1000_GOLD, ProductType.Consumable);
        // Consumables can be bought repeatedly. The NonConsumable below is owned once.
        builder.AddProduct(PRODUCT_5000_GOLD, ProductType.Consumable);
        builder.AddProduct(PRODUCT_15000_GOLD, ProductType.Consumable);
        //non-consumable
        builder.AddProduct(NO_ADS, ProductType.NonConsumable);

        //// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        //// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    /// <summary>
    /// These are entry points for UI buttons, and all go through BuyProductID.
    /// </summary>
    public void Buy1000Coins()
    {
        BuyProductID(PRODUCT_1000_GOLD);
    }

    public void Buy5000Coins()
    {
        BuyProductID(PRODUCT_5000_GOLD);
    }

    public void Buy15000Coins()
    {
        BuyProductID(PRODUCT_15000_GOLD);
    }

    public void BuyNoAds()
    {
        BuyProductID(NO_ADS);
    }

    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                // The outcome arrives later through ProcessPurchase or OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }

            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }

        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    //  
    // --- IStoreListener
    //
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// The store references stay null here, so IsInitialized stays false and every later buy is
    /// refused with a log.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// This runs once per completed purchase. The 5000 and 15000 packs also remove ads, but the
    /// 1000 pack does not.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_1000_GOLD, System.StringComparison.Ordinal))
        {
            // Nothing in this method writes the new total to PlayerPrefs. StoreScript.PressBack
            // saves it under "Coins".
            GameManager.Instance.funRunCoin += 1000;
        }

        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_5000_GOLD, System.StringComparison.Ordinal))
        {
            GameManager.Instance.funRunCoin += 5000;
            AdManager.Instance.RemoveAds();
        }

        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_15000_GOLD, System.StringComparison.Ordinal))
        {
            GameManager.Instance.funRunCoin += 15000;
            AdManager.Instance.RemoveAds();
        }

        // A non-consumable product has been purchased by this user.
        else if (string.Equals(args.purchasedProduct.definition.id, NO_ADS, System.StringComparison.Ordinal))
        {
            AdManager.Instance.RemoveAds();
        }

        // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
