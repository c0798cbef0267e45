/*
 * Keeps one TCP connection to SocketData.Host and Port, sending framed messages and reading framed
 * replies. Outgoing frames are encoded by SocketUtil, queued, and written one at a time through
 * asynchronous sends whose completions pull the next frame. A thread started after a successful
 * connect blocks on reads, decodes each frame, and hands it to the registered MessageReceiver.
 * Status and signal changes go out through the delegates given to connectSocket, and
 * ConnectionChecker calls back in to send heartbeats and report lost connections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip.Compression;

namespace CommonLibrary {
	public class SocketConnection {

		private static readonly SocketConnection instance = new SocketConnection();
		
		private Socket socket;

		private SocketData.MessageReceiver messageReceiver = null;
		private SocketData.SocketConnectionReceiver socketConnReceiver = null;
		private SocketData.SignalStrength signalStrengthReceiver = null;

		private readonly List<byte[]> sendingMessageList = new List<byte[]>();

		/// <summary>
		/// True while a send is outstanding, so sendNextMessage starts no second one.
		/// </summary>
		private bool processingMessageSend = false;

		/// <summary>
		/// Lets the receiver thread tell a local close from a dropped link.
		/// </summary>
		private bool closedManually = false;
		
		private SocketConnection() {
		}
		
		public static SocketConnection Instance {
			get { return instance; }
		}
		
		public void connectSocket(SocketData.SocketConnectionReceiver connReceiver, SocketData.SignalStrength strength) {
			
			socketConnReceiver = connReceiver;
			signalStrengthReceiver = strength;
			closedManually = false;
			try {
				// Starts as a dual-mode IPv6 socket; it is replaced below by an IPv4 socket unless
				// the first resolved address is IPv6.
				socket = new Socket(AddressFamily.InterNetworkV6,SocketType.Stream,ProtocolType.Tcp); 

				try {
					socket.SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.IPv6Only,0);
				}catch{
					CommonUtility.debugLog="Failed to unset IPv6Only. Linux and Mac have this option off by default.";
				}


				IPHostEntry host = Dns.GetHostEntry (SocketData.Host);
				IPAddress ipAddress = host.AddressList[0];
				CommonUtility.debugLog="ipAddress.ToString() = "+ipAddress.ToString ();

				IPAddress myIpAddress;
				if (IPAddress.TryParse(ipAddress.ToString(), out myIpAddress)) {
					switch (myIpAddress.AddressFamily) {
					case AddressFamily.InterNetwork:
						CommonUtility.debugLog="ipAddress = IPv4";

						socket =new Socket (AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);

						break;
					case AddressFamily.InterNetworkV6:
						CommonUtility.debugLog="ipAddress = IPv6";
						break;
					default:
						CommonUtility.debugLog="ipAddress = default";
						socket=new Socket(AddressFamily.InterNetwork,SocketType.Stream,ProtocolType.Tcp);
						break;
					}
				}
				SocketAsyncEventArgs connectEvent = new SocketAsyncEventArgs();
				connectEvent.RemoteEndPoint = new IPEndPoint(ipAddress, SocketData.Port);
				connectEvent.Completed += socketConnectComplete;
				// ConnectAsync returns false when it finished synchronously, and then Completed
				// will not fire, so the handler is called here.
				if (!socket.ConnectAsync(connectEvent))
					socketConnectComplete(socket, connectEvent);
			} catch (SocketException e) {
				// Only SocketException, which includes failed DNS lookups, is turned into a lost
				// connection.
				CommonUtility.errorLog = GetType().Name + " : Connection Error in connectSocket() : " + e.Message;
				connectionLost();
			}
		}
		
		public void setMessageReceiverDelegate(SocketData.MessageReceiver messageReceiver) {
			this.messageReceiver = messageReceiver;
		}
		
		public void sendMessage(Frame frame) {
			if (frame.classID != 0x100007)
				CommonUtility.debugLog = GetType().Name + " : Sending " + frame.messageName + " : " + frame.message;
			
			byte[] encMessage = SocketUtil.encodeMessage(frame);
			lock (sendingMessageList)
				sendingMessageList.Add(encMessage);
			sendNextMessage();
		}
		
		public void setSignalStrength(SignalStrengthLogic.SignalStrengthStates state) {
			if (signalStrengthReceiver != null) {
				signalStrengthReceiver(state);
			}
		}
		
		/// <summary>
		/// closedManually is set first so that the receiver thread, woken by the shutdown, takes
		/// the manual-close path; CLOSED_MANUALLY is reported even when the shutdown fails.
		/// </summary>
		public void closeSocket() {
			closedManually = true;
			try {
				socket.Shutdown (SocketShutdown.Both);
				socket.Disconnect (false);
			} catch (Exception e) {
				CommonUtility.warningLog = GetType().Name + " : closeSocket() : " + e.Message;
			}
			sendSocketConnectionStatus (SocketData.SocketStatus.CLOSED_MANUALLY);
		}
		
		/// <summary>
		/// Stops the heartbeat timer, then reports DISCONNECTED strength and CONNECTION_LOST
		/// status.
		/// </summary>
		public void connectionLost() {
			ConnectionChecker.Instance.stopInternetChecker ();
			setSignalStrength (SignalStrengthLogic.SignalStrengthStates.DISCONNECTED);
			sendSocketConnectionStatus (SocketData.SocketStatus.CONNECTION_LOST);
		}
		
		/// <summary>
		/// Runs on an I/O thread or, after a synchronous connect, on the caller's thread; the
		/// receiver thread starts before CONNECTED is reported.
		/// </summary>
		private void socketConnectComplete(object sender, SocketAsyncEventArgs eventArgs) {
			try {
				if (eventArgs.SocketError == SocketError.Success) {
					CommonUtility.debugLog = GetType().Name + " : Connection Established : " + eventArgs.RemoteEndPoint;
					new Thread(startReceiver).Start();
					sendSocketConnectionStatus (SocketData.SocketStatus.CONNECTED);
					
				} else {
					CommonUtility.warningLog = GetType().Name + " : Connection Failed : " + eventArgs.RemoteEndPoint + " : " + eventArgs.SocketError + " : " + eventArgs.UserToken;
					connectionLost();
				}
			} catch (Exception e) {
				CommonUtility.errorLog = GetType().Name + " : SocketConnectException : " + e.Message;
				connectionLost();
			}
		}

		private void sendNextMessage() {
			// Senders and send completions on I/O threads take the next message one at a time.
			lock (sendingMessageList) {
				if (!processingMessageSend && sendingMessageList.Count > 0) {
					processingMessageSend = true;
					byte[] encMessage = sendingMessageList[0];
					sendingMessageList.RemoveAt(0);
					// The lock is re-entrant, so a synchronous send that pumps the queue again
					// from inside this block does not deadlock.
					sendMessage(encMessage);
				}
			}
		}

		/// <summary>
		/// When SendAsync completes at once or throws, no Completed event follows, so the flag is
		/// cleared and the queue is pumped here; a failed frame is dropped, not retried.
		/// </summary>
		private void sendMessage(byte[] data) {
			SocketAsyncEventArgs sendEvent = new SocketAsyncEventArgs();
			sendEvent.SetBuffer(data, 0, data.Length);
			sendEvent.Completed += sendCallback;
			
			bool sendBuffered = false;
			try {
				sendBuffered = socket.SendAsync(sendEvent);
			} catch (SocketException e) {
				CommonUtility.errorLog = GetType().Name + " : sendMessage() : " + e.Message;
				connectionLost();
			}
			
			if (!sendBuffered) {
				processingMessageSend = false;
				sendNextMessage();
			}
		}
		
		/// <summary>
		/// A failed send is only logged; the queue moves on either way.
		/// </summary>
		private void sendCallback(object sender, SocketAsyncEventArgs eventArgs) {
			try {
				if (eventArgs.SocketError == SocketError.Success) {
				} else {
					CommonUtility.warningLog = GetType().Name + " : Sending message failed : " + eventArgs.SocketError;
				}
			} catch (Exception e) {
				CommonUtility.errorLog = GetType().Name + " : sendCallback() : " + e.Message;
				connectionLost();
			}
			processingMessageSend = false;
			sendNextMessage();
		}
		
		/// <summary>
		/// Each loop reads one frame: a control byte (0x80 for large, 0x40 for zipped), a 4-byte
		/// class ID, an 8-byte receiver ID, and a payload length of 2 bytes, or 4 if large. Zipped
		/// frames then carry a compressed length of the same width and that many compressed bytes.
		/// </summary>
		private void startReceiver() {
			while (true) {
				try {
					bool isZipped = false, isLargePayload = false;
					byte[] data = new byte[1];
					socket.Receive(data);

					isLargePayload = (data[0] & 0x80) != 0;				
					isZipped = (data[0] & 0x40) != 0;				

					int classID = BitConverter.ToInt32(readBytes(SocketData.INTEGER_SIZE),0);
					long receiverID = BitConverter.ToInt64(readBytes(SocketData.LONG_SIZE),0);
					// readBytes reverses the big-endian wire bytes on little-endian hosts into the
					// order BitConverter expects: wire bytes 00 2A become 2A 00, which reads as
					// 42.
					int payloadLength = isLargePayload ? BitConverter.ToInt32(readBytes(SocketData.INTEGER_SIZE),0) : BitConverter.ToInt16(readBytes(SocketData.SHORT_SIZE),0);
					byte[] payload;
					if (isZipped) {
						int compressedPayloadLength = isLargePayload ? BitConverter.ToInt32(readBytes(SocketData.INTEGER_SIZE),0) : BitConverter.ToInt16(readBytes(SocketData.SHORT_SIZE),0);
						byte[] compressedBytes = readBytes(compressedPayloadLength);
						payload = inflatePayload(compressedBytes, payloadLength);
					} else {
						payload = readBytes(payloadLength);
						// readBytes already reversed the payload; reversing it again restores wire
						// order.
						if (BitConverter.IsLittleEndian)
							Array.Reverse(payload);
					}
					
					messageReceived(classID, receiverID, payload);
				} catch (SocketException e) {
					CommonUtility.warningLog = GetType().Name + " : startReceiver() : " + e.Message;
					// A socket this side closed ends here; a dropped one is a lost connection.
					if (closedManually)
						closeSocket ();
					else
						connectionLost ();
					return;
				} catch (OutOfMemoryException e) {
					CommonUtility.warningLog = GetType().Name + " : startReceiver() : " + e.Message;
					closeSocket ();
					return;
				} catch (Exception e) {
					// Other errors, such as InvalidDataException from a bad length or a bad
					// compressed payload, end the thread with no status change.
					CommonUtility.warningLog = GetType().Name + " : startReceiver() : " + e.Message;
					return;
				}	
			}
		}

		/// <summary>
		/// Loops until exactly size bytes arrive, taking at most 100 per Receive through the shared
		/// MIN_READ_FRAMES buffer; a size of 250 takes at least three reads (100, 100, 50). A
		/// zero-byte read means the peer closed, and it is raised as ConnectionReset.
		/// </summary>
		private byte[] readBytes(int size) {
			if (size < 0)
				throw new InvalidDataException("Invalid frame length : " + size);
			// Capacity is capped at 100 so that a large declared size reserves no memory up front.
			MemoryStream received = new MemoryStream(Math.Min(size, SocketData.MIN_READ_FRAMES.Length));
			while (size > 0) {
				int currSize;
				if (size < SocketData.MIN_READ_FRAMES.Length) {
					byte[] currData = new byte[size];
					currSize = socket.Receive(currData);
					received.Write(currData, 0, currSize);
				} else {
					currSize = socket.Receive(SocketData.MIN_READ_FRAMES);
					received.Write(SocketData.MIN_READ_FRAMES, 0, currSize);
				}
				if (currSize == 0)
					throw new SocketException((int) SocketError.ConnectionReset);
				size -= currSize;
			}
			byte[] data = received.ToArray();
			if (BitConverter.IsLittleEndian) {
				Array.Reverse(data);
			}
			return data;
		}

		/// <summary>
		/// Throws if the inflater stalls needing input or a dictionary, or if the output would pass
		/// payloadLength: a declared 300 that inflates to 301 fails before the extra bytes are
		/// stored. The result keeps wire order, like the unzipped path.
		/// </summary>
		private static byte[] inflatePayload(byte[] compressedBytes, int payloadLength) {
			//Undo the byte reversal applied while reading from the socket on little-endian platforms
			if (BitConverter.IsLittleEndian)
				Array.Reverse(compressedBytes);

			Inflater inflater = new Inflater();
			inflater.SetInput(compressedBytes);

			MemoryStream mem = new MemoryStream(compressedBytes.Length);
			byte[] buffer = new byte[1024];
			while (!inflater.IsFinished) {
				int count = inflater.Inflate(buffer, 0, buffer.Length);
				if (count == 0 && (inflater.IsNeedingInput || inflater.IsNeedingDictionary))
					throw new InvalidDataException("Incomplete compressed payload");
				if (mem.Length + count > payloadLength)
					throw new InvalidDataException("Decompressed payload exceeds declared length : " + payloadLength);
				mem.Write(buffer, 0, count);
			}
			return mem.ToArray();
		}
		
		/// <summary>
		/// Runs on the receiver thread; frames are dropped while no MessageReceiver is set.
		/// </summary>
		private void messageReceived(int classID, long receiverID, byte[] payload) {
			if (messageReceiver != null) {
				Frame frame = new Frame(classID, receiverID, payload);
				messageReceiver(frame);
			}
		}
		
		public void sendSocketConnectionStatus(SocketData.SocketStatus status) {
			if (socketConnReceiver != null) {
				socketConnReceiver(status);
			}
		}
		
		/// <summary>
		/// Closes the socket, then stops and clears the ConnectionChecker singleton.
		/// </summary>
		public void OnDestroy() {
			closeSocket ();
			ConnectionChecker.clearInstance ();
		}
	}
}
