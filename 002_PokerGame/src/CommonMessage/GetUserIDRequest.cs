/*
 * Login request the client fills in and sends; Json.NET routes it through the JavaWrapper
 * converter, with each property under its JsonProperty key.
 */
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// First login request: who the player is and which device and app they use.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class GetUserIDRequest : AbstractMessage
	{
		/// <summary>
		/// No field is required, so unset strings stay null and numbers stay 0 in the object.
		/// </summary>
		[JsonProperty (PropertyName = "email", Required = Required.Default)]
		public string email { get; set; }
		[JsonProperty (PropertyName = "name", Required = Required.Default)]
		public string name { get; set; }
		[JsonProperty (PropertyName = "fbUid", Required = Required.Default)]
		public long fbUid { get; set; }
		/// <summary>
		/// Two device ids travel side by side, each paired with its own id type: deviceId with
		/// idType, deviceId1 with idType1.
		/// </summary>
		[JsonProperty (PropertyName = "deviceId", Required = Required.Default)]
		public string deviceId { get; set; }
		[JsonProperty (PropertyName = "idType", Required = Required.Default)]
		public int idType { get; set; }
		[JsonProperty (PropertyName = "deviceId1", Required = Required.Default)]
		public string deviceId1 { get; set; }
		[JsonProperty (PropertyName = "idType1", Required = Required.Default)]
		public int idType1 { get; set; }
		[JsonProperty (PropertyName = "loginChannel", Required = Required.Default)]
		public int loginChannel { get; set; }
		/// <summary>
		/// sessionId is sent again in HandShake.
		/// </summary>
		[JsonProperty (PropertyName = "sessionId", Required = Required.Default)]
		public string sessionId { get; set; }
		[JsonProperty (PropertyName = "versionNo", Required = Required.Default)]
		public string versionNo { get; set; }
		/// <summary>
		/// appType and skinId are sbyte, so they hold only -128 to 127.
		/// </summary>
		[JsonProperty (PropertyName = "appType", Required = Required.Default)]
		public sbyte appType { get; set; }
		[JsonProperty (PropertyName = "acqGame", Required = Required.Default)]
		public int acqGame { get; set; }
		[JsonProperty (PropertyName = "skinId", Required = Required.Default)]
		public sbyte skinId { get; set; }
		[JsonProperty (PropertyName = "fbBusinessToken", Required = Required.Default)]
		public string fbBusinessToken { get; set; }
		[JsonProperty (PropertyName = "regKey", Required = Required.Default)]
		public string regKey { get; set; }

		/// <summary>
		/// Tagged with MessageTypes.USER_ID_REQUEST rather than a MessageServices command, like
		/// HandShake and UserIDResponse.
		/// </summary>
		public GetUserIDRequest () : base (MessageTypes.USER_ID_REQUEST, 0, 0)
		{
		}
	}
}
