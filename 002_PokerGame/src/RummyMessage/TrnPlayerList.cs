using System.Collections.Generic;
using Newtonsoft.Json;

namespace RummyMessage
{
	/// <summary>
	/// Players of a deals-rummy tournament and their results.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class TrnPlayerList : AbstractMessage
	{
		[JsonProperty (PropertyName = "trnPlayerList", Required = Required.Default)]
		public List<TrnPlayerDet> trnPlayerList { get; set; }

		public TrnPlayerList () : base (MessageServices.CMD_RUMMY_TRN_PLAYER_LIST, 0, 0)
		{
		}
	}
}
