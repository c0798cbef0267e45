using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CommonLibrary;
using GameServerStub;
using Xunit;

namespace Tests {
	// The game started by the player, pointed at a game-server stand-in (and its tracking
	// address) on free ports of this machine.
	public class ServedGame : IDisposable {
		public readonly PlayerSession game;
		public GameServer server;
		public readonly ConcurrentQueue<Frame> received = new ConcurrentQueue<Frame>();
		public readonly ConcurrentQueue<string> tracked = new ConcurrentQueue<string>();
		public readonly int port = TestSupport.freePort();
		public readonly string trackingAddress = "http://localhost:" + TestSupport.freePort();

		public ServedGame() {
			startServer();
			server.startTracking(trackingAddress);
			game = new PlayerSession(1, new Dictionary<string, string> { { "port", port.ToString() }, { "tracking", trackingAddress } });
		}

		public void startServer() {
			server = new GameServer();
			server.frameReceived += received.Enqueue;
			server.trackingReceived += tracked.Enqueue;
			server.start(port);
		}

		// A message id of the game: "MessageServices.CMD_ERROR".
		public int id(string constant) {
			int dot = constant.LastIndexOf('.');
			return (int) game.type(constant.Substring(0, dot).Replace('.', '+')).GetField(constant.Substring(dot + 1)).GetValue(null);
		}

		public Frame[] frames(string messageName) {
			return received.Where(f => GameServer.messageName(f.classID) == messageName).ToArray();
		}

		// The guest sign-in, from the start to the main lobby once it has started.
		public string signInAsGuest() {
			game.run("wait 2", "call SigninController.clickOnGuestButton");
			Assert.True(waitForScene(3, 10), game.log);
			return game.run("wait 0.5");
		}

		// The guest sign-in of a player still seated at table 55 of game gid: the login opens that table's scene.
		public void signInAtTable(int gid, int scene) {
			server.frameReceived += frame => {
				if (GameServer.messageName(frame.classID) == "HandShake")
					server.send(id("MessageTypes.CURRENT_TABLE_INFO"), "{\"tableId\":55,\"gid\":" + gid + "}");
			};
			game.run("wait 2", "call SigninController.clickOnGuestButton");
			Assert.True(waitForScene(scene, 10), game.log);
		}

		public bool waitForScene(int scene, float seconds) {
			for (float waited = 0; waited < seconds; waited += 0.5f) {
				if (game.run("dump").StartsWith("scene " + scene + "\n"))
					return true;
				game.run("wait 0.5");
			}
			return false;
		}

		public void Dispose() {
			game.Dispose();
			server.stop();
		}
	}
}
