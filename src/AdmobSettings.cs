/*
 * Stores AdMob ad unit IDs and per-placement zone IDs in a ScriptableObject that is loaded once
 * through AdNetworkSettingsHelper and cached. The interstitialAd and rewardedAd properties are
 * what AdmobAdNetwork passes to the SDK. ZoneIDs maps placement indices 0 to 5 to named string
 * fields.
 */
using UnityEngine;

public class AdmobSettings : ScriptableObject
{
        #region Vars

        //
        // Inspector
        //
        public string androidInterstitialAd = string.Empty;
        public string androidRewardedAd = string.Empty;
        public string iOSInterstitialAd = string.Empty;
        public string iOSRewardedAd = string.Empty;

        /// <summary>
        /// Hidden in the Inspector but still serialized, so values already stored in the asset are
        /// kept.
        /// </summary>
        [HideInInspector]
        public ZoneIDs zoneID;

        //
        // Instance
        //
        private static AdmobSettings instance;

        #endregion

        #region Private Properties

        /// <summary>
        /// Returns androidInterstitialAd whatever the build platform, and every InterstitialAd that
        /// AdmobAdNetwork creates uses it.
        /// </summary>
        public string interstitialAd
        {
            get { return androidInterstitialAd; }
        }

        /// <summary>
        /// Returns androidRewardedAd on every platform; it is the ad unit ID for each rewarded
        /// LoadAd call.
        /// </summary>
        public string rewardedAd
        {
            get { return androidRewardedAd ; }
        }

        /// <summary>
        /// Loads on first access and then caches. If no asset is found, a new instance is used,
        /// with empty ad unit strings and a zoneID whose fields are all null.
        /// </summary>
        public static AdmobSettings Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = AdNetworkSettingsHelper.GetResourceInstance<AdmobSettings>("_FPSProject/Scripts/Advertisements",
                                                                                            "Resources",
                                                                                            "AdmobSettings",
                                                                                            "asset");
                }

                return instance;
            }
        }

        #endregion

        #region Private Methods

        public string[] GetZoneIDs()
        {
            return zoneID.GetAll();
        }

        #endregion

        [System.Serializable]
        public struct ZoneIDs
        {
            public string Ad1Launch;
            public string Ad2FreeGame;
            public string Ad3MoreGame;
            public string Ad4Trailers;
            public string Ad5Death;
            public string Ad6Powerup;

            /// <summary>
            /// Index 0 gives Ad1Launch, and so on up to 5 for Ad6Powerup. Any other value, negative
            /// ones included, gives null, which PlayAd treats as an unknown placement.
            /// </summary>
            public string this[int i]
            {
                get
                {
                    switch (i)
                    {
                        case 0:
                            return Ad1Launch;
                        case 1:
                            return Ad2FreeGame;
                        case 2:
                            return Ad3MoreGame;
                        case 3:
                            return Ad4Trailers;
                        case 4:
                            return Ad5Death;
                        case 5:
                            return Ad6Powerup;
                        default:
                            return null;
                    }
                }
            }

            /// <summary>
            /// Returns the six entries in the indexer's order, Ad1Launch through Ad6Powerup.
            /// </summary>
            public string[] GetAll()
            {
                return new string[]{Ad1Launch, Ad2FreeGame, Ad3MoreGame, Ad4Trailers, Ad5Death, Ad6Powerup};
            }
        }
}
