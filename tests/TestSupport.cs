using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CommonLibrary;
using GameServerStub;
using Xunit;

// The game's singletons (socket, stored data) are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
	public static class TestSupport {
		// Each test run stores its data in a folder of its own.
		public static string useCleanDataFolder() {
			string folder = Path.Combine(Path.GetTempPath(), "cardgame-tests-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("PLAYER_DATA_DIR", folder);
			return folder;
		}

		public static bool waitFor(Func<bool> condition, int milliseconds = 5000) {
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition()) {
				if (watch.ElapsedMilliseconds > milliseconds)
					return false;
				Thread.Sleep(10);
			}
			return true;
		}

		public static int freePort() {
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}
	}

	// A game-server stand-in on a free port with SocketConnection connected to it.
	public class ServerConnection : IDisposable {
		public readonly GameServer server = new GameServer();
		public readonly ConcurrentQueue<Frame> serverFrames = new ConcurrentQueue<Frame>();
		public readonly ConcurrentQueue<Frame> clientFrames = new ConcurrentQueue<Frame>();
		public readonly ConcurrentQueue<SocketData.SocketStatus> statuses = new ConcurrentQueue<SocketData.SocketStatus>();
		public readonly ConcurrentQueue<SignalStrengthLogic.SignalStrengthStates> signals = new ConcurrentQueue<SignalStrengthLogic.SignalStrengthStates>();

		public ServerConnection() {
			int port = TestSupport.freePort();
			server.frameReceived += serverFrames.Enqueue;
			server.start(port);
			SocketData.Host = "localhost";
			SocketData.Port = port;
			SocketConnection.Instance.setMessageReceiverDelegate(clientFrames.Enqueue);
			SocketConnection.Instance.connectSocket(statuses.Enqueue, signals.Enqueue);
			Assert.True(TestSupport.waitFor(() => statuses.Contains(SocketData.SocketStatus.CONNECTED) && server.hasClient));
		}

		public void Dispose() {
			SocketConnection.Instance.closeSocket();
			// the receiver thread closes the socket once more when it sees the end
			TestSupport.waitFor(() => statuses.Count(s => s == SocketData.SocketStatus.CLOSED_MANUALLY) > 1, 2000);
			server.stop();
		}
	}
}
