/*
 * Server message with one amount field, deserialized through the JavaWrapper converter.
 */
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Latest jackpot win.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class JackpotWinnerDetails : AbstractMessage
	{
		/// <summary>
		/// A long; stays 0 when the key is absent.
		/// </summary>
		[JsonProperty (PropertyName = "jackpotAmtWon", Required = Required.Default)]
		public long jackpotAmtWon { get; set; }

		public JackpotWinnerDetails () : base (MessageServices.CMD_JACKPOT_DETAIL_LIST, 0, 0)
		{
		}
	}
}
