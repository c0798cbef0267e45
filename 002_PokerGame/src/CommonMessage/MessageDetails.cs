/*
 * It carries no converter attribute of its own; its keys come from JsonProperty.
 */
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// One predefined chat message (element of PredefinedMsgResponse.msgDetails).
	/// </summary>
	public class MessageDetails
	{
		[JsonProperty (PropertyName = "msg", Required = Required.Default)]
		public string msg { get; set; }
		[JsonProperty (PropertyName = "msgId", Required = Required.Default)]
		public int msgId { get; set; }
		/// <summary>
		/// PredefinedMsgResponse.getText matches on this field and returns msg of the first hit.
		/// </summary>
		[JsonProperty (PropertyName = "msgName", Required = Required.Default)]
		public string msgName { get; set; }
	}
}
