/*
 * Holds connection settings and shared types for SocketConnection: callback delegates, status
 * codes, field widths in bytes for frame headers, and the target host and port, which must be set
 * before connectSocket resolves them.
 */
using System;

namespace CommonLibrary {
	public class SocketData {

		public delegate void MessageReceiver(Frame frame);
		public delegate void SocketConnectionReceiver(SocketStatus status);
		public delegate void SignalStrength(SignalStrengthLogic.SignalStrengthStates state);

		public static bool autoReconnect {
			get { return _autoReconnect; }
			set { _autoReconnect = value; }
		}

		public enum SocketStatus {
			CONNECTED = 0,
			CONNECTION_LOST = 1,
			CLOSED_MANUALLY = 2,
			CHECK_CONNECTION = 3,
			NONE = 4,
			// the names MessageHandler reads the same states by
			NIL = NONE,
			OPEN = CONNECTED,
			CLOSED = CONNECTION_LOST,
			ERROR = CHECK_CONNECTION,
		}
		
		public const int SHORT_SIZE = 2;
		public const int INTEGER_SIZE = 4;
		public const int LONG_SIZE = 8;

		private static bool _autoReconnect = true;

		private static String host;
		public static String Host {
			get { return host; }
			set { host = value;}
		}

		private static int port;
		public static int Port {
			get { return port; }
			set { port = value;}
		}

		/// <summary>
		/// A shared 100-byte receive buffer that also sets the largest chunk readBytes takes per
		/// Receive.
		/// </summary>
		public static readonly byte[] MIN_READ_FRAMES = new byte[100];
	}
}
