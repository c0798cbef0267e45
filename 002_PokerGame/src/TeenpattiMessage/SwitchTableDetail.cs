using Newtonsoft.Json;

namespace TeenpattiMessage
{
	/// <summary>
	/// One game the switch popup offers (element of SwitchPopUpResponse.availableSwitchOPtion); targetGid is 1-based.
	/// </summary>
	public class SwitchTableDetail
	{
		[JsonProperty (PropertyName = "targetGid", Required = Required.Default)]
		public int targetGid { get; set; }
		[JsonProperty (PropertyName = "target", Required = Required.Default)]
		public string target { get; set; }
		[JsonProperty (PropertyName = "targetGameLimit", Required = Required.Default)]
		public long targetGameLimit { get; set; }
		[JsonProperty (PropertyName = "reward", Required = Required.Default)]
		public long reward { get; set; }
	}
}
