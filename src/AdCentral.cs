/*
 * The game's ad hub: holds the ad-slot settings (cached file, download or override, else the
 * fallback) and shows a placement through the networks its stack order names, one after another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;

public static class AdCentral
{
	public enum JsonSource
	{
		Downloaded,
		Override
	}

	// In the order of the settings' ZoneIDs.
	private static readonly string[] m_Placements = { "Ad1Launch", "Ad2FreeGame", "Ad3MoreGame", "Ad4Trailers", "Ad5Death", "Ad6Powerup" };
	// Placements whose callers reward the player go down the Cascade slots; the others down the StackPos slots.
	private static readonly string[] m_RewardedPlacements = { "Ad1Launch", "Ad5Death", "Ad6Powerup" };

	/// <summary>
	/// Evaluated from Application.identifier when the class is first used. Because it is a writable
	/// field, startup code such as Scenes.Register can replace it.
	/// </summary>
	public static string AdSettingsUrl = string.Format("https://ads.example/AdSettings/{0}/ad-settings.json", bundleId);

	private static Dictionary<string, string> m_Slots;

	public static string bundleId
	{
		get { return Application.identifier; }
	}

	public static string PersistentAdSettingsPath
	{
		get { return Application.persistentDataPath + "/AdSettings.json"; }
	}

	private static Dictionary<string, string> Slots
	{
		get
		{
			// Filled on first use. The cached file in persistent data is parsed first; if it is
			// missing or gives no slots, the built-in fallback text is parsed instead. Later
			// LoadJsonAdSlots calls replace the result.
			if (m_Slots == null)
			{
				string path = PersistentAdSettingsPath;
				m_Slots = ParseSlots(File.Exists(path) ? File.ReadAllText(path) : null) ?? ParseSlots(AdCentralUtility.Fallback);
			}
			return m_Slots;
		}
	}

	public static int IndexOfAdPlacement(string placementName)
	{
		return Array.IndexOf(m_Placements, placementName);
	}

	public static bool LoadJsonAdSlots(JsonSource source, string json)
	{
		Dictionary<string, string> slots = ParseSlots(json);
		// Text without slots leaves the current settings in place and returns false.
		if (slots == null)
		{
			Debug.LogWarningFormat("Ad slot settings ({0}) not loaded", source);
			return false;
		}

		m_Slots = slots;
		Debug.LogFormat("Ad slot settings ({0}) loaded: {1} slots", source, slots.Count);
		return true;
	}

	public static bool ShowAd(string placementName)
	{
		// Ad5Death is in the rewarded list, so it tries Cascade1, Cascade2 and so on; Ad3MoreGame
		// goes down StackPos1, StackPos2 and so on.
		bool rewarded = Array.IndexOf(m_RewardedPlacements, placementName) >= 0;
		string stack = rewarded ? "Cascade" : "StackPos";
		string network;
		// Counts up from 1 and stops at the first missing number, so with Cascade1 and Cascade3
		// but no Cascade2, only Cascade1 is tried. The first network that reports it showed the ad
		// ends the search.
		for (int i = 1; Slots.TryGetValue(stack + i, out network); i++)
		{
			if (PlayAd(network, placementName, rewarded))
				return true;
		}

		Debug.LogWarningFormat("No ad network showed \"{0}\"", placementName);
		return false;
	}

	private static bool PlayAd(string network, string placementName, bool rewarded)
	{
		// Matched case-insensitively, so AdMob and ADMOB both reach AdmobAdNetwork.
		switch (network.ToLowerInvariant())
		{
			case "admob":
				return AdmobAdNetwork.PlayAd(placementName, rewarded);
			case "applovin":
				return AppLovinAdNetwork.PlayAd(placementName, rewarded);
			case "unity":
				if (!Advertisement.IsReady(placementName))
					return false;

				// The game is paused only after Unity Ads reports the placement ready, and
				// OnUnityAdResult resumes it whatever the result.
				GamePauseTool.PauseTheGame();
				Advertisement.Show(placementName, new ShowOptions { resultCallback = OnUnityAdResult });
				return true;
			default:
				Debug.LogWarningFormat("Ad network \"{0}\" is not in the game", network);
				return false;
		}
	}

	private static void OnUnityAdResult(ShowResult result)
	{
		Debug.LogFormat("Unity Ads result: {0}", result);
		GamePauseTool.ResumeTheGame();
	}

	// Each slot is {"Stack Order": "<network>"}; text without any such slot gives null.
	private static Dictionary<string, string> ParseSlots(string json)
	{
		Dictionary<string, object> root = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
		if (root == null)
			return null;

		Dictionary<string, string> slots = new Dictionary<string, string>();
		foreach (KeyValuePair<string, object> pair in root)
		{
			Dictionary<string, object> slot = pair.Value as Dictionary<string, object>;
			object network;
			// Keys whose value is not an object holding a string Stack Order are skipped.
			if (slot != null && slot.TryGetValue("Stack Order", out network) && network is string)
				slots[pair.Key] = (string)network;
		}
		// Returns null when nothing qualified, which lets the Slots getter fall back to the next
		// source.
		return slots.Count > 0 ? slots : null;
	}
}
