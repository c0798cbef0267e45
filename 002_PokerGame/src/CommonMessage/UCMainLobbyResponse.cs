/*
 * Answer to UCMainLobbyRequest carrying lobby items, tokens and on-off feature flags, read through
 * the JavaWrapper converter.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CommonMessage
{
	/// <summary>
	/// The main lobby: its items, ms left to the timed bonus, and the feature switches.
	/// </summary>
	[JsonConverter (typeof(JavaWrapper))]
	public class UCMainLobbyResponse : AbstractMessage
	{
		/// <summary>
		/// Holds the ms left to the timed bonus; a missing key reads as 0.
		/// </summary>
		[JsonProperty (PropertyName = "lastbonustime", Required = Required.Default)]
		public long lastbonustime { get; set; }
		/// <summary>
		/// Items come as plain ints; the list is null when the key is absent.
		/// </summary>
		[JsonProperty (PropertyName = "mainLobbyItemList", Required = Required.Default)]
		public List<int> mainLobbyItemList { get; set; }
		[JsonProperty (PropertyName = "tokens", Required = Required.Default)]
		public long tokens { get; set; }
		/// <summary>
		/// Each of these four bools is false when its key is missing.
		/// </summary>
		[JsonProperty (PropertyName = "storedropdown", Required = Required.Default)]
		public bool storedropdown { get; set; }
		[JsonProperty (PropertyName = "storeSkin", Required = Required.Default)]
		public bool storeSkin { get; set; }
		[JsonProperty (PropertyName = "megaBonusEnabled", Required = Required.Default)]
		public bool megaBonusEnabled { get; set; }
		[JsonProperty (PropertyName = "inviteFriendEnabled", Required = Required.Default)]
		public bool inviteFriendEnabled { get; set; }

		public UCMainLobbyResponse () : base (MessageServices.CMD_MAIN_LOBBY_RES, 0, 0)
		{
		}
	}
}
