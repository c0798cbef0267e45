/*
 * Server message holding the shop's list of ShopItem products, read through the JavaWrapper
 * converter.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// The shop's list of products.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class PaymentShopResponse : AbstractMessage
	{
		/// <summary>
		/// Null if the key is absent, since it is not required.
		/// </summary>
		[JsonProperty (PropertyName = "shopItems", Required = Required.Default)]
		public List<ShopItem> shopItems { get; set; }

		public PaymentShopResponse () : base (MessageServices.CMD_PAYMENT_SHOPLIST_RES, 0, 0)
		{
		}
	}
}
