/*
 * Drives AppLovin interstitial and rewarded ads through static calls. At load it reads the SDK key
 * from AppLovinSettings, starts the SDK and preloads both ad types. It also creates a persistent
 * GameObject whose AppLovinCallBackMethods component receives plugin events by the object's name.
 * PlayAd looks up the placement's zone ID and shows the matching ad if it is ready; otherwise it
 * starts a load and returns false.
 */
using System;

using UnityEngine;


public static class AppLovinAdNetwork {
    //This is our sdk key, we link it to the client.
    public static string SDKKey = "YOUR_APPLOVIN_SDK_KEY";

    //We initialize the settings

    [RuntimeInitializeOnLoadMethod]
    static void Initialize()
    {
        AppLovinSettings settings = AppLovinSettings.Instance;

        // With an empty key, setup stops here: nothing is preloaded and no callback object exists,
        // so later Play calls find no ad ready and only start loads.
        if (settings.SDKKey == string.Empty)
        {
            Debug.LogWarning("Please input AppLovin SDK key to the ApplovinLoader gameobject.");
            return;
        }
        Debug.LogFormat("<Color=Blue>Initializing AppLovin</color>");
        AppLovin.SetSdkKey(settings.SDKKey);
        AppLovin.InitializeSdk();
        AppLovin.PreloadInterstitial();
        AppLovin.LoadRewardedInterstitial();

        // The object's name is what SetUnityAdListener receives, so it is set before that call.
        // DontDestroyOnLoad keeps the receiver alive across scene changes.
        GameObject appLovin = new GameObject();
        appLovin.name = "appLovinCallback";
        appLovin.AddComponent<AppLovinCallBackMethods>();
        UnityEngine.Object.DontDestroyOnLoad(appLovin);
        AppLovin.SetUnityAdListener(appLovin.name);

    }

    /*This method select the correct ad, so it works with any kind of ad.
     * Fistly, gets the index of the needed ad placement.
     * Then, gets its zoneid, if there's no zone id, then its not safe to play an AD, so it exits.
     * If so, then it check if this ad placement is incentivzed, if so, selects rewarded ad. If not, it selects the normal ad type.
    */
    public static bool PlayAd(string placementName, bool isIncentivized)
    {
        int iPlacement = AdCentral.IndexOfAdPlacement(placementName);
        string zoneID = GetZoneID(iPlacement);
        if (zoneID == null)
        {
            Debug.LogErrorFormat("Unknown ad placement \"{0}\"; AppLovin Ads doesn't know what to show.", placementName);
            return false;
        }
        else
        {
            // This is the only branch between the two ad types; each show method then returns the
            // outcome of its own readiness check.
            if (isIncentivized)
                if (PlayRewardedAd(zoneID)) { return true; }
                else { return false; }
            else
                if (PlayNormalAd(zoneID)) { return true; }
                else { return false; }
        }
    }
    
    /*This method play the normal ad, and debug if the ad is playing or there's any problem.
     if so, it will preload to start next interstitial format
     */
    public static bool PlayNormalAd(string zoneID)
    {
        Debug.LogFormat("AdNetwork called: <color=blue>interstitial</color>,<color=red>AppLovin</color>");
        Debug.Log("Applovin conection:" + AppLovin.getDefaultPlugin());
        // A miss only starts a preload and fails this call; a later call can show the ad once
        // AppLovin has it loaded.
        if (!AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.PreloadInterstitial();
            Debug.Log("-------------------------Preload AppLovin Interstitial.");
            Debug.LogFormat("<color=red>AppLovin preloading</color>");
            Debug.LogFormat("<color=red>Applovin Ad Fail</color>");
            return false;
        }
        else
        {
            // The next interstitial is preloaded by the HIDDENINTER handler in
            // AppLovinCallBackMethods when this ad closes, not here.
            AppLovin.ShowInterstitial();
            Debug.Log("-------------------------Show AppLovin Interstitial.");
            Debug.LogFormat("<color=blue>AppLovin Showed</color>");
            return true;
        }
        
    }

    /* this part is different from the interstitial. Just a little, but enough for star making problem.
     cause for the rewarded states, we have to put the load instead of the preload
     and then we check in the if with IsIncentInterstitialReady instead of the "hasloaded"*/

    public static bool PlayRewardedAd(string zoneID)
    {
        Debug.LogFormat("AdNetwork called: <color=blue>Rewarded</color>,<color=red>AppLovin</color>");
        Debug.Log("Applovin conection:" + AppLovin.getDefaultPlugin());
        // A miss starts LoadRewardedInterstitial and fails this call. After a successful show, the
        // HIDDENREWARDED handler loads the next one.
        if (!AppLovin.IsIncentInterstitialReady())
        {
            AppLovin.LoadRewardedInterstitial();
            Debug.Log("-------------------------Preload AppLovin Rewarded.");
            Debug.LogFormat("<color=red>AppLovin preloading</color>");
            Debug.LogFormat("<color=red>Applovin Ad Fail</color>");
            return false;
        }
        else
        {
            AppLovin.ShowRewardedInterstitial();
            Debug.Log("-------------------------Show AppLovin Rewarded.");
            Debug.LogFormat("<color=blue>AppLovin Showed</color>");
            return true;
        }
    }

    /// <summary>
    /// Checking the index is left to AppLovinSettings.zoneID; a null result makes PlayAd log an
    /// error and return false.
    /// </summary>
    public static string GetZoneID(int index)
    {
        AppLovinSettings settings = AppLovinSettings.Instance;
        return settings.zoneID[index];
    }


}
