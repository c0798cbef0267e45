using System.Timers;

namespace CommonLibrary {
	/// <summary>
	/// Heartbeat monitor: each timer tick records whether the server answered since the previous
	/// tick and grades the last responseCount ticks.
	/// </summary>
	public class ConnectionChecker {
		private static ConnectionChecker instance = new ConnectionChecker();
		
		private short responseCount = 5;
		private bool[] pingList;
		private bool runningDisconnectionCheker = false;
		private Frame heartbeatRequest = null;
		private bool gotResponseFromServer = false;
		private Timer checkTimer = null;

		private ConnectionChecker() {
			instance = this;
			pingList = new bool[responseCount];
			checkTimer = new Timer();
			// Runs on a timer thread. The flag is cleared after being recorded, so the next tick
			// only counts answers that arrive after this heartbeat.
			checkTimer.Elapsed += new ElapsedEventHandler((sender, e) => {
				setPingList ();
				gotResponseFromServer = false;
				checkConnectionType ();
			});
			checkTimer.Stop ();
		}

		public static ConnectionChecker Instance {
			get {
				return instance;
			}
		}

		/// <summary>
		/// use this method to clear instance of ConnectionChecker class
		/// </summary>
		public static void clearInstance() {
			instance.stopInternetChecker ();
			instance = null;
		}

		/// <summary>
		/// Set InterVal (time to send heartBeat) , ResponseCount (number of heartbeat response to check for disconection) 
		/// and heartbeat request which need to be send and echo from the server
		/// </summary>
		public void initialize(short intervalInMiliSeconds, short responseCount, Frame heartBeatData) {
			// Interval and history length can only change while stopped.
			if (runningDisconnectionCheker) {
				// Can't set heartbeast parameter while DisConnectionChecher is Running. first stop it.
				return;
			}
			this.responseCount = responseCount;
			// responseCount must be at least 1, because setPingList writes index responseCount -
			// 1.
			pingList = new bool[responseCount];
			resetHeartbeat ();
			checkTimer.Interval = intervalInMiliSeconds;
			heartbeatRequest = heartBeatData;	
		}

		public void startInternetChecker() {
			if (runningDisconnectionCheker) {
				//Already Running. No need to start again.
				return; 
			}
			runningDisconnectionCheker = true;
			checkTimer.Start ();
		}
		
		public void stopInternetChecker() {
			resetHeartbeat ();
			runningDisconnectionCheker = false;
			if (checkTimer != null) {
				checkTimer.Stop ();
			}
		}

		public void gotResponse() {
			gotResponseFromServer = true;
		}

		/// <summary>
		/// Shifts the history left so the newest result sits in the last slot, which
		/// SignalStrengthLogic reads as the lowest bit.
		/// </summary>
		private void setPingList () {
			int pingListSize = responseCount - 1;
			for (int i = 0; i < pingListSize; i ++)
				pingList [i] = pingList [i + 1]; 
			pingList [pingListSize] = gotResponseFromServer;

			if (!gotResponseFromServer) {
				SocketConnection.Instance.sendSocketConnectionStatus(SocketData.SocketStatus.CHECK_CONNECTION);
			}
		}

		private void checkConnectionType() {
			SignalStrengthLogic.SignalStrengthStates state = SignalStrengthLogic.getSignalStrength(pingList);
			SocketConnection.Instance.setSignalStrength(state);
			
			if (state == SignalStrengthLogic.SignalStrengthStates.DISCONNECTED) {
				SocketConnection.Instance.connectionLost();
			} else {
				// The next heartbeat goes out only while the link is not graded DISCONNECTED.
				SocketConnection.Instance.sendMessage(heartbeatRequest);
			}
		}
		
		private void resetHeartbeat() {
			gotResponseFromServer = false;

			// Filling with true makes a fresh start grade as GOOD, so one missed reply gives
			// MODERATE rather than dropping the link.
			if (pingList != null) {
				for (int i = 0, iLen = pingList.Length; i < iLen; i ++)
					pingList[i] = true;
			}
		}
	}
}
