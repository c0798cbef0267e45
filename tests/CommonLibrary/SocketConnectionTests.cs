/*
 * Drives SocketConnection.Instance against the ServerConnection test server. It checks that frames
 * cross both ways intact, also from four threads at once, and that a local close reports
 * CLOSED_MANUALLY while a server drop reports CONNECTION_LOST. The last tests read encodeMessage's
 * byte layout and call the private inflatePayload by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using CommonLibrary;
using Xunit;

namespace Tests {
	public class SocketConnectionTests {
		private static string jsonOfLength(int length) {
			StringBuilder json = new StringBuilder("{\"text\":\"");
			// Seeding with the length repeats the text on every run. Letters pad the 9-character
			// prefix to length - 2 before two closing characters, so 20 gives exactly 20
			// characters, and anything below 11 gives 11.
			Random random = new Random(length);
			while (json.Length < length - 2)
				json.Append((char) ('a' + random.Next(26)));
			return json.Append("\"}").ToString();
		}

		[Fact]
		public void framesTravelBothWaysIntact() {
			using (ServerConnection connection = new ServerConnection()) {
				byte[] sent = SocketUtil.stringToByteArray("{\"name\":\"qa.tester\"}");
				SocketConnection.Instance.sendMessage(new Frame(2097155, 42, "HandShake", sent));
				Assert.True(TestSupport.waitFor(() => connection.serverFrames.Count == 1));
				Frame received = connection.serverFrames.Single();
				Assert.Equal(2097155, received.classID);
				Assert.Equal(42, received.receiverID);
				Assert.Equal(sent, received.payload);

				string[] messages = { "{\"a\":1}", jsonOfLength(150), jsonOfLength(40000) };
				foreach (string message in messages)
					connection.server.send(2097160, message);
				Assert.True(TestSupport.waitFor(() => connection.clientFrames.Count == messages.Length));
				Assert.Equal(messages, connection.clientFrames.Select(frame => frame.message).ToArray());
				Assert.All(connection.clientFrames, frame => Assert.Equal(2097160, frame.classID));

				// frames sent from several threads at once all arrive, each once
				Enumerable.Range(0, 4).Select(t => new Thread(() => {
					for (int i = 0; i < 200; i++)
						SocketConnection.Instance.sendMessage(new Frame(2097155, t * 1000 + i, "HandShake", sent));
				})).ToList().ForEach(thread => thread.Start());
				// 801 is the handshake plus 4 threads of 200 frames. The pause lets late
				// duplicates arrive, and after Skip(1) drops the handshake the sorted receiver IDs
				// must hold each t * 1000 + i exactly once.
				Assert.True(TestSupport.waitFor(() => connection.serverFrames.Count >= 801), connection.serverFrames.Count + " frames");
				Thread.Sleep(200);
				long[] expected = Enumerable.Range(0, 4).SelectMany(t => Enumerable.Range(0, 200).Select(i => (long) (t * 1000 + i))).ToArray();
				Assert.Equal(expected, connection.serverFrames.Skip(1).Select(frame => frame.receiverID).OrderBy(id => id));
			}
		}

		[Fact]
		public void aSocketClosedHereIsClosedManuallyAndADroppedOneLost() {
			ServerConnection connection = new ServerConnection();
			connection.Dispose();
			Assert.Equal(SocketData.SocketStatus.CLOSED_MANUALLY, connection.statuses.ElementAt(1));
			Assert.DoesNotContain(SocketData.SocketStatus.CONNECTION_LOST, connection.statuses);

			ServerConnection dropped = new ServerConnection();
			dropped.server.stop();
			Assert.True(TestSupport.waitFor(() => dropped.statuses.Contains(SocketData.SocketStatus.CONNECTION_LOST)));
			Assert.DoesNotContain(SocketData.SocketStatus.CLOSED_MANUALLY, dropped.statuses);
			SocketConnection.Instance.closeSocket();
		}

		/// <summary>
		/// Rows give the payload length, the control byte, the size of each length field, and the
		/// body length, or -1 where the payload goes out compressed.
		/// </summary>
		[Theory]
		[InlineData(20, 0x00, 2, 20)]
		[InlineData(150, 0x40, 2, -1)]
		[InlineData(40000, 0xC0, 4, -1)]
		public void encodeMessageWritesControlByteAndLengths(int payloadLength, int control, int lengthSize, int bodyLength) {
			byte[] payload = SocketUtil.stringToByteArray(jsonOfLength(payloadLength));
			byte[] encoded = SocketUtil.encodeMessage(new Frame(0x200001, 0x0102030405060708, payload));

			Assert.Equal(control, encoded[0]);
			// Bytes 1-4 hold the class ID and bytes 5-12 the receiver ID, both big-endian, so
			// 0x200001 becomes 0, 0x20, 0, 1.
			Assert.Equal(new byte[] { 0, 0x20, 0, 1 }, encoded.Skip(1).Take(4));
			Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, encoded.Skip(5).Take(8));
			Assert.Equal(payloadLength, readNumber(encoded, 13, lengthSize));
			if (bodyLength >= 0) {
				// Uncompressed frames hold 13 header bytes, one 2-byte length, then the payload,
				// so 20 gives 35 bytes.
				Assert.Equal(15 + bodyLength, encoded.Length);
				Assert.Equal(payload, encoded.Skip(15));
			} else {
				// Compressed frames carry the original and the compressed length, each lengthSize
				// bytes, before the body.
				int compressedLength = readNumber(encoded, 13 + lengthSize, lengthSize);
				Assert.Equal(13 + 2 * lengthSize + compressedLength, encoded.Length);
				Assert.True(compressedLength < payloadLength);
			}
		}

		/// <summary>
		/// Reads size bytes as a big-endian number, so 0x00, 0x00, 0x9C, 0x40 gives 40000.
		/// </summary>
		private static int readNumber(byte[] data, int offset, int size) {
			int value = 0;
			for (int i = 0; i < size; i++)
				value = (value << 8) | data[offset + i];
			return value;
		}

		[Fact]
		public void inflatePayloadRefusesMoreThanDeclared() {
			MethodInfo inflate = typeof(SocketConnection).GetMethod("inflatePayload", BindingFlags.NonPublic | BindingFlags.Static);
			byte[] payload = SocketUtil.stringToByteArray(jsonOfLength(500));
			// Each call builds a fresh array of compressBytes output in reverse byte order, the
			// form the first assert shows inflatePayload accepts.
			Func<byte[]> readFromSocket = () => SocketUtil.compressBytes(payload).Reverse().ToArray();

			Assert.Equal(payload, inflate.Invoke(null, new object[] { readFromSocket(), 500 }));
			// A declared length one below the real 500 must be refused. The InvalidDataException
			// arrives wrapped because the call goes through reflection.
			TargetInvocationException refused = Assert.Throws<TargetInvocationException>(() => inflate.Invoke(null, new object[] { readFromSocket(), 499 }));
			Assert.IsType<InvalidDataException>(refused.InnerException);
		}
	}
}
