using System;
using System.Text;

namespace CommonLibrary {
	/// <summary>
	/// Collects log text in three buffers that callers drain by reading the properties.
	/// </summary>
	public class CommonUtility {

		public static bool SHOW_SIGNAL_LOGS = false;
		 
		private static readonly StringBuilder _debugLog = new StringBuilder();
		private static readonly StringBuilder _errorLog = new StringBuilder();
		private static readonly StringBuilder _warningLog = new StringBuilder();

		/// <summary>
		/// Reading returns everything appended since the previous read and empties the buffer; the
		/// finally clears it after the return value is built.
		/// </summary>
		public static string debugLog {
			get {
				// return debug Log and empty debugLog StringBuilder for next used
				try {
					return _debugLog.ToString ();
				} catch (Exception e) {
					e.ToString ();
				} finally {
					_debugLog.Length = 0;
				}
				return "";
			}
			set {
				// Null and empty strings are dropped; each entry becomes its own line.
				if (value != null && value.Length > 0) {
					_debugLog.AppendLine (value);
				}
			} 
		}

		public static string errorLog {
			get {
				// return error Log and empty errorLog StringBuilder for next used
				try {
					return _errorLog.ToString ();
				} catch (Exception e) {
					e.ToString ();
				} finally {
					_errorLog.Length = 0;
				}
				return "";
			}
			set {
				if (value != null && value.Length > 0) {
					_errorLog.AppendLine ("ERROR : " + value);
				}
			} 
		}

		public static string warningLog {
			get {
				// return warning Log and empty warningLog StringBuilder for next used
				try {
					return _warningLog.ToString ();
				} catch (Exception e) {
					e.ToString ();
				} finally {
					_warningLog.Length = 0;
				}
				return "";
			}
			set {
				if (value != null && value.Length > 0) {
					_warningLog.AppendLine ("WARNING : " + value);
				}
			} 
		}
	}
}
