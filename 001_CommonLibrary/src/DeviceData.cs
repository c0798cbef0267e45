/*
 * Holds one shared set of device details as strings: hardware, platform, identifiers, network,
 * location and advertising ID. InfoFromDevice fills most fields at startup, and the advertising ID
 * arrives later through its callback, so that field can still be empty when read early. ToString
 * writes every field as name:value pairs separated by commas inside braces, with no quoting.
 */
using System.Text;

namespace CommonLibrary {
	public class DeviceData {
		/// <summary>
		/// Created once when the class is first used; the private constructor keeps it the only
		/// instance.
		/// </summary>
		private static readonly DeviceData instance = new DeviceData();
		
		private string _model = "";
		private string _osVersion = "";
		private string _manufacturer = "";
		private string _androidID = "";
		private string _deviceID = "";
		/// <summary>
		/// Starts as "0"; InfoFromDevice sets 1 for Android, 9 for iOS and 10 for any other
		/// platform.
		/// </summary>
		private string _deviceIDType = "0";
		private string _deviceID1 = "";
		private string _deviceIDType1 = "0";
		private string _networkOperator = "";
		private string _platform = "";
		private string _pushToken = "";
		private string _connectionType = "";
		/// <summary>
		/// Coordinates are kept as text and read "0.0" until something sets them.
		/// </summary>
		private string _longitude = "0.0";
		private string _latitude  ="0.0";
		private string _cityName = "";
		private string _adID = "";

		private DeviceData() { }

		public static DeviceData Instance {
			get { return instance; }
		}
		
		public string model {
			get { return _model; }
			set { _model = value; }
		}
		public string osVersion {
			get { return _osVersion; }
			set { _osVersion = value; }
		}
		public string manufacturer {
			get { return _manufacturer; }
			set { _manufacturer = value; }
		}
		public string androidID {
			get { return _androidID; }
			set { _androidID = value; }
		}
		public string deviceID {
			get { return _deviceID; }
			set { _deviceID = value; }
		}
		public string deviceIDType {
			get { return _deviceIDType; }
			set { _deviceIDType = value; }
		}
		public string deviceID1 {
			get { return _deviceID1; }
			set { _deviceID1 = value; }
		}
		public string deviceIDType1 {
			get { return _deviceIDType1; }
			set { _deviceIDType1 = value; }
		}
		public string networkOperator {
			get { return _networkOperator; }
			set { _networkOperator = value; }
		}
		public string platform {
			get { return _platform; }
			set { _platform = value; }
		}
		/// <summary>
		/// Read-only, and nothing in this class assigns the backing field, so it keeps its initial
		/// empty value.
		/// </summary>
		public string pushToken {
			get { return _pushToken; }
		}
		public string connectionType {
			get { return _connectionType; }
			set { _connectionType = value; }
		}
		public string longitude {
			get { return _longitude; }
			set { _longitude = value; }
		}
		public string latitude {
			get { return _latitude; }
			set { _latitude = value; }
		}
		public string cityName {
			get { return _cityName; }
			set { _cityName = value; }
		}

		public string adID {
			get { return _adID; }
			set { _adID = value; }
		}

		/// <summary>
		/// Output looks like {model:X,osVersion:Y, ... ,adID:Z}, with no comma after the last pair.
		/// </summary>
		public override string ToString() {
			StringBuilder deviceData = new StringBuilder ("{");
			deviceData.Append ("model:" + model + ",");
			deviceData.Append ("osVersion:" + osVersion + ",");
			deviceData.Append ("manufacturer:" + manufacturer + ",");
			deviceData.Append ("androidID:" + androidID + ",");
			deviceData.Append ("deviceID:" + deviceID + ",");
			deviceData.Append ("deviceIDType:" + deviceIDType + ",");
			deviceData.Append ("deviceID1:" + deviceID1 + ",");
			deviceData.Append ("deviceIDType1:" + deviceIDType1 + ",");
			deviceData.Append ("networkOperator:" + networkOperator + ",");
			deviceData.Append ("platform:" + platform + ",");
			deviceData.Append ("pushToken:" + pushToken + ",");
			deviceData.Append ("connectionType:" + connectionType + ",");
			deviceData.Append ("longitude:" + longitude + ",");
			deviceData.Append ("latitude:" + latitude + ",");
			deviceData.Append ("cityName:" + cityName + ",");
			deviceData.Append ("adID:" + adID);
			deviceData.Append ("}");
			return deviceData.ToString ();
		}
	}
}
