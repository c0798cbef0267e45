/*
 * Maps a window of heartbeat results to a signal level. It reads the flags as a binary number,
 * with the first element as the highest bit, and uses that number as an index into a 32-entry
 * table. ConnectionChecker passes its ping window here on every timer tick.
 */
using System;

namespace CommonLibrary {
	public class SignalStrengthLogic {

		public enum SignalStrengthStates {
			DISCONNECTED = 0,
			POOR = 1,
			MODERATE = 2,
			GOOD = 3
		}
		
		private const string CLASSNAME = "SignalStrengthLogic";
		
		/// <summary>
		/// Indexed by that number for a five-flag window, 0 to 31: no replies gives DISCONNECTED,
		/// and all five gives GOOD at index 31.
		/// </summary>
		private static readonly SignalStrengthStates[] STRENGTH_LOGIC = {
			SignalStrengthStates.DISCONNECTED, // 0 null
			SignalStrengthStates.POOR, // 1 
			SignalStrengthStates.POOR, // 2 
			SignalStrengthStates.MODERATE, // 3 
			SignalStrengthStates.POOR, // 4 
			SignalStrengthStates.MODERATE, // 5
			SignalStrengthStates.POOR, // 6
			SignalStrengthStates.MODERATE, // 7
			SignalStrengthStates.POOR, // 8
			SignalStrengthStates.MODERATE, // 9
			SignalStrengthStates.POOR, // 10
			SignalStrengthStates.MODERATE, // 11
			SignalStrengthStates.POOR, // 12
			SignalStrengthStates.MODERATE, // 13
			SignalStrengthStates.MODERATE, // 14 

			SignalStrengthStates.GOOD, // 15
			SignalStrengthStates.POOR, // 16 
			SignalStrengthStates.POOR, // 17 
			SignalStrengthStates.POOR, // 18
			SignalStrengthStates.MODERATE, // 19 
			SignalStrengthStates.POOR, // 20
			SignalStrengthStates.MODERATE, // 21
			SignalStrengthStates.MODERATE, // 22
			SignalStrengthStates.GOOD, // 23

			SignalStrengthStates.POOR, // 24
			SignalStrengthStates.MODERATE, // 25
			SignalStrengthStates.MODERATE, // 26
			SignalStrengthStates.GOOD, // 27
			SignalStrengthStates.MODERATE, // 28
			SignalStrengthStates.GOOD, // 29
			SignalStrengthStates.MODERATE, // 30
			SignalStrengthStates.GOOD
		};

		public static SignalStrengthStates getSignalStrength(bool[] pingList) {
			int signalState = 0;
			String pingBits = "";
			// Example: [true, true, true, false, true] gives 16+8+4+1 = 29, which is GOOD; [false,
			// false, false, false, true] gives 1, which is POOR.
			for (int i = pingList.Length-1, power = 0; i >= 0; i --, power ++) {
				if (pingList[i])
					signalState += (int)Math.Pow (2, power);
				pingBits += " " + Convert.ToInt32(pingList[i]);
			}
			// A window longer than five flags can exceed 31, and it then falls back to index 0,
			// DISCONNECTED.
			if (!(signalState < STRENGTH_LOGIC.Length))
				signalState = 0;
			SignalStrengthStates state = STRENGTH_LOGIC [signalState];
			if (CommonUtility.SHOW_SIGNAL_LOGS) CommonUtility.debugLog = "SignalStrengthLogic : Current State = " + state + " :" + pingBits;
			return state;
		}
	}
}
