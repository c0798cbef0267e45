using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Text and image of the limited (non-Facebook) login popup.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class LimitFBDetails : AbstractMessage
	{
		[JsonProperty (PropertyName = "text", Required = Required.Default)]
		public string text { get; set; }
		[JsonProperty (PropertyName = "imageURL", Required = Required.Default)]
		public string imageURL { get; set; }

		public LimitFBDetails () : base (MessageTypes.TOPUP_TIMER, 0, 0)
		{
		}
	}
}
