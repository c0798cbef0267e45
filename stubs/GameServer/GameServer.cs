// Plain stand-in of the game's server: listens on loopback (IPv4 and IPv6) and reads and writes
// frames in CommonLibrary's format with its own Frame and SocketUtil. It logs each frame it
// receives and sends what its tester types; it holds no game.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CommonLibrary;

namespace GameServerStub {
	public class GameServer {
		private readonly List<TcpListener> listeners = new List<TcpListener>();
		private readonly object sendLock = new object();
		private NetworkStream client;

		public event Action<Frame> frameReceived;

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
			byte[] data = SocketUtil.encodeMessage(new Frame(classID, 0, SocketUtil.stringToByteArray(json)));
			lock (sendLock) {
				if (client == null) {
					Console.WriteLine("no client connected");
					return;
				}
				client.Write(data, 0, data.Length);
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
					Console.WriteLine("<- " + frame.classID + " " + (frame.messageName.Length > 0 ? frame.messageName : "-") + " " + frame.message);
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
