using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// One product of the shop: its id, the chips it gives and its price in rupees.
	/// </summary>
	public class ShopItem
	{
		[JsonProperty (PropertyName = "prodId", Required = Required.Default)]
		public int prodId { get; set; }
		[JsonProperty (PropertyName = "chips", Required = Required.Default)]
		public long chips { get; set; }
		[JsonProperty (PropertyName = "price", Required = Required.Default)]
		public long price { get; set; }
	}
}
