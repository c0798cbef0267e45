/*
 * Fills the DeviceData singleton from Unity's SystemInfo and the runtime platform, picking a
 * platform name and numeric ID type (Android 1, iOS 9, otherwise 10 with the ID cut to 20
 * characters), then asks Unity for the advertising ID, which arrives later.
 */
using UnityEngine;

namespace CommonLibrary {

	public class InfoFromDevice {

		public static void setDeviceDetails() {
			DeviceData deviceData = DeviceData.Instance;
			
			deviceData.model = SystemInfo.deviceModel;
			deviceData.osVersion = SystemInfo.operatingSystem;
			deviceData.manufacturer = SystemInfo.deviceModel;

			deviceData.deviceID = SystemInfo.deviceUniqueIdentifier;

			string platform;
			int deviceIDType = 1;

			switch (Application.platform) {
			case RuntimePlatform.Android:
				platform = "Android";
				break;
			case RuntimePlatform.IPhonePlayer:
				platform = "iOS";
				deviceIDType = 9;
				break;
			default:
				platform = "Desktop";
				deviceIDType = 10;
				deviceData.deviceID = deviceData.deviceID.Substring (0, 20);
				break;
			}
			
			deviceData.platform = platform;
			deviceData.deviceIDType = "" + deviceIDType;

			Application.RequestAdvertisingIdentifierAsync(adIdReceived);



		}

		/// <summary>
		/// Stores the ID only when no error text came back; otherwise adID keeps its previous
		/// value.
		/// </summary>
		private static void adIdReceived(string adId, bool trackingEnabled, string errorMsg) {
			if (errorMsg == null || errorMsg.Length == 0) {
				DeviceData.Instance.adID = adId;
				return;
			}

		}
	}
}
