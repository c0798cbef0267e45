using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Tells the server the player leaves the table of template tempID for game targetGID, at its template
	/// targetTempID (0: that game's lobby).
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class SwitchHandlerRequest : AbstractMessage
	{
		[JsonProperty (PropertyName = "tempID", Required = Required.Default)]
		public int tempID { get; set; }
		[JsonProperty (PropertyName = "targetGID", Required = Required.Default)]
		public int targetGID { get; set; }
		[JsonProperty (PropertyName = "targetTempID", Required = Required.Default)]
		public int targetTempID { get; set; }

		public SwitchHandlerRequest () : base (MessageServices.CMD_SWITCH_HANDLER_REQ, 0, 0)
		{
		}
	}
}
