// Plain stand-in of the game's server: listens on loopback (IPv4 and IPv6) and reads and writes
// frames in CommonLibrary's format with its own Frame and SocketUtil. It logs each frame it
// receives under the name of the game's message class of that id, answers the login by itself
// (user id, heartbeat, main lobby) with the game's own message classes, and sends what its tester
// types; it holds no game. It also serves the tracking address and logs each analytics request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CommonLibrary;
using CommonMessage;
using Newtonsoft.Json;

namespace GameServerStub {
	public class GameServer {
		private readonly List<TcpListener> listeners = new List<TcpListener>();
		private readonly object sendLock = new object();
		private NetworkStream client;
		private HttpListener tracking;
		private int logins = 0;

		public event Action<Frame> frameReceived;
		public event Action<string> trackingReceived;

		// Class ID -> name of the game's message class, from every message the game can create.
		private static readonly Lazy<Dictionary<int, string>> messageNames = new Lazy<Dictionary<int, string>>(readMessageNames);

		public void start(int port) {
			listeners.Add(new TcpListener(IPAddress.Loopback, port));
			if (Socket.OSSupportsIPv6)
				listeners.Add(new TcpListener(IPAddress.IPv6Loopback, port));
			foreach (TcpListener listener in listeners) {
				listener.Start();
				new Thread(() => accept(listener)) { IsBackground = true }.Start();
			}
		}

		public void stop() {
			foreach (TcpListener listener in listeners)
				listener.Stop();
			if (tracking != null)
				tracking.Close();
			tracking = null;
			lock (sendLock) {
				if (client != null)
					client.Close();
				client = null;
			}
		}

		public bool hasClient {
			get { return client != null; }
		}

		public void send(int classID, string json) {
			send(client, classID, json);
		}

		private void send(NetworkStream stream, int classID, string json) {
			byte[] data = SocketUtil.encodeMessage(new Frame(classID, 0, SocketUtil.stringToByteArray(json)));
			lock (sendLock) {
				if (stream == null) {
					Console.WriteLine("no client connected");
					return;
				}
				Console.WriteLine("-> " + classID + " " + messageName(classID) + " " + json);
				stream.Write(data, 0, data.Length);
			}
		}

		public static string messageName(int classID) {
			string name;
			return messageNames.Value.TryGetValue(classID, out name) ? name : "-";
		}

		private static Dictionary<int, string> readMessageNames() {
			Dictionary<int, string> names = new Dictionary<int, string>();
			Type[] types;
			try {
				types = typeof(AbstractMessage).Assembly.GetTypes();
			} catch (System.Reflection.ReflectionTypeLoadException e) {
				types = e.Types;
			}
			foreach (Type type in types) {
				if (type == null || type.IsAbstract || !type.IsSubclassOf(typeof(AbstractMessage)) || type.GetConstructor(Type.EmptyTypes) == null)
					continue;
				try {
					int classID = ((AbstractMessage) Activator.CreateInstance(type)).classID;
					// Where a request and a reply share an id, the request's name is kept.
					if (!names.ContainsKey(classID) || (type.Name.EndsWith("Request") && !names[classID].EndsWith("Request")))
						names[classID] = type.Name;
				} catch (Exception) {
				}
			}
			return names;
		}

		// The login, answered by itself: the user id, the heartbeat and the main lobby (games 1, 2, 3).
		private void answer(NetworkStream stream, Frame frame) {
			if (frame.classID == new GetUserIDRequest().classID) {
				GetUserIDRequest request = JsonConvert.DeserializeObject<GetUserIDRequest>(frame.message);
				UserIDResponse response = new UserIDResponse();
				response.playerID = 1000 + Interlocked.Increment(ref logins);
				response.name = request != null ? request.name : null;
				send(stream, response.classID, response.toJSON());
			} else if (frame.classID == new HeartBeatRequest().classID) {
				send(stream, frame.classID, frame.message.Length > 0 ? frame.message : "{}");
			} else if (frame.classID == new UCMainLobbyRequest().classID) {
				UCMainLobbyResponse response = new UCMainLobbyResponse();
				response.mainLobbyItemList = new List<int> { 1, 2, 3 };
				response.tokens = 50;
				// lastbonustime (ms to the next timed bonus) stays 0: the bonus is due
				send(stream, response.classID, response.toJSON());
			}
		}

		// Serves the tracking address (e.g. "http://localhost:9934/"): 200 with an empty body and
		// one `TRACK <path and query>` line for each request.
		public void startTracking(string prefix) {
			try {
				tracking = new HttpListener();
				tracking.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
				tracking.Start();
			} catch (Exception e) {
				Console.WriteLine("tracking not served on " + prefix + ": " + e.Message);
				tracking = null;
				return;
			}
			HttpListener listener = tracking;
			new Thread(() => serveTracking(listener)) { IsBackground = true }.Start();
		}

		private void serveTracking(HttpListener listener) {
			try {
				while (true) {
					HttpListenerContext context = listener.GetContext();
					string pathAndQuery = context.Request.RawUrl;
					Console.WriteLine("TRACK " + pathAndQuery);
					context.Response.StatusCode = 200;
					context.Response.ContentLength64 = 0;
					context.Response.Close();
					if (trackingReceived != null)
						trackingReceived(pathAndQuery);
				}
			} catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) {
			}
		}

		private void accept(TcpListener listener) {
			try {
				while (true) {
					NetworkStream stream = listener.AcceptTcpClient().GetStream();
					lock (sendLock) {
						client = stream;
					}
					new Thread(() => receive(stream)) { IsBackground = true }.Start();
				}
			} catch (SocketException) {
			} catch (ObjectDisposedException) {
			}
		}

		private void receive(NetworkStream stream) {
			try {
				while (true) {
					Frame frame = readFrame(stream);
					Console.WriteLine("<- " + frame.classID + " " + messageName(frame.classID) + " " + frame.message);
					try {
						answer(stream, frame);
					} catch (JsonException e) {
						Console.WriteLine("not answered, unreadable JSON: " + e.Message);
					}
					if (frameReceived != null)
						frameReceived(frame);
				}
			} catch (Exception e) when (e is IOException || e is ObjectDisposedException) {
				lock (sendLock) {
					if (client == stream)
						client = null;
				}
			}
		}

		// Reads one frame as SocketConnection writes it: control byte, class id, receiver id,
		// payload length and the payload, compressed behind its own length when the control byte says so.
		public static Frame readFrame(Stream stream) {
			byte control = read(stream, 1)[0];
			bool isLargePayload = (control & 0x80) != 0;
			bool isZipped = (control & 0x40) != 0;
			int classID = BitConverter.ToInt32(readNumber(stream, SocketData.INTEGER_SIZE), 0);
			long receiverID = BitConverter.ToInt64(readNumber(stream, SocketData.LONG_SIZE), 0);
			int payloadLength = readLength(stream, isLargePayload);
			byte[] payload;
			if (isZipped) {
				byte[] compressed = read(stream, readLength(stream, isLargePayload));
				// decompressBytes takes the bytes reversed, as the client's reader hands them over
				if (BitConverter.IsLittleEndian)
					Array.Reverse(compressed);
				payload = SocketUtil.decompressBytes(compressed);
			} else {
				payload = read(stream, payloadLength);
			}
			return new Frame(classID, receiverID, payload);
		}

		private static int readLength(Stream stream, bool isLargePayload) {
			return isLargePayload ? BitConverter.ToInt32(readNumber(stream, SocketData.INTEGER_SIZE), 0) : BitConverter.ToInt16(readNumber(stream, SocketData.SHORT_SIZE), 0);
		}

		private static byte[] readNumber(Stream stream, int size) {
			byte[] data = read(stream, size);
			if (BitConverter.IsLittleEndian)
				Array.Reverse(data);
			return data;
		}

		private static byte[] read(Stream stream, int size) {
			byte[] data = new byte[size];
			stream.ReadExactly(data, 0, size);
			return data;
		}
	}
}
