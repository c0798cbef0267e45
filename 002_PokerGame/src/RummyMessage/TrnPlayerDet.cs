using Newtonsoft.Json;

namespace RummyMessage
{
	/// <summary>
	/// One player's result in a deals-rummy tournament (element of TrnPlayerList.trnPlayerList).
	/// </summary>
	public class TrnPlayerDet
	{
		[JsonProperty (PropertyName = "playerId", Required = Required.Default)]
		public long playerId { get; set; }
		[JsonProperty (PropertyName = "status", Required = Required.Default)]
		public int status { get; set; }
		[JsonProperty (PropertyName = "rank", Required = Required.Default)]
		public int rank { get; set; }
		[JsonProperty (PropertyName = "chipsWon", Required = Required.Default)]
		public long chipsWon { get; set; }

		/// <summary>
		/// Values of status. 0 (the default) is a player still in the tournament.
		/// </summary>
		public enum PlayerTostatus
		{
			ACTIVE = 0,
			KNOCKED_OUT = 1
		}
	}
}
