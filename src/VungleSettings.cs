/*
 * Holds per-platform app identifiers in an asset, loaded through AdNetworkSettingsHelper on first
 * access to Instance.
 */
using UnityEngine;

public class VungleSettings : ScriptableObject 
{
	public string androidAppId;
	public string iosAppId;
	public string windowsAppId;
	
	#region Singleton.
	static private VungleSettings instance;

	static public VungleSettings Instance
	{
		get
		{
			// Loaded once, then the cached reference is returned.
			if(instance == null)
			{
				instance = AdNetworkSettingsHelper.GetResourceInstance<VungleSettings>("_FPSProject/Scripts/Advertisements", "Resources", "VungleSettings", "asset");
			}
			return instance;
		}
	}
	#endregion
}
