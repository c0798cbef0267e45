using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Claims the timed lobby bonus for a game.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class Claim : AbstractMessage
	{
		[JsonProperty (PropertyName = "gameId", Required = Required.Default)]
		public int gameId { get; set; }

		public Claim () : base (MessageServices.CMD_CLAIM, 0, 0)
		{
		}
	}
}
