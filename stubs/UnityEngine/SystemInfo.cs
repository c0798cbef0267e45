// Stand-in for Unity's SystemInfo: this machine's model, operating system and a stable id.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine {
	public static class SystemInfo {
		/// <summary>
		/// Gives host name and architecture, where Unity gives the hardware model.
		/// </summary>
		public static string deviceModel { get { return Environment.MachineName + " (" + RuntimeInformation.OSArchitecture + ")"; } }

		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

		public static string deviceUniqueIdentifier {
			get {
				string machineId = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
				return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(machineId + Environment.MachineName))).ToLowerInvariant();
			}
		}
	}
}
