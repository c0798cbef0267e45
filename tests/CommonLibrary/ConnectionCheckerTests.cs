/*
 * Checks ConnectionChecker against the test server. Heartbeats built from the frame given to
 * initialize keep flowing while the server answers through gotResponse; once answers stop,
 * CHECK_CONNECTION comes first, then CONNECTION_LOST with a DISCONNECTED signal. A second theory
 * pins getSignalStrength to a table of reply patterns.
 */
using System.Linq;
using CommonLibrary;
using Xunit;

namespace Tests {
	public class ConnectionCheckerTests {
		[Theory]
		[InlineData(5)]
		[InlineData(3)]
		public void heartbeatsGoOnWhileAnsweredAndTheConnectionIsLostWhenNot(short responseCount) {
			using (ServerConnection connection = new ServerConnection()) {
				bool answer = true;
				// The handler answers heartbeats only while answer is true, so setting it false
				// later makes the server go silent without closing the socket.
				connection.server.frameReceived += frame => {
					if (answer)
						ConnectionChecker.Instance.gotResponse();
				};
				ConnectionChecker.Instance.initialize(40, responseCount, new Frame(0x100007, 0, SocketUtil.stringToByteArray("{}")));
				ConnectionChecker.Instance.startInternetChecker();

				Assert.True(TestSupport.waitFor(() => connection.serverFrames.Count >= 5));
				Assert.All(connection.serverFrames, frame => Assert.Equal(0x100007, frame.classID));
				Assert.DoesNotContain(SocketData.SocketStatus.CONNECTION_LOST, connection.statuses);

				answer = false;
				// Clearing first makes statuses[0] the first status raised after the answers stop.
				connection.statuses.Clear();
				Assert.True(TestSupport.waitFor(() => connection.statuses.Contains(SocketData.SocketStatus.CONNECTION_LOST)));
				SocketData.SocketStatus[] statuses = connection.statuses.ToArray();
				Assert.Equal(SocketData.SocketStatus.CHECK_CONNECTION, statuses[0]);
				Assert.Equal(SignalStrengthLogic.SignalStrengthStates.DISCONNECTED, connection.signals.Last());
			}
		}

		/// <summary>
		/// Order matters in these rows: four replies give GOOD when only the first is missed but
		/// MODERATE when only the last is, and one reply followed by four misses gives POOR.
		/// </summary>
		[Theory]
		[InlineData(new[] { true, true, true, true, true }, SignalStrengthLogic.SignalStrengthStates.GOOD)]
		[InlineData(new[] { false, false, false, false, false }, SignalStrengthLogic.SignalStrengthStates.DISCONNECTED)]
		[InlineData(new[] { false, true, true, true, true }, SignalStrengthLogic.SignalStrengthStates.GOOD)]
		[InlineData(new[] { true, false, false, false, false }, SignalStrengthLogic.SignalStrengthStates.POOR)]
		[InlineData(new[] { true, true, true, true, false }, SignalStrengthLogic.SignalStrengthStates.MODERATE)]
		[InlineData(new[] { false, false, false, true, true }, SignalStrengthLogic.SignalStrengthStates.MODERATE)]
		public void signalStrengthFollowsItsTable(bool[] replies, SignalStrengthLogic.SignalStrengthStates expected) {
			Assert.Equal(expected, SignalStrengthLogic.getSignalStrength(replies));
		}
	}
}
