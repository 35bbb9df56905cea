/*
 * Receives AppLovin plugin event strings on the persistent callback object. It pauses the game
 * when an interstitial or rewarded ad is displayed, and resumes it and loads the next ad of that
 * type when the ad is hidden.
 */
using UnityEngine;

public class AppLovinCallBackMethods : MonoBehaviour{

    public void onAppLovinEventReceived(string ev)
    {
        Debug.Log(ev);
        //ev comes from applovinplugin, they are the name of the variables to store the state of the Ads
        if (string.Equals(ev, "LOADEDINTER"))
        {
            Debug.LogFormat("--- AppLovin video interstitial Loaded ---");
        }
        if (string.Equals(ev, "DISPLAYEDINTER"))
        {
            Debug.LogFormat("--- AppLovin video interstitial started ---");
            GamePauseTool.PauseTheGame();
        }
        if (string.Equals(ev, "HIDDENINTER"))
        {
            Debug.LogFormat("--- AppLovin video interstitial closed ---");
            GamePauseTool.ResumeTheGame();
            // Preloading once the ad is hidden keeps an interstitial on hand for the next
            // PlayNormalAd.
            AppLovin.PreloadInterstitial();
        }
        if (string.Equals(ev, "LOADEDREWARDED"))
        {
            Debug.LogFormat("--- AppLovin video rewarded Loaded ---");
        }
        if (string.Equals(ev, "DISPLAYEDREWARDED"))
        {
            Debug.LogFormat("--- AppLovin rewarded video started ---");
            GamePauseTool.PauseTheGame();
        }
        if (string.Equals(ev, "HIDDENREWARDED"))
        {
            Debug.LogFormat("--- AppLovin video rewarded closed ---");
            GamePauseTool.ResumeTheGame();
            AppLovin.LoadRewardedInterstitial();
        }
        // A failed load is only logged. No reload is requested here, so the next Play call's
        // not-ready branch starts one.
        if (string.Equals(ev, "LOADFAILED"))
        {
            Debug.LogFormat("--- AppLovin video failed ---");
        }

    }
}
