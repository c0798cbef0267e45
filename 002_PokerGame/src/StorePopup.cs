using CommonMessage;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store: the products of the last PaymentShopResponse, each with its chips, price and a buy
/// button that starts the purchase.
/// </summary>
public class StorePopup : BasePopup
{
    [SerializeField]
    Transform itemList;

    public void setItems(PaymentShopResponse shop)
    {
        if (shop == null || shop.shopItems == null)
        {
            return;
        }
        foreach (ShopItem item in shop.shopItems)
        {
            GameObject row = new GameObject("item" + item.prodId);
            row.transform.SetParent(itemList, false);
            row.AddComponent<Text>().text = ConversionUtility.getLocalizedNumber(item.chips, true) + " chips  Rs." + item.price;
            GameObject buy = new GameObject("buy" + item.prodId);
            buy.transform.SetParent(row.transform, false);
            int prodId = item.prodId;
            buy.AddComponent<Button>().onClick.AddListener(() =>
            {
                GamePlayUtils.playButtonClickSound();
                PaymentUtils.Instance.sendPaymentInitRequest(prodId, true);
            });
        }
    }
}
