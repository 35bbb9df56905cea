/*
 * Stores origin and destination path pairs for a base Android manifest and a Google Play manifest,
 * kept in an asset reached through a lazily loaded static Instance.
 */
using UnityEngine;

public class SwitcherSettings : ScriptableObject
{
	[Header("Base Android Manifest.")]
	public string originPath;
	public string destinationAmazonPath;
	public string destinationGooglePath;

	[Header("GooglePlay Android Manifest.")]
	public string originPathGoogle;
	public string destinationAmazonPathGoogle;
	public string destinationGooglePathGoogle;

	#region Singleton.
	static private SwitcherSettings instance;

	static public SwitcherSettings Instance
	{
		get
		{
			// The load runs only while the cached reference is null, so later calls return the
			// same object.
			if (instance == null)
			{
				instance = AdNetworkSettingsHelper.GetResourceInstance<SwitcherSettings>("_FPSProject/Scripts/AmazonSwitch", "Resources", "SwitcherSettings", "asset");
			}
			return instance;
		}
	}
	#endregion
}
