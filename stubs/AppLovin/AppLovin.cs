// Stand-in for the AppLovin Unity plugin: ads load at once, show as a printed line, and send their events to the listener GameObject.
using UnityEngine;

/// <summary>
/// Events reach the listener inside each call: Show sends DISPLAYED then HIDDEN before returning,
/// where the real plugin sends them later, as the ad opens and closes.
/// </summary>
public class AppLovin
{
	private static readonly AppLovin _plugin = new AppLovin();
	private static string _sdkKey;
	private static string _listenerName;
	private static bool _interstitialLoaded;
	private static bool _rewardedLoaded;

	private AppLovin()
	{
	}

	public static AppLovin getDefaultPlugin()
	{
		return _plugin;
	}

	public static void SetSdkKey(string sdkKey)
	{
		_sdkKey = sdkKey;
	}

	public static void InitializeSdk()
	{
		Debug.Log("[Ads] AppLovin SDK started with key " + _sdkKey);
	}

	public static void SetUnityAdListener(string gameObjectName)
	{
		_listenerName = gameObjectName;
	}

	public static void PreloadInterstitial()
	{
		_interstitialLoaded = true;
		SendEvent("LOADEDINTER");
	}

	public static bool HasPreloadedInterstitial()
	{
		return _interstitialLoaded;
	}

	public static void ShowInterstitial()
	{
		if (!_interstitialLoaded)
		{
			return;
		}
		_interstitialLoaded = false;
		Debug.Log("[Ads] AppLovin interstitial shown");
		SendEvent("DISPLAYEDINTER");
		SendEvent("HIDDENINTER");
	}

	public static void LoadRewardedInterstitial()
	{
		_rewardedLoaded = true;
		SendEvent("LOADEDREWARDED");
	}

	public static bool IsIncentInterstitialReady()
	{
		return _rewardedLoaded;
	}

	public static void ShowRewardedInterstitial()
	{
		if (!_rewardedLoaded)
		{
			return;
		}
		_rewardedLoaded = false;
		Debug.Log("[Ads] AppLovin rewarded video shown to the end");
		SendEvent("DISPLAYEDREWARDED");
		SendEvent("HIDDENREWARDED");
	}

	private static void SendEvent(string ev)
	{
		if (_listenerName == null)
		{
			return;
		}
		GameObject listener = GameObject.Find(_listenerName);
		if (listener != null)
		{
			listener.SendMessage("onAppLovinEventReceived", ev);
		}
	}
}
