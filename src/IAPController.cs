/*
 * Wraps Unity IAP behind a lazily created singleton that survives scene loads. The Singleton
 * getter builds the object and calls Init, which registers every id in the Google arrays and
 * starts UnityPurchasing.Initialize. Price lookups and purchases only work after OnInitialized has
 * stored the controller and extensions. A buy request resolves a product id and starts the store
 * purchase, and the store answers through ProcessPurchase or OnPurchaseFailed. One shared
 * NcallBack slot carries the caller's callback: each Init, RequestBuyItem and RestorePurchases
 * overwrites it, and whichever was set last runs on initialization or on a matching purchase.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class IAPController : MonoBehaviour, IStoreListener, IStore
{
    static List<StoreObject> _StoreList;
    static bool restoring;
    static StoreObject currentStoreObject;
    static string SKUS = string.Empty;
    /// <summary>
    /// Full product id of the most recent request from either RequestBuyItem overload.
    /// </summary>
    static string dummyId = string.Empty;

    /// <summary>
    /// Set by OnInitialized; together with extensions it decides IsInitialized.
    /// </summary>
    IStoreController controller;
    IExtensionProvider extensions;
    IStoreCallback callback;

    public System.Action NcallBack;
    public bool isRemoveAds;

    static GameObject parentObject;
    public bool isIni;

    /// <summary>
    /// Only read by the log line in the integer RequestBuyItem; registration and purchases use the
    /// Google arrays.
    /// </summary>
    string[] comsumableIDApple = new string[] {
        IAPSetting._removeAds,
		IAPSetting._unlock1,
		IAPSetting._unlock2,
		IAPSetting._unlock3,
		IAPSetting._unlock4,
        IAPSetting._unlock5,
        IAPSetting._unlockAll
    };

    string[] nonComsumableIDApple = new string[] {
        "GDX"
	};
	/// <summary>
	/// Field initializers copy the IAPSetting statics when this component is constructed, so
	/// IAPSetting.Awake must run before Singleton is first read, and later changes to the statics
	/// never reach these arrays. Index 0 is remove ads, 1 to 5 are unlock1 to unlock5, and 6 is
	/// unlockAll.
	/// </summary>
	string[] comsumableIDGoogle = new string[] {
        IAPSetting._removeAds,
		IAPSetting._unlock1,
		IAPSetting._unlock2,
		IAPSetting._unlock3,
		IAPSetting._unlock4,
        IAPSetting._unlock5,
        IAPSetting._unlockAll
    };

    string[] nonComsumableIDGoogle = new string[] {
        "gdx"
	};

    static IAPController _Singleton;
    public static IAPController Singleton
    {
        get
        {
            // Unity's bool conversion also treats a destroyed component as false, so a destroyed
            // instance is rebuilt here.
            if (_Singleton == false)
            {
                parentObject = new GameObject("IAPController");
                DontDestroyOnLoad(parentObject);
                // _Singleton is assigned before Init runs because Init reads Singleton, which
                // would otherwise re-enter this getter and create a second object.
                _Singleton = parentObject.AddComponent<IAPController>();
                _Singleton.Init();

            }
            return _Singleton;
        }
    }
    // Use this for initialization
    public void Init(System.Action callback = null)
    {
        // The callback is replaced even when the early return is taken, so the next OnInitialized
        // or matching purchase runs this one.
        NcallBack = callback;
        if (isIni == true)
        {
            return;
        }
        // Restores the remove-ads flag that ProcessPurchase persists.
        isRemoveAds = PlayerPrefsX.GetBool("isRemoveAds");
        // Initialization is asynchronous and controller stays null until OnInitialized arrives, so
        // every Init before that point reaches InitializePurchasing.
        if (Singleton.controller == null)
        {
            //First, we have to initially setting IAP function
            Singleton.InitializePurchasing();
        }
    }
    /// <summary>
    /// Before initialization this returns the fixed placeholder "$0.01", so the UI always has text.
    /// After that it returns the store's localized price for the registered id.
    /// </summary>
    public string GetAndSetProductMeta(string id)
    {
        if (controller == null)
        {
            return "$0.01";
        }
        else
        {
            return controller.products.WithID(id).metadata.localizedPriceString;
        }
    }

    /// <summary>
    /// If the store is not ready, this only starts initialization and returns, so the caller must
    /// request again after OnInitialized. The looked-up id is SKUS, a dot, then id, and it must
    /// equal a registered product id.
    /// </summary>
    public void RequestBuyItem(string id, System.Action NcallBack = null)
    {
        this.NcallBack = NcallBack;
        if (IsInitialized() == false)
        {
            InitializePurchasing();
            return;
        }
        Debug.Log("Current Store Object: " + SKUS + "." + id);
        IAPController.dummyId = SKUS + "." + id;
        IAPController.restoring = false;
        //Initiate Buying Process
        BuyProductID(SKUS + "." + id);
    }


    /// <summary>
    /// id indexes comsumableIDGoogle (0 remove ads, 1 to 5 unlocks, 6 unlockAll), and an index
    /// outside 0 to 6 throws IndexOutOfRangeException. In test mode the callback fires at once and
    /// no store call is made.
    /// </summary>
    public void RequestBuyItem(int id, System.Action NcallBack = null)
    {
        if (IAPManager.Instance.isTest == true)
        {
            //IAP Calldack For quick check
            NcallBack.Invoke();
            return;
        }
        this.NcallBack = NcallBack;
        if (IsInitialized() == false)
        {
            InitializePurchasing();
            return;
        }
        Debug.Log("Current Store Object: " + comsumableIDApple[id]);
        IAPController.dummyId = comsumableIDGoogle[id];
        IAPController.restoring = false;
        //Initiate Buying Process
		BuyProductID(comsumableIDGoogle[id]);

    }

    /// <summary>
    /// Unity IAP calls this once products are fetched. Running NcallBack here is how IAPManager
    /// gets SetPriceLocal called again with real prices.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        this.controller = controller;
        this.extensions = extensions;
        if (NcallBack != null)
        {
            NcallBack.Invoke();
        }
    }


    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Each id is mapped to the same id under the "MacAppStore" store name, so the
        // store-specific id equals the generic one.
        for (int i = 0; i < comsumableIDGoogle.Length; i++)
        {
            builder.AddProduct(comsumableIDGoogle[i], ProductType.Consumable, new IDs{
                { comsumableIDGoogle[i], "MacAppStore" }
            });
        }

        for (int i = 0; i < nonComsumableIDGoogle.Length; i++)
        {
            builder.AddProduct(nonComsumableIDGoogle[i], ProductType.Consumable, new IDs{
                { nonComsumableIDGoogle[i], "MacAppStore" }
            });
        }

        // The outcome arrives later through OnInitialized or OnInitializeFailed on this object.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return controller != null && extensions != null;
    }

    public void BuyConsumable(string productId)
    {

        BuyProductID(productId);
    }

    /// <summary>
    /// InitiatePurchase is asynchronous, and its outcome reaches ProcessPurchase or
    /// OnPurchaseFailed. Unknown ids and products marked unavailable are only logged, and no
    /// callback fires for them.
    /// </summary>
    void BuyProductID(string productId)
    {
        restoring = false;
        if (IsInitialized())
        {
            Product product = controller.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                controller.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases(System.Action callback = null)
    {
        // The callback and flag are stored before the initialization check, so they stay set even
        // when the restore is refused.
        NcallBack = callback;
        restoring = true;
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        // Restore runs only on iPhone and macOS players, through the Apple extension; other
        // platforms only log.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            /*	Apple extensions returns Async feedback
		 * */
            var apple = extensions.GetExtension<IAppleExtensions>();
            // OnTransactionsRestored only logs success; restored items are delivered through
            // ProcessPurchase.
            apple.RestoreTransactions(OnTransactionsRestored);

        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored: " + success);
    }

    /// <summary>
    /// On failure NcallBack is not invoked, so prices keep the placeholder from
    /// GetAndSetProductMeta.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }

    /// <summary>
    /// Matches the purchased id ordinally against the consumable ids and applies the effect for its
    /// index. Every path returns Complete, which tells Unity IAP the transaction is finished. If
    /// two configured ids are equal, the else-if chain takes the lowest index: with unlock3 and
    /// unlock4 set to the same id, buying that id always runs the index 3 branch.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        for (int i = 0; i < comsumableIDGoogle.Length; i++)
        {
            if (String.Equals(args.purchasedProduct.definition.id, comsumableIDGoogle[i], StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));


                // Remove ads persists the flag under two keys, isRemoveAds through PlayerPrefsX
                // and ADSREMOVED through PlayerPrefs. This branch does not return, so the loop and
                // the non-consumable check continue before Complete is returned at the end.
                if (comsumableIDGoogle[0] == args.purchasedProduct.definition.id)
                {
                    isRemoveAds = true;
                    PlayerPrefsX.SetBool("isRemoveAds", isRemoveAds);
					PlayerPrefs.SetInt ("ADSREMOVED",1);
                    print("Remove Ads");
                    if (NcallBack != null)
                    {
                        NcallBack.Invoke();
                    }
                }
                else if (comsumableIDGoogle[1] == args.purchasedProduct.definition.id)
                {
                    // The unlock items store nothing here: any reward comes from the caller's
                    // callback, and the method returns at once.
                    if (NcallBack != null)
                    {
                        NcallBack.Invoke();
                    }
                    return PurchaseProcessingResult.Complete;
                }
                else if (comsumableIDGoogle[2] == args.purchasedProduct.definition.id)
                {
                    if (NcallBack != null)
                    {
                        NcallBack.Invoke();
                    }
                    return PurchaseProcessingResult.Complete;
                }
                else if (comsumableIDGoogle[3] == args.purchasedProduct.definition.id)
                {
                    if (NcallBack != null)
                    {
                        NcallBack.Invoke();
                    }
                    return PurchaseProcessingResult.Complete;
                }
                else if (comsumableIDGoogle[4] == args.purchasedProduct.definition.id)
                {
                    if (NcallBack != null)
                    {
                        NcallBack.Invoke();
                    }
                    return PurchaseProcessingResult.Complete;
                }
                else if (comsumableIDGoogle[5] == args.purchasedProduct.definition.id)
                {
                    if (NcallBack != null)
                    {
                        NcallBack.Invoke();
                    }
                    return PurchaseProcessingResult.Complete;
                }
                else if (comsumableIDGoogle[6] == args.purchasedProduct.definition.id)
                {
                    // unlockAll sets isRemoveAds, also persists isPremium, and writes the same
                    // ADSREMOVED key as index 0.
                    isRemoveAds = true;
                    PlayerPrefsX.SetBool("isRemoveAds", isRemoveAds);
                    PlayerPrefsX.SetBool("isPremium", isRemoveAds);

					PlayerPrefs.SetInt ("ADSREMOVED",1);
                    print("Premium");
                    if (NcallBack != null)
                    {
                        NcallBack.Invoke();
                    }
                }
            }
        }

        for (int i = 0; i < nonComsumableIDGoogle.Length; i++)
        {

            // Non-consumable ids are only logged; no flag is stored for them.
            if (String.Equals(args.purchasedProduct.definition.id, nonComsumableIDGoogle[i], StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));


            }

        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Hides the waiting indicator that Purchase shows.
        NWaiting.Instance.HideWaiting();
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public void OnPurchaseSucceeded(UnityEngine.Purchasing.Product product, PurchaseFailureReason failureReason)
    {
        NWaiting.Instance.HideWaiting();
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    void GetProductMeta()
    {
        // Requires controller to be set, and logs title, description and price for every
        // registered product.
        foreach (Product item in controller.products.all)
        {
            Debug.Log(item.metadata.localizedTitle);
            Debug.Log(item.metadata.localizedDescription);
            Debug.Log(item.metadata.localizedPriceString);
        }
    }

    #region  EXTENSION OVERRIDES
    // ---------------
    // EXTENSION API
    // ---------------

    //sets store callback - required
    public void Initialize(IStoreCallback callback)
    {
        this.callback = callback;
    }

    //server responds with products available - required
    public void RetrieveProducts(ReadOnlyCollection<ProductDefinition> products)
    {
        foreach (ProductDefinition product in products)
        {
        }
    }



    public void Purchase(ProductDefinition product, string developerPayload)
    {
        // Shows the waiting indicator that OnPurchaseFailed and OnPurchaseSucceeded hide.
        NWaiting.Instance.ShowWaiting();
    }

    public void FinishTransaction(ProductDefinition product, string transactionId)
    {

    }
    #endregion
}
