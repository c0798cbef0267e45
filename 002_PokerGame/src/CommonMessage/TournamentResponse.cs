/*
 * Fieldless server message tied to CMD_TOURNAMENT_DETAILS_RES and read through the JavaWrapper
 * converter.
 */
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// Tournament details.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class TournamentResponse : AbstractMessage
	{
		public TournamentResponse () : base (MessageServices.CMD_TOURNAMENT_DETAILS_RES, 0, 0)
		{
		}
	}
}
