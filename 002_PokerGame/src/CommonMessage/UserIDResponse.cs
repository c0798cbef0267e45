using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Reply to GetUserIDRequest: the player id (playerID) and name, and login information. bonusInfo is kept as the JSON the server sent.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class UserIDResponse : AbstractMessage
	{
		[JsonProperty (PropertyName = "name", Required = Required.Default)]
		public string name { get; set; }
		[JsonProperty (PropertyName = "bonusInfo", Required = Required.Default)]
		public object bonusInfo { get; set; }
		[JsonProperty (PropertyName = "isInstallDay", Required = Required.Default)]
		public bool isInstallDay { get; set; }
		[JsonProperty (PropertyName = "loginCnt", Required = Required.Default)]
		public int loginCnt { get; set; }
		[JsonProperty (PropertyName = "firstUser", Required = Required.Default)]
		public bool firstUser { get; set; }
		[JsonProperty (PropertyName = "fbBonusChips", Required = Required.Default)]
		public long fbBonusChips { get; set; }

		public UserIDResponse () : base (MessageTypes.USER_ID_RESPONSE, 0, 0)
		{
		}
	}
}
