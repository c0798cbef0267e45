/*
 * Checks LocalStorageUtility values and configs per data folder, UserData's sign-in flags, and the
 * device details filled in on a desktop.
 */
using CommonLibrary;
using Xunit;

namespace Tests {
	public class StoredDataTests {
		[Fact]
		public void valuesAndConfigsAreKeptInTheDataFolder() {
			string folder = TestSupport.useCleanDataFolder();
			LocalStorageUtility.storeLocally("name", "qa.tester");
			LocalStorageUtility.storeLocally(LocalStorageUtility.PLAYER_TURN_COUNT, 7);
			LocalStorageUtility.storeLocally("ratio", 0.25f);
			LocalStorageUtility.storeLocally(LocalStorageUtility.SOUND_PREF_VALUE, true);
			LocalStorageUtility.saveConfig(LocalStorageUtility.CONFIG_GROUP, "{\"lobby\":1}");

			// another data folder holds nothing of it
			TestSupport.useCleanDataFolder();
			Assert.False(LocalStorageUtility.hasEntry("name"));

			// Values come back once PLAYER_DATA_DIR names the first folder again, so the storage
			// must locate its folder after the switch and not keep the earlier one.
			System.Environment.SetEnvironmentVariable("PLAYER_DATA_DIR", folder);
			Assert.Equal("qa.tester", LocalStorageUtility.getStringValue("name"));
			Assert.Equal(7, LocalStorageUtility.getIntValue(LocalStorageUtility.PLAYER_TURN_COUNT));
			Assert.True(LocalStorageUtility.hasEntry("ratio"));
			Assert.True(LocalStorageUtility.getBooleanValue(LocalStorageUtility.SOUND_PREF_VALUE));
			Assert.Equal("{\"lobby\":1}", LocalStorageUtility.getConfig(LocalStorageUtility.CONFIG_GROUP));

			LocalStorageUtility.clearData("name");
			LocalStorageUtility.clearConfig(LocalStorageUtility.CONFIG_GROUP);
			// After clearing, and for keys never stored, reads give empty text, 0 or false instead
			// of failing.
			Assert.False(LocalStorageUtility.hasEntry("name"));
			Assert.Equal("", LocalStorageUtility.getConfig(LocalStorageUtility.CONFIG_GROUP));
			Assert.Equal(0, LocalStorageUtility.getIntValue("missing"));
			Assert.False(LocalStorageUtility.getBooleanValue("missing"));
		}

		[Fact]
		public void userDataSignsInAndOut() {
			UserData user = UserData.Instance;
			user.clearData();
			Assert.False(user.isLoggedIn);
			Assert.False(user.isFBLogin);

			// playerID, email, or a Facebook ID of 1001 each make isLoggedIn true on their own;
			// clearData between steps keeps each check to a single field.
			user.playerID = 1001;
			Assert.True(user.isLoggedIn);
			user.clearData();
			user.email = "qa.tester@example.com";
			Assert.True(user.isLoggedIn);
			user.clearData();
			// A Facebook ID of 1000 does not count as a Facebook login, while 1001 does.
			user.appScopedFbUserID = 1000;
			Assert.False(user.isFBLogin);
			user.appScopedFbUserID = 1001;
			Assert.True(user.isFBLogin);
			Assert.True(user.isLoggedIn);

			user.clearData();
			Assert.False(user.isLoggedIn);
			Assert.False(user.isFBLogin);
		}

		[Fact]
		public void deviceDetailsOnDesktop() {
			InfoFromDevice.setDeviceDetails();
			Assert.Equal("Desktop", DeviceData.Instance.platform);
			Assert.Equal("10", DeviceData.Instance.deviceIDType);
			// deviceID must be the first 20 characters of SystemInfo.deviceUniqueIdentifier, since
			// StartsWith takes the expected prefix first.
			Assert.Equal(20, DeviceData.Instance.deviceID.Length);
			Assert.StartsWith(DeviceData.Instance.deviceID, UnityEngine.SystemInfo.deviceUniqueIdentifier);
		}
	}
}
