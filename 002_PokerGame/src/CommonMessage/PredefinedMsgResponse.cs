using System.Collections.Generic;
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// The predefined chat messages of the player.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class PredefinedMsgResponse : AbstractMessage
	{
		[JsonProperty (PropertyName = "msgDetails", Required = Required.Default)]
		public List<MessageDetails> msgDetails { get; set; }

		public PredefinedMsgResponse () : base (MessageServices.CMD_PRE_DEFINED_MSG_REQ, 0, 0)
		{
		}

		/// <summary>The text of the predefined message of that name, or null.</summary>
		public string getText (string msgName)
		{
			if (msgDetails != null) {
				foreach (MessageDetails details in msgDetails) {
					if (details.msgName == msgName) {
						return details.msg;
					}
				}
			}
			return null;
		}
	}
}
