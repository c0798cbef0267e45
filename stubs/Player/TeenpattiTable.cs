// The teen patti table scene (5) as the player builds it: what it holds beyond the controller's blank fields.
using UnityEngine;

namespace PlayerStub {
	public partial class Player {
		private static void furnishTeenpattiTable(GameObject root) {
		}
	}
}
