/*
 * Holds the server's offer to switch games. Both frame handlers store it in GameData, pass it to
 * SwitchPopUpResponseCommon and use showPopUp and autoclosure to decide on and time the offer.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TeenpattiMessage
{
	/// <summary>
	/// Offer to switch from teen patti to another game.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class SwitchPopUpResponse : AbstractMessage
	{
		[JsonProperty (PropertyName = "showPopUp", Required = Required.Default)]
		public int showPopUp { get; set; }
		[JsonProperty (PropertyName = "header", Required = Required.Default)]
		public string header { get; set; }
		[JsonProperty (PropertyName = "content", Required = Required.Default)]
		public string content { get; set; }
		[JsonProperty (PropertyName = "autoclosure", Required = Required.Default)]
		public long autoclosure { get; set; }
		/// <summary>
		/// The PropertyName string must keep the server's spelling "availableSwitchOPtion", or the
		/// list will not bind.
		/// </summary>
		[JsonProperty (PropertyName = "availableSwitchOPtion", Required = Required.Default)]
		public List<SwitchTableDetail> availableSwitchOPtion { get; set; }

		public SwitchPopUpResponse () : base (MessageServices.CMD_TP_SWITCH_POPUP_RES, 0, 0)
		{
		}
	}
}
