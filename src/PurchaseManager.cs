/*
 * Copies purchase flags saved in ZPlayerPrefs into the LaunchController at start, and applies new
 * store purchases by saving a key, setting the matching flags and updating the UI. Start looks up
 * the LaunchController first and stops if it is missing. onMarketPurchase checks for the
 * controller again before using it. Removing ads deactivates every object in ToDisappear. The
 * all-in-one purchase also unlocks a fixed set of weapons through Data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class PurchaseManager : MonoBehaviour
{
	LaunchController launchController;


    /// <summary>
    /// Each element must be non-null, because DisappearEverything calls SetActive on every entry.
    /// </summary>
    public GameObject[] ToDisappear;

    /// <summary>
    /// removeAdsPanel is used in any scene not named Menu and removeAdsPanelMenu in the Menu scene;
    /// see DisappearPopUp.
    /// </summary>
    public UIRemoveAdsGameplay removeAdsPanel;
    public UIRemoveAdsGameplay removeAdsPanelMenu;

    void Start ()
	{
        // Must run before the HasKey and GetInt calls below.
        ZPlayerPrefs.Initialize("YOUR_PREFS_PASSWORD", SystemInfo.deviceUniqueIdentifier);
		launchController = Locator.Get<LaunchController>();
		// Without a LaunchController none of the stored flags can be applied, so Start stops here
		// and ads stay on.
		if(!launchController)
			return;

		// Any stored value above zero counts as bought, and zero or less as not bought. A missing
		// key leaves the controller's current value untouched.
		if (ZPlayerPrefs.HasKey ("No_Ads")) {		
			launchController.NoAds = ZPlayerPrefs.GetInt ("No_Ads", 0) <= 0 ? false : true;           
		}

        if (ZPlayerPrefs.HasKey("IAP_Life"))
        {
            launchController.IAPLife = (ZPlayerPrefs.GetInt("IAP_Life", 0) <= 0 ? false : true);
        }

        // Keys are read in this order, so a present IAP_LifeAmmo or IAP_All key overwrites IAPLife
        // as set by an earlier key. For example, IAP_Life=1 with IAP_All=0 ends with IAPLife
        // false.
        if (ZPlayerPrefs.HasKey("IAP_LifeAmmo"))
        {
            launchController.IAPLife = (ZPlayerPrefs.GetInt("IAP_LifeAmmo", 0) <= 0 ? false : true);
            launchController.IAPAmmo = (ZPlayerPrefs.GetInt("IAP_LifeAmmo", 0) <= 0 ? false : true);
        }

        if (ZPlayerPrefs.HasKey("IAP_All"))
        {
            launchController.IAPLife = (ZPlayerPrefs.GetInt("IAP_All", 0) <= 0 ? false : true);
            launchController.IAPAmmo = (ZPlayerPrefs.GetInt("IAP_All", 0) <= 0 ? false : true);
            launchController.IAPWeapons = (ZPlayerPrefs.GetInt("IAP_All", 0) <= 0 ? false : true);
            // Runs whenever the IAP_All key exists, whatever value is stored in it.
            UnlockWeapons();
        }

        if (false != launchController.NoAds){
			DisappearEverything ();
		}
	}

	/// <summary>
	/// Once NoAds is set, hides the ad objects and cancels every pending Invoke on this component.
	/// Does nothing while the controller is missing or ads are still on.
	/// </summary>
	void CheckForNoAds(){
		if (null != launchController && true == launchController.NoAds) { 
			DisappearEverything ();
			CancelInvoke ();
		}
	}

	/// <summary>
	/// A successful restore turns ads off in memory and hides the ad objects. Unlike
	/// onMarketPurchase, it writes no No_Ads key.
	/// </summary>
	public void onRestoreTransactionsFinished(bool success){
		if (success) {
			launchController.NoAds = true;
			DisappearEverything ();
		}
	}

	void DisappearEverything(){
		for (int i = 0; i < ToDisappear.Length; i++) {
			ToDisappear [i].SetActive (false);
		}
	}

	/// <summary>
	/// For each known product id this saves its key as 1, sets the matching flags, updates the UI
	/// and sends one analytics event. A null product is ignored.
	/// </summary>
	public void onMarketPurchase (Product product) {
		if(!launchController) {
			Debug.Log("Purchase: Launch controller not found!");	
		return;
	}

	if (product != null) {
			switch (product.definition.id) {
			case "iap_no_ads":
                ZPlayerPrefs.SetInt("No_Ads", 1);
                launchController.NoAds = true;
                DisappearEverything();				
                Debug.Log("Purchase: Ads disabled!");
                Analytics.CustomEvent("Remove Ads", new Dictionary<string, object>());
            break;

			case "iap_life":
                ZPlayerPrefs.SetInt("IAP_Life", 1);
                launchController.IAPLife = true;
                // Closes whichever remove-ads popup belongs to the current scene.
                DisappearPopUp();
                
                Debug.Log("Purchase: Free Life!");
                Analytics.CustomEvent("Free Life", new Dictionary<string, object>());
                break;

            case "iap_life_ammo":
                ZPlayerPrefs.SetInt("IAP_LifeAmmo", 1);
                launchController.IAPLife = true;
                launchController.IAPAmmo = true;
                DisappearPopUp();
                
                Debug.Log("Purchase: Free Life and Ammo!");
                Analytics.CustomEvent("Free Life And Ammo", new Dictionary<string, object>());
                break;

            case "iap_all":
                ZPlayerPrefs.SetInt("IAP_All", 1);
                launchController.IAPLife = true;
                launchController.IAPAmmo = true;
                launchController.IAPWeapons = true;
                DisappearPopUp();
                UnlockWeapons();
                Debug.Log("Purchase: Free Life, Ammo and Special Weapons!");
                Analytics.CustomEvent("Free Life, Ammo And Special Weapons", new Dictionary<string, object>());
                break;

            // Unknown ids are only logged, and no flag or key changes.
            default:
				Debug.Log(string.Format("Unrecognized productId \"{0}\"",product.definition.id));
			break;
			}
		}
	}

    void UnlockWeapons()
    {
        Data.WeaponUnlocked(WeaponID.TommyGun, true);
        Data.WeaponUnlocked(WeaponID.SwatRifle, true);
        Data.WeaponUnlocked(WeaponID.Crossbow, true);
        Data.WeaponUnlocked(WeaponID.Glock, true);
        Data.WeaponUnlocked(WeaponID.LaserCannon, true);
        Data.WeaponUnlocked(WeaponID.ArmySniper, true);
    }

    /// <summary>
    /// In any active scene whose name is not exactly Menu (CompareTo returns nonzero), the gameplay
    /// panel's WatchVideo is called. The Menu scene closes its own popup instead.
    /// </summary>
    void DisappearPopUp()
    {
        if(SceneManager.GetActiveScene().name.CompareTo("Menu") != 0)
            removeAdsPanel.WatchVideo();
        else
            removeAdsPanelMenu.ClosePopup();
    }
}
