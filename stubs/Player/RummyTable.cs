// The rummy table scene (7) as the player builds it: what it holds beyond the controller's blank fields.
using UnityEngine;

namespace PlayerStub {
	public partial class Player {
		private static void furnishRummyTable(GameObject root) {
		}
	}
}
