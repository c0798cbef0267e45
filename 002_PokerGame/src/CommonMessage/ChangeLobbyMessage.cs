using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Which lobby the player should land in after login (gid = game id).
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class ChangeLobbyMessage : AbstractMessage
	{
		[JsonProperty (PropertyName = "gid", Required = Required.Default)]
		public int gid { get; set; }

		public ChangeLobbyMessage () : base (MessageTypes.CHANGE_LOBBY, 0, 0)
		{
		}
	}
}
