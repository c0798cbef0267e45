/*
 * One day's returning bonus in chips and hammers. It is read as an element of a list, so it has no
 * JavaWrapper converter or message id of its own.
 */
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Bonus of one returning day (element of ReturningBonusResponse.returningBonusInfo).
	/// </summary>
	public class ReturningBonusInfo
	{
		[JsonProperty (PropertyName = "dayCounter", Required = Required.Default)]
		public int dayCounter { get; set; }
		/// <summary>
		/// A long, so chip amounts beyond the int range fit.
		/// </summary>
		[JsonProperty (PropertyName = "bonusChips", Required = Required.Default)]
		public long bonusChips { get; set; }
		[JsonProperty (PropertyName = "bonusHammers", Required = Required.Default)]
		public int bonusHammers { get; set; }
	}
}
