using System.Collections.Generic;
using CommonLibrary;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases. The store is initialised at login with every product asked for so far, and
/// again for a single product when a deal shows it. The store answers through the IStoreListener
/// callbacks, which keep whether it is initialised.
/// </summary>
public class PaymentUtils : IStoreListener
{
    private static readonly PaymentUtils instance = new PaymentUtils();

    private readonly string CLASSNAME = "PaymentUtils";

    private bool isInitialized;
    private StoreController storeController;

    /// <summary>
    /// Every product id asked for so far, in the order first asked.
    /// </summary>
    private readonly List<int> storeProductIds = new List<int>();

    /// <summary>The product being bought, kept for Try Again.</summary>
    private int purchaseProductId;

    public static PaymentUtils Instance
    {
        get
        {
            return instance;
        }
    }

    public void initStorePayments(GameObject go)
    {
        showLog("initStorePayments : go = " + (go != null ? go.name : "null"));
    }

    public void onTryAgainClick()
    {
        purchase(purchaseProductId);
    }

    /// <summary>
    /// Initialises the store with every product asked for so far. It is skipped when the store is
    /// already initialised with all of them. With none known the store answers that it has nothing to sell.
    /// </summary>
    public void InitPurchasing()
    {
        showLog("InitPurchasing : products = " + string.Join(",", storeProductIds));
        if (isInitialized && hasAllProducts(storeProductIds))
        {
            showLog("InitPurchasing : already initialised");
            return;
        }
        initializePurchasing(storeProductIds);
    }

    /// <summary>
    /// Initialises the store with this one product, unless it already holds it.
    /// </summary>
    public void initializeStorePurchasingSingle(int prodId)
    {
        showLog("initializeStorePurchasingSingle : prodId = " + prodId);
        if (!storeProductIds.Contains(prodId))
        {
            storeProductIds.Add(prodId);
        }
        List<int> productIds = new List<int>();
        productIds.Add(prodId);
        if (isInitialized && hasAllProducts(productIds))
        {
            showLog("initializeStorePurchasingSingle : already initialised with " + prodId);
            return;
        }
        initializePurchasing(productIds);
    }

    /// <summary>
    /// Asks the server to start buying the product; its PaymentInitResponse starts the purchase. The
    /// product is kept per player until it is paid, so the next login sets the store up for it.
    /// </summary>
    public void sendPaymentInitRequest(int prodId, bool fromStore)
    {
        showLog("sendPaymentInitRequest : prodId = " + prodId + " : fromStore = " + fromStore);
        LocalStorageUtility.storeLocally(GamePlayConstants.PRODUCT_ID + UserData.Instance.playerID, prodId + string.Empty);
        PopupLayer.Instance.enableBusyCursor = true;
        CommonMessage.PaymentInitRequest request = new CommonMessage.PaymentInitRequest();
        request.prodId = prodId;
        MessageHandler.Instance.sendMessage(request);
    }

    /// <summary>Buys the product from the store; the store answers through the listener below.</summary>
    public void purchase(int prodId)
    {
        purchaseProductId = prodId;
        initializeStorePurchasingSingle(prodId);
        if (storeController == null)
        {
            showFailure();
            return;
        }
        storeController.InitiatePurchase(prodId + string.Empty);
    }

    private void showFailure()
    {
        PrefabInstantiator.Instance.getLoadedPrefab<PaymentFailurePopupScript>(PopupLayer.Instance.layer3).showPopup();
    }

    private void initializePurchasing(List<int> productIds)
    {
        List<string> storeIds = new List<string>();
        foreach (int productId in productIds)
        {
            storeIds.Add(productId + string.Empty);
        }
        UnityPurchasing.Initialize(this, storeIds);
    }

    private bool hasAllProducts(List<int> productIds)
    {
        foreach (int productId in productIds)
        {
            if (storeController.WithID(productId + string.Empty) == null)
            {
                return false;
            }
        }
        return true;
    }

    #region IStoreListener
    void IStoreListener.OnInitialized(StoreController controller)
    {
        storeController = controller;
        isInitialized = true;
        List<string> ids = new List<string>();
        foreach (Product product in controller.products)
        {
            ids.Add(product.id);
        }
        showLog("OnInitialized : products = " + string.Join(",", ids));
    }

    void IStoreListener.OnInitializeFailed(string error)
    {
        storeController = null;
        isInitialized = false;
        showLog("OnInitializeFailed : error = " + error);
    }

    /// <summary>The receipt goes to the server, which credits the chips with PaymentCompleteResponse.</summary>
    void IStoreListener.OnPurchaseSucceeded(Product product)
    {
        showLog("OnPurchaseSucceeded : product = " + product.id + " : transactionID = " + product.transactionID);
        GPPaymentResultObj result = JsonConvert.DeserializeObject<GPPaymentResultObj>(product.receipt);
        GPPaymentResultPayload payload = JsonConvert.DeserializeObject<GPPaymentResultPayload>(result.Payload);
        GPPayloadJson purchase = JsonConvert.DeserializeObject<GPPayloadJson>(payload.json);
        CommonMessage.PaymentCompleteRequest request = new CommonMessage.PaymentCompleteRequest();
        request.prodId = int.Parse(purchase.productId);
        request.orderId = purchase.orderId;
        request.purchaseToken = purchase.purchaseToken;
        MessageHandler.Instance.sendMessage(request);
        LocalStorageUtility.clearData(GamePlayConstants.PRODUCT_ID + UserData.Instance.playerID);
    }

    void IStoreListener.OnPurchaseFailed(Product product, string reason)
    {
        showLog("OnPurchaseFailed : product = " + product.id + " : reason = " + reason);
        showFailure();
    }
    #endregion

    private void showLog(string msg)
    {
        ParentController.showLog(CLASSNAME + " : " + msg);
    }
}
