/*
 * Holds the AppLovin SDK key and per-placement zone IDs in a settings asset. The asset is loaded
 * on the first read of Instance and then reused from the static field.
 */
using UnityEngine;

public class AppLovinSettings : ScriptableObject {
	private static AppLovinSettings instance;
	public static AppLovinSettings Instance {
		get {
			if (instance == null) {
				// Substitute the path and name as needed.
				instance = AdNetworkSettingsHelper.GetResourceInstance<AppLovinSettings>(
						"_FPSProject/Scripts/Advertisements", "Resources", "AppLovinSettings", "asset");
			}
			return instance;
		}
	}
	public string SDKKey = "YOUR_APPLOVIN_SDK_KEY";
	[HideInInspector]
	public ZoneIDs zoneID;
	public string[] GetZoneIDs(){ return zoneID.GetAll();}
	[System.Serializable]
	public struct ZoneIDs {
		public string Ad1Launch;
		public string Ad2FreeGame;
		public string Ad3MoreGame;
		public string Ad4Trailers;
		public string Ad5Death;
		public string Ad6Powerup;
		/// <summary>
		/// Maps index 0 to 5 onto the six placement fields in declaration order. Any other index
		/// returns null.
		/// </summary>
		public string this[int i] {
			get {
				switch (i) {
				case 0:	return Ad1Launch;
				case 1:	return Ad2FreeGame;
				case 2:	return Ad3MoreGame;
				case 3:	return Ad4Trailers;
				case 4:	return Ad5Death;
				case 5:	return Ad6Powerup;
				default:	return null;
				}
			}
		}
		/// <summary>
		/// Builds a new array on every call, holding Ad1Launch through Ad6Powerup in that order.
		/// </summary>
		public string[] GetAll () {
			return new string[] {Ad1Launch, Ad2FreeGame, Ad3MoreGame, Ad4Trailers, Ad5Death, Ad6Powerup};
		}
	}
}
