/*
 * Runs Unity IAP for one non-consumable product, eliminar_publicidad, and drives a purchase
 * window. Awake stores the instance, keeps it across scenes and starts initialization; once
 * OnInitialized has stored the controller and extensions, buying and restoring are allowed.
 * BuyProductID opens the window in its processing state; the store then answers through
 * ProcessPurchase or OnPurchaseFailed, which show the completed or failed message. Restoring works
 * only on iPhone and macOS, showing a restoring message until the callback closes the window.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using System.Linq;
using System.Collections.Generic;

public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager instance;
    /// <summary>
    /// Static and shared by all instances, while the extension provider is per instance;
    /// IsInitialized needs both.
    /// </summary>
    private static IStoreController m_StoreController;          // Reference to the Purchasing system.
    private IExtensionProvider m_StoreExtensionProvider;        // Reference to store-specific Purchasing subsystems.

    /// <summary>
    /// Throws if read before OnInitialized has set the controller.
    /// </summary>
    public List<Product> available_products
    {
        get
        {
            return m_StoreController.products.all.ToList();
        }
    }

    //UI
    public GameObject window;
    public GameObject failedMessage;
    public GameObject completedMessage;
    public GameObject processingMessage;
    public GameObject restoringPurchasedMessage;
    public GameObject continueButton;


    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        InitializePurchasing();
    }

    public void InitializePurchasing()
    {
        Debug.Log("INITIALIZE PURCHASING");
        // Calls after a successful initialization do nothing.
        if (IsInitialized)
            return;

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //Add products that will be purchasable and indicate its type.
        builder.AddProduct("eliminar_publicidad", ProductType.NonConsumable);
        
        // Initialization is asynchronous; the result arrives through OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized
    {
        get
        {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        Debug.Log("OnInitializeSuccess");
    }


    /// <summary>
    /// Nothing is stored on failure, so IsInitialized stays false; BuyProductID then ignores calls,
    /// and RestorePurchases only logs.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    // metodos para mostrar el panel de compras
    #region ShowPanel

    public void OnCloseWindow()
    {
        // Opening and closing both reset the window to a neutral state: processing off, continue
        // visible, no result or restoring message.
        window.SetActive(false);

        UpdateUIShowProcessing(false);
        failedMessage.SetActive(false);
        completedMessage.SetActive(false);
        restoringPurchasedMessage.SetActive(false);
    }

    public void OnOpenWindow()
    {
        window.SetActive(true);

        UpdateUIShowProcessing(false);
        failedMessage.SetActive(false);
        completedMessage.SetActive(false);
        restoringPurchasedMessage.SetActive(false);
    }

    #endregion

    #region Falló la compra
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        UpdateUIOnPurchaseFailed();
    }
    #endregion



    #region UIPanel
    // Mostrar interfaz cuando la compra terminó
    public void UpdateUIOnPurchaseCompleted()
    {
        UpdateUIShowProcessing(false);
        failedMessage.SetActive(false);
        completedMessage.SetActive(true);
        restoringPurchasedMessage.SetActive(false);
    }

    // Mostrar la ventana cuando la compra falló
    public void UpdateUIOnPurchaseFailed()
    {
        UpdateUIShowProcessing(false);
        failedMessage.SetActive(true);
        completedMessage.SetActive(false);
        restoringPurchasedMessage.SetActive(false);
    }


    /// <summary>
    /// Processing and the continue button are always opposite: true shows processing and hides
    /// continue.
    /// </summary>
    public void UpdateUIShowProcessing(bool t)
    {
        processingMessage.SetActive(t);
        continueButton.SetActive(!t);
    }
 
    #endregion


    #region PROCESAR COMPRA
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Processing is hidden first, so every return below leaves the continue button visible.
        UpdateUIShowProcessing(false);

        // No inicializado, mostrar la ventana X
        if (!IsInitialized)
        {
            UpdateUIOnPurchaseFailed();
            // Complete tells the store the purchase has been handled, even on these failure paths.
            return PurchaseProcessingResult.Complete;
        }

        //si no se conoce el prouducto comprado
        if (e.purchasedProduct == null)
        {
            UpdateUIOnPurchaseFailed();
            Debug.LogWarning("Attempted to process purchasewith unknown product. Ignoring");
            return PurchaseProcessingResult.Complete;
        }

        // Si no se pudo confirmar la compra
        if (string.IsNullOrEmpty(e.purchasedProduct.receipt))
        {
            UpdateUIOnPurchaseFailed();
            Debug.LogWarning("Attempted to process purchase with no receipt: ignoring");
            return PurchaseProcessingResult.Complete;
        }

        Debug.Log("Processing transaction: " + e.purchasedProduct.transactionID);


        // Every valid purchase goes to AdsManager without checking the product ID; only one
        // product is registered.
        AdsManager.instance.OnPayRemoveAds(e.purchasedProduct);


        UpdateUIOnPurchaseCompleted();
        return PurchaseProcessingResult.Complete;
    }
    #endregion

    public void BuyProductID(string productId)
    {
        // Before initialization the call is ignored without any UI feedback.
        if (IsInitialized)
        {
            OnOpenWindow();
            UpdateUIShowProcessing(true);
            m_StoreController.InitiatePurchase(productId);
        }
    }


    public void RestorePurchases()
    {
        if (!IsInitialized)
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Only Apple platforms restore here; elsewhere the call just logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            OnOpenWindow();
            ShowRestoringPurchasesWindow();

            // The callback marks the end of the restore attempt; restored items come separately
            // through ProcessPurchase. Hiding closes the whole window.
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                HideRestoringPurchasesWindow();
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void ShowRestoringPurchasesWindow()
    {
        restoringPurchasedMessage.SetActive(true);
        // Continue stays hidden until the restore callback closes the window.
        continueButton.SetActive(false);
    }

    public void HideRestoringPurchasesWindow()
    {
        OnCloseWindow();
    }
}
