// Plain stand-in of Unity IAP billing (namespace UnityEngine.Purchasing), only what PaymentUtils calls: initialise the
// store with a listener and product ids, then buy a product through the controller. Nothing is charged here: a purchase
// answers failed (unpaid) unless a test has set UnityPurchasing.testPays; nothing in the game or the player sets it.
// A paid purchase carries a receipt shaped like GPPaymentResultObj (Store, TransactionID, Payload). Callbacks run at once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine.Purchasing {
	public interface IStoreListener {
		void OnInitialized(StoreController controller);

		void OnInitializeFailed(string error);

		void OnPurchaseSucceeded(Product product);

		void OnPurchaseFailed(Product product, string reason);
	}

	public class Product {
		public string id { get; private set; }
		public string transactionID { get; internal set; }
		public string receipt { get; internal set; }
		public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }

		internal Product(string id) { this.id = id; }
	}

	public class StoreController {
		private readonly IStoreListener listener;
		private readonly List<Product> productList;

		internal StoreController(IStoreListener listener, IEnumerable<string> productIds) {
			this.listener = listener;
			productList = productIds.Select(id => new Product(id)).ToList();
		}

		public Product[] products { get { return productList.ToArray(); } }

		public Product WithID(string productId) {
			return productList.FirstOrDefault(p => p.id == productId);
		}

		// Answers through the listener: failed for a product the store was not initialised with, else paid only when
		// a test set UnityPurchasing.testPays.
		public void InitiatePurchase(string productId) {
			Product product = WithID(productId);
			if (product == null) {
				Debug.Log("Purchasing: purchase of " + productId + " failed: ProductUnavailable");
				listener.OnPurchaseFailed(new Product(productId), "ProductUnavailable");
			} else if (!UnityPurchasing.testPays) {
				Debug.Log("Purchasing: purchase of " + productId + " failed: unpaid");
				listener.OnPurchaseFailed(product, "PaymentDeclined");
			} else {
				product.transactionID = "TEST." + Guid.NewGuid().ToString("N");
				product.receipt = receipt(product);
				Debug.Log("Purchasing: purchase of " + productId + " paid (test), transaction " + product.transactionID);
				listener.OnPurchaseSucceeded(product);
			}
		}

		private static readonly JsonSerializerOptions plainJson = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		private static string receipt(Product product) {
			string json = JsonSerializer.Serialize(new Dictionary<string, string> {
				{ "orderId", product.transactionID }, { "packageName", Application.identifier }, { "productId", product.id },
				{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString() }, { "purchaseState", "0" },
				{ "purchaseToken", product.transactionID },
			}, plainJson);
			string payload = JsonSerializer.Serialize(new Dictionary<string, string> { { "json", json }, { "signature", "" } }, plainJson);
			return JsonSerializer.Serialize(new Dictionary<string, string> {
				{ "Store", "GooglePlay" }, { "TransactionID", product.transactionID }, { "Payload", payload },
			}, plainJson);
		}
	}

	public static class UnityPurchasing {
		// Set by tests only: purchases are paid while it is true.
		public static bool testPays;

		// Answers through the listener: initialised with a controller holding these products, or failed when there
		// are none to sell.
		public static void Initialize(IStoreListener listener, IEnumerable<string> productIds) {
			List<string> ids = (productIds ?? Enumerable.Empty<string>()).Distinct().ToList();
			if (ids.Count == 0) {
				Debug.Log("Purchasing: initialise failed: NoProductsAvailable");
				listener.OnInitializeFailed("NoProductsAvailable");
				return;
			}
			Debug.Log("Purchasing: initialised with products " + string.Join(",", ids));
			listener.OnInitialized(new StoreController(listener, ids));
		}
	}
}
