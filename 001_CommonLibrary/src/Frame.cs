/*
 * Carries one message: class ID, receiver ID, an optional name and the raw payload bytes. It is
 * used both for frames sent through SocketConnection and for frames handed to its MessageReceiver,
 * which get an empty name. The payload array is kept as passed in, and message decodes it as UTF-8
 * text.
 */
using System;

namespace CommonLibrary {
	public class Frame {
		private DateTime receivedTime;

		private int _classID = 0;
		private long _receiverID = 0;
		private string _messageName = "";
		private byte[] _payload = null;
		
		private bool receivedTimeSet = false;
		
		public Frame(int classID, long receiverID, byte[] payload) {
			this._classID = classID;
			this._receiverID = receiverID;
			this._messageName = "";
			this._payload = payload;
		}

		public Frame(int classID, long receiverID, string messageName, byte[] payload) {
			this._classID = classID;
			this._receiverID = receiverID;
			this._messageName = messageName;
			this._payload = payload;
		}

		public int classID {
			get { return _classID; }
		}
		
		public long receiverID {
			get { return _receiverID; } 
		}
		
		public string messageName {
			get { return _messageName; }
			set { _messageName = value; }
		}
		
		public byte[] payload {
			get { return _payload; } 
		}
		
		public string message {
			get { return SocketUtil.byteArrayToString(_payload); } 
		}
		
		public void setReceivedTime() {
			receivedTimeSet = true;
			receivedTime = DateTime.Now;
		}
		
		/// <summary>
		/// Milliseconds since setReceivedTime was called, or 0 if it never was; for example, a call
		/// made 250 ms earlier gives 250.
		/// </summary>
		public long receivedTimeDiff {
			get  {
				if (!receivedTimeSet) {
					return 0;
				}
				try {
					return (long) (DateTime.Now - receivedTime).TotalMilliseconds;
				} catch (Exception e) {
					CommonUtility.warningLog = "Frame : receivedTimeDiff() : " + e.Message;
				}
				return 0;
			}
		}
	}
}
