/*
 * Wraps Google Mobile Ads interstitial and rewarded video ads behind static methods. At load,
 * Initialize builds both ads from AdmobSettings, subscribes the handlers and starts loading.
 * PlayAd maps a placement name to a zone ID through AdCentral and AdmobSettings. If the chosen ad
 * is loaded it is shown; otherwise a new load is requested and PlayAd returns false. Opening
 * handlers pause the game, and closing handlers resume it and request the next ad, so every closed
 * ad is followed by a fresh load.
 */
using System;

using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;


public static class AdmobAdNetwork
{
    #region AdMob

    static AdmobSettings settings;

    static InterstitialAd interstitial;
    static RewardBasedVideoAd rewarded;
    static AdRequest requestInterstitial;
    static AdRequest requestRewarded;

    /// <summary>
    /// RuntimeInitializeOnLoadMethod makes Unity call this once, after the first scene loads, so
    /// loading starts before any PlayAd call.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void Initialize()
    {
        settings = AdmobSettings.Instance;
        // RewardBasedVideoAd is one shared instance, so its handlers are added only here. Later it
        // is reloaded, never rebuilt.
        rewarded = RewardBasedVideoAd.Instance;
        requestRewarded = new AdRequest.Builder().Build();
        rewarded.OnAdLoaded += onAdRewardedLoaded;
        rewarded.OnAdOpening += onAdRewardedOpeningCallback;
        rewarded.OnAdClosed += onAdRewardedClosedCallback;
        rewarded.OnAdFailedToLoad += onAdRewardFailed;

        // The interstitial is built for the ad unit ID from settings. After it closes, or after a
        // show attempt finds it not loaded, it is replaced by a new object rather than reloaded.
        interstitial = new InterstitialAd(settings.interstitialAd);
        requestInterstitial = new AdRequest.Builder().Build();

        SetInterstitialCallbacks(interstitial);

        rewarded.LoadAd(requestRewarded, settings.rewardedAd);
        interstitial.LoadAd(requestInterstitial);
    }

    //I always prefer to have a method rather than lambdas when subscribing to an event because using lambdas can leak memory and hard to unsibscribe from the event
    static void SetInterstitialCallbacks(InterstitialAd ad)
    {
        ad.OnAdClosed += onAdClosedCallback;
        ad.OnAdOpening += onAdOpeningCallback;
        ad.OnAdLoaded += onAdInterstitialLoaded;
        ad.OnAdFailedToLoad += onAdInterstitialFailed;
    }

    private static void onAdRewardFailed(object sender, System.EventArgs e)
    {
        
    }

    private static void onAdInterstitialFailed(object sender, EventArgs e)
    {
        
    }

    private static void onAdInterstitialLoaded(object sender, EventArgs e)
    {
        Debug.LogFormat("--- Admob Ad interstitial loaded ---");
    }

    private static void onAdRewardedLoaded(object sender, EventArgs e)
    {
        Debug.LogFormat("--- Admob Ad rewarded loaded ---");
    }

    /// <summary>
    /// Resumes the game that the opening handler paused, then loads the next rewarded video on the
    /// same shared instance with a fresh request.
    /// </summary>
    private static void onAdRewardedClosedCallback(object sender, EventArgs e)
    {
        Debug.LogFormat("--- Admob Ad closing ---");
        GamePauseTool.ResumeTheGame();

        requestRewarded = new AdRequest.Builder().Build();
        rewarded.LoadAd(requestRewarded, settings.rewardedAd);
    }

    private static void onAdRewardedOpeningCallback(object sender, System.EventArgs e)
    {
        Debug.LogFormat("--- Admob Ad opening ---");
        GamePauseTool.PauseTheGame();
    }

    /// <summary>
    /// A new interstitial with its own handlers replaces the one just shown and starts loading, so
    /// a later PlayNormalAd can find it ready.
    /// </summary>
    private static void onAdClosedCallback(object sender, EventArgs e)
    {
        Debug.LogFormat("--- Admob Ad closing ---");
        GamePauseTool.ResumeTheGame();

        interstitial = new InterstitialAd(settings.interstitialAd);
        requestInterstitial = new AdRequest.Builder().Build();

        SetInterstitialCallbacks(interstitial);

        interstitial.LoadAd(requestInterstitial);
    }

    private static void onAdOpeningCallback(object sender, EventArgs e)
    {
        Debug.LogFormat("--- Admob Ad opening ---"); 
        GamePauseTool.PauseTheGame();
    }

    /// <summary>
    /// The zone ID acts only as a gate. An index with no zone, such as -1 or anything above 5,
    /// makes GetZoneID return null, and nothing is shown. An empty zone string is not null, so it
    /// passes.
    /// </summary>
    public static bool PlayAd(string placementName, bool isIncentivized)
    {
        int iPlacement = AdCentral.IndexOfAdPlacement(placementName);
        string zoneID = GetZoneID(iPlacement);
        if (zoneID == null)
        {
            Debug.LogErrorFormat("Unknown ad placement \"{0}\"; Unity Ads doesn't know what to show.", placementName);
            return false;
        }
        else
        {
            if (isIncentivized)
                if (PlayRewardedAd(zoneID)) { return true; }
                else { return false; }
            else
                if (PlayNormalAd(zoneID)) { return true; }
                else { return false; }
        }
    }
    
    /// <summary>
    /// Returns true only when a loaded interstitial was shown. Otherwise it returns false after
    /// starting a load of a replacement, so a later call can succeed.
    /// </summary>
    public static bool PlayNormalAd(string zoneID)
    {
        Debug.LogFormat("AdNetwork called: <color=blue>interstitial</color>,<color=red>AdMob</color>");

        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            Debug.LogFormat("<color=green>AdMob Ad played</color>");
            return true;
        }
        else
        {
            // Rebuilding here also covers an interstitial whose load failed, because
            // onAdInterstitialFailed requests nothing.
            interstitial = new InterstitialAd(settings.interstitialAd);
            requestInterstitial = new AdRequest.Builder().Build();

            SetInterstitialCallbacks(interstitial);

            interstitial.LoadAd(requestInterstitial);
            Debug.LogFormat("<color=red>AdMob Ad Fail</color>");
            return false;
        }
    }

    public static bool PlayRewardedAd(string zoneID)
    {
        Debug.LogFormat("AdNetwork called: <color=blue>rewarded</color>,<color=red>AdMob</color>");

        // rewarded is assigned in Initialize, so this branch applies only when the call comes
        // before that has run.
        if (rewarded == null)
        {
            Debug.LogFormat("<color=red>AdMob rewarded Ad placement NULL</color>");
            return false;
        }
        else if (rewarded.IsLoaded())
        {
            rewarded.Show();
            Debug.LogFormat("<color=green>AdMob rewarded Ad played</color>");
            return true;
        }
        else
        {
            // A miss requests another rewarded video and returns false at once; this call does not
            // wait for the load.
            requestRewarded = new AdRequest.Builder().Build();
            rewarded.LoadAd(requestRewarded, settings.rewardedAd);
            Debug.LogFormat("<color=red>AdMob Ad Fail</color>");
            return false;
        }
    }


    #endregion

    //takes the zoneID from every ad placement
    public static string GetZoneID(int index)
    {
        // The ZoneIDs indexer returns null for any index outside 0 to 5 instead of throwing, and
        // PlayAd relies on that null.
        return AdmobSettings.Instance.zoneID[index];
    }
}
