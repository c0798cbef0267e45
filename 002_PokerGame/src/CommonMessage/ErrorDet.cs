using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// An error; errorInfo may hold JSON (for example LimitFBDetails).
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class ErrorDet : AbstractMessage
	{
		[JsonProperty (PropertyName = "errorCode", Required = Required.Default)]
		public int errorCode { get; set; }
		[JsonProperty (PropertyName = "errorInfo", Required = Required.Default)]
		public string errorInfo { get; set; }

		public ErrorDet () : base (MessageServices.CMD_ERROR, 0, 0)
		{
		}
	}
}
