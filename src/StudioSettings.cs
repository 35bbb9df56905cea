/*
 * Settings asset naming the publishing studio (splash logo, privacy text, feedback e-mail). It is
 * loaded on the first read of Instance and then cached.
 */
using UnityEngine;

public class StudioSettings : ScriptableObject
{
	private static StudioSettings instance;

	public static StudioSettings Instance
	{
		get
		{
			if (instance == null)
			{
				instance = AdNetworkSettingsHelper.GetResourceInstance<StudioSettings>(
					"_FPSProject/Scripts/Advertisements", "Resources", "StudioSettings", "asset");
			}
			return instance;
		}
	}

	public Studio studio;
	[SerializeField] private string studioName;
	[SerializeField] private string email;
	[SerializeField] private string contactEmail;

	public string Name
	{
		get { return studioName; }
	}

	public string Email
	{
		get { return email; }
	}

	public string ContactEmail
	{
		get { return contactEmail; }
	}

	public enum Studio
	{
		TopGame,
		FreeGame,
		IxviNex,
		SurvivalGame
	}
}
