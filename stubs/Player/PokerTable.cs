// The poker table scene (9) as the player builds it: what it holds beyond the controller's blank fields.
using UnityEngine;

namespace PlayerStub {
	public partial class Player {
		private static void furnishPokerTable(GameObject root) {
		}
	}
}
