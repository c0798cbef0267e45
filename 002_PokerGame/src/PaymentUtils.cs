using UnityEngine;

/// <summary>
/// In-app purchases.
/// </summary>
public class PaymentUtils
{
    private static readonly PaymentUtils instance = new PaymentUtils();

    public static PaymentUtils Instance
    {
        get
        {
            return instance;
        }
    }

    public void initStorePayments(GameObject go)
    {
    }

    public void onTryAgainClick()
    {
    }

    public void InitPurchasing()
    {
    }

    public void initializeStorePurchasingSingle(int prodId)
    {
    }

    public void sendPaymentInitRequest(int prodId, bool b)
    {
    }
}
