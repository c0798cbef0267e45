/*
 * Session-opening message; its fields repeat login details from GetUserIDRequest (fbUid,
 * sessionId, deviceId, appType) and are written through the JavaWrapper converter.
 */
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Sent after the user id response to open the session.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class HandShake : AbstractMessage
	{
		/// <summary>
		/// serviceID stays 0 unless set.
		/// </summary>
		[JsonProperty (PropertyName = "serviceID", Required = Required.Default)]
		public int serviceID { get; set; }
		[JsonProperty (PropertyName = "fbUid", Required = Required.Default)]
		public long fbUid { get; set; }
		/// <summary>
		/// recon is false unless set.
		/// </summary>
		[JsonProperty (PropertyName = "recon", Required = Required.Default)]
		public bool recon { get; set; }
		[JsonProperty (PropertyName = "gameId", Required = Required.Default)]
		public int gameId { get; set; }
		[JsonProperty (PropertyName = "sessionId", Required = Required.Default)]
		public string sessionId { get; set; }
		[JsonProperty (PropertyName = "deviceId", Required = Required.Default)]
		public string deviceId { get; set; }
		/// <summary>
		/// sbyte, matching appType in GetUserIDRequest, so values range from -128 to 127.
		/// </summary>
		[JsonProperty (PropertyName = "appType", Required = Required.Default)]
		public sbyte appType { get; set; }

		public HandShake () : base (MessageTypes.HAND_SHAKE, 0, 0)
		{
		}
	}
}
