/*
 * Declares three messages for the mega-bonus feature. Each is serialized through the JavaWrapper
 * converter and passes its own command constant, with two zeros, to the AbstractMessage base
 * constructor. The claim request adds no fields. The claim response and the details message add
 * properties whose JSON keys are fixed by JsonProperty and marked Required.Default, so an absent
 * key is accepted and the property keeps its default value (0, false or null).
 */
using Newtonsoft.Json;

namespace CommonMessage
{
	[JsonConverter (typeof(JavaWrapper))]
	public class MegaBonusClaimRequest : AbstractMessage
	{
		/// <summary>
		/// Only the command constant set here tells this request apart from other messages; it
		/// sends no payload fields.
		/// </summary>
		public MegaBonusClaimRequest () : base (MessageServices.CMD_MEGA_BONUS_CS, 0, 0)
		{
		}
	}
	
	[JsonConverter (typeof(JavaWrapper))]
	public class MegaBonusClaimResponse : AbstractMessage
	{
		[JsonProperty (PropertyName = "gid", Required = Required.Default)]
		public int gid { get; set; }
		
		[JsonProperty (PropertyName = "rewardAmt", Required = Required.Default)]
		public long rewardAmt { get; set; }
		
		public MegaBonusClaimResponse () : base (MessageServices.CMD_MEGA_BONUS_CS_RES, 0, 0)
		{
			
			
		}
		
	}
	
	/// <summary>
	/// Besides the ids and amounts, this message carries a progress pair (currentGCount against
	/// targetedGCount) and two time values, all read as plain longs or ints with no unit conversion
	/// here.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class MegaBonusDetails : AbstractMessage
	{
		[JsonProperty (PropertyName = "gid", Required = Required.Default)]
		public int gid { get; set; }
		[JsonProperty (PropertyName = "bootAmount", Required = Required.Default)]
		public long bootAmount { get; set; }
		[JsonProperty (PropertyName = "targetedGCount", Required = Required.Default)]
		public int targetedGCount { get; set; }
		[JsonProperty (PropertyName = "currentGCount", Required = Required.Default)]
		public int currentGCount { get; set; }
		[JsonProperty (PropertyName = "timeLeft", Required = Required.Default)]
		public long timeLeft { get; set; }
		[JsonProperty (PropertyName = "bonusAmount", Required = Required.Default)]
		public long bonusAmount { get; set; }
		[JsonProperty (PropertyName = "gameType", Required = Required.Default)]
		public string gameType { get; set; }
		[JsonProperty (PropertyName = "lobbyId", Required = Required.Default)]
		public int lobbyId { get; set; }
		[JsonProperty (PropertyName = "isNew", Required = Required.Default)]
		public bool isNew { get; set; }
		[JsonProperty (PropertyName = "animationTimer", Required = Required.Default)]
		public long animationTimer { get; set; }
		
		public MegaBonusDetails () : base (MessageServices.CMD_MEGA_BONUS_DETAILS_RES, 0, 0)
		{
		}
		
	}
}
