using System;
using System.Text;
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression;

namespace CommonLibrary {
	public class SocketUtil {

		/// <summary>
		/// Finish is called before the loop so IsFinished can turn true once all output is drained
		/// in 1 KB steps.
		/// </summary>
		public static byte[] compressBytes(byte[] data) {
			Deflater deflater = new Deflater();
			deflater.SetLevel (Deflater.BEST_COMPRESSION);
			deflater.SetInput(data);
			deflater.Finish();
			
			MemoryStream mem = new MemoryStream(data.Length);
			
			byte[] buffer = new byte[1024];
			while (!deflater.IsFinished) {
				int count = deflater.Deflate(buffer);
				mem.Write(buffer, 0, count);
			}

			return mem.ToArray();
		}
		
		/// <summary>
		/// Reverses the caller's array in place before inflating.
		/// </summary>
		public static byte[] decompressBytes(byte[] data) {
			//Undo the byte reversal applied while reading from the socket on little-endian platforms
			if (BitConverter.IsLittleEndian)
				Array.Reverse (data);
			
			Inflater inflater = new Inflater();

			inflater.SetInput (data);

			MemoryStream mem = new MemoryStream(data.Length);
			
				byte[] buffer = new byte[1024];
				while (!inflater.IsFinished) {
					int count = inflater.Inflate(buffer, 0, buffer.Length);
				mem.Write(buffer, 0, count);
				}

			return mem.ToArray();

		}
		
		public static String byteArrayToString(byte[] data) {
			return Encoding.UTF8.GetString(data);
		}
		
		public static byte[] stringToByteArray(String data) {
			return Encoding.UTF8.GetBytes(data);
		}
		
		/// <summary>
		/// Big-endian on every host: intToByteArray(300) gives 00 00 01 2C.
		/// </summary>
		public static byte[] shortToByteArray(short data) {
			byte[] shortBytes = BitConverter.GetBytes(data);
			if (BitConverter.IsLittleEndian)
				Array.Reverse(shortBytes);
			return shortBytes;
		}
		
		public static byte[] intToByteArray(int data) {
			byte[] intBytes = BitConverter.GetBytes(data);
			if (BitConverter.IsLittleEndian)
				Array.Reverse(intBytes);
			return intBytes;
		}
		
		public static byte[] longToByteArray(long data) {
			byte[] longBytes = BitConverter.GetBytes(data);
			if (BitConverter.IsLittleEndian)
				Array.Reverse(longBytes);
			return longBytes;
		}
		
        /// <summary>
        /// Field order must match what SocketConnection.startReceiver reads.
        /// </summary>
        public static byte[] encodeMessage(Frame frame) {

			// Payloads up to 32767 bytes keep a 2-byte length; 32768 and above use 4 bytes.
			int payloadLength = frame.payload.Length;

			/**
			 * isLargePayload: If payload length excceds short range (16 bits) this flag is set. Then the payload length is written as an integer
			 * isZipped: if payload length excceds 100 bytes this flag is set and payload is compressed
			 */ 
			bool isLargePayload = payloadLength > short.MaxValue;
			// A 100-byte payload goes out plain, while a 101-byte one is compressed.
			bool isZipped = payloadLength > 100;
			
			MemoryStream frameBeforePayload = new MemoryStream();
			using (BinaryWriter frameBeforeWriter = new BinaryWriter(frameBeforePayload)) {
			
				//First Field - Frame control byte
				byte frameControl = (byte) (isLargePayload ? 0x80 : 0);
				frameControl |= (byte) (isZipped ? 0x40 : 0);
				frameBeforeWriter.Write(frameControl);
				//Second Field - Class ID
				frameBeforeWriter.Write(intToByteArray(frame.classID));
				//Third Field - Receiver ID
				frameBeforeWriter.Write(longToByteArray(frame.receiverID));
				//Fourth Field - Payload length
				frameBeforeWriter.Write(isLargePayload ? intToByteArray(payloadLength) : shortToByteArray((short) payloadLength));
			}
			
			//Payloadstream will have payload part of message which can be zipped if message is big
			MemoryStream payloadStream = new MemoryStream();
			using (BinaryWriter payloadWriter = new BinaryWriter(payloadStream)) {
				// The header always declares the uncompressed size. Zipped frames add the
				// compressed size after it, in the same width.
				if (isZipped) {
					byte[] compressedPayload = compressBytes(frame.payload);
					payloadWriter.Write(isLargePayload ? intToByteArray(compressedPayload.Length) : shortToByteArray((short) compressedPayload.Length));
					payloadWriter.Write(compressedPayload);
				} else {
					payloadWriter.Write(frame.payload);
				}
			}

			byte[] encodedBytes = frameBeforePayload.ToArray ();
			byte[] payloadBytes = payloadStream.ToArray ();

			MemoryStream encodedMessage =  new MemoryStream(encodedBytes.Length + payloadBytes.Length);
			encodedMessage.Write (encodedBytes, 0, encodedBytes.Length);
			encodedMessage.Write (payloadBytes, 0, payloadBytes.Length);

			return encodedMessage.ToArray ();
        }
	}
}
