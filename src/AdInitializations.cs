/*
 * Reads ad network IDs, signatures and currencies from PlayerPrefs when the component starts. It
 * then compares the stored play count with a launch threshold that is set in the Inspector.
 */
using UnityEngine;
using Facebook.MiniJSON;
using Heyzap;

public class AdInitializations : MonoBehaviour {

    private string ChartDroidId;
    private string ChartDroidSignature;
    private string ChartAppleId;
    private string ChartAppleSignature;
    private string VungleDroidId;
    private string VungleAppleId;

    private string TapDroidAppId;
    private string TapDroidAppSecret;
    private string TapDroidCurrency;
    private string TapAppleAppId;
    private string TapAppleAppSecret;
    private string TapAppleCurrency;

    /// <summary>
    /// These Inspector toggles are read only inside the launch-count check in Start.
    /// </summary>
    public bool ShowInterstitial;
    public bool ShowMoreGames;
    public bool ShowVungleVideo;
    /// <summary>
    /// The NumberOfTimesPlayed preference must reach this value before the block in Start is
    /// entered.
    /// </summary>
    public int NumGameLaunchesBeforeAdsShown;

    private void Start()
    {
        // Each default is the field's own current value, so a key that was never saved leaves its
        // field as it was.
        ChartDroidId = PlayerPrefs.GetString("ChartDroidId", ChartDroidId);
        ChartDroidSignature = PlayerPrefs.GetString("ChartDroidSignature", ChartDroidSignature);
        ChartAppleId = PlayerPrefs.GetString("ChartAppleId", ChartAppleId);
        ChartAppleSignature = PlayerPrefs.GetString("ChartAppleSignature", ChartAppleSignature);
        VungleDroidId = PlayerPrefs.GetString("VungleDroidId", VungleDroidId);
        VungleAppleId = PlayerPrefs.GetString("VungleAppleId", VungleAppleId);
        TapDroidAppId = PlayerPrefs.GetString("TapDroidAppId", TapDroidAppId);
        TapDroidAppSecret = PlayerPrefs.GetString("TapDroidAppSecret", TapDroidAppSecret);
        TapDroidCurrency = PlayerPrefs.GetString("TapDroidCurrency", TapDroidCurrency);
        TapAppleAppId = PlayerPrefs.GetString("TapAppleAppId", TapAppleAppId);
        TapAppleAppSecret = PlayerPrefs.GetString("TapAppleAppSecret", TapAppleAppSecret);
        TapAppleCurrency = PlayerPrefs.GetString("TapAppleCurrency", TapAppleCurrency);

        // GetInt returns 0 when NumberOfTimesPlayed was never stored, so a threshold of 0 passes
        // on the first launch and any higher threshold fails. Nothing in this class increases the
        // count.
        if (PlayerPrefs.GetInt("NumberOfTimesPlayed") >= NumGameLaunchesBeforeAdsShown)
        {
               if (ShowInterstitial) { }
               if (ShowMoreGames) { }
               if (ShowVungleVideo) { }
        }
    }
}
