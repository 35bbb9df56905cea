using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;
using UnityEngine.Advertisements;

/// <summary>
/// This Monobehaviour script handles the free cubes popup of the weapon upgrade screen.
/// </summary>
public class UIWeaponUpgradePopup : MonoBehaviour {

	[SerializeField]
	private UIButton closeButton;
    [SerializeField]
    private UIButton wacthVideosButton;

	[SerializeField]
	private Animator currencyAnimator;

	//------------------------------------------------------------------------------------------------------------------------//

    /// <summary>
    /// Events for close and watch buttons. The watch button shows the reward video, the close button hides the popup.
    /// </summary>
	void OnEnable()
	{
		closeButton.up += Close;
		wacthVideosButton.up += ShowAd;
	}
	
	void OnDisable()
	{
		closeButton.up -= Close;
		wacthVideosButton.up -= ShowAd;
	}
	
	/// <summary>
	/// Handles the close behaviour on the popup, prepares the weapon screen for graphic purposes.   
	/// </summary>
	void Close()
	{
		gameObject.SetActive(false);
		
		UIWeaponUpgradeScreen screen = Finder.Get<UIWeaponUpgradeScreen>();
		WeaponWorldSpacePage pages = Finder.Get<WeaponWorldSpacePage>();
		
		screen.UpdateSelectedWeapon(pages.Selected);
	}
	
	/// <summary>
    /// This triggers the reward ad to show when pressed.
    /// </summary>
	void ShowAd()
	{
		UIWeaponUpgradeScreen screen = Finder.Get<UIWeaponUpgradeScreen>();

		AnalyticsFreeCubesPopUp ();

		AdCentral.ShowAd("Ad5Death");
		BlockCurrency.Add (screen.RewardedCubes);

		screen.UpdateBlockCurrencyText();

		Close();

        currencyAnimator.SetTrigger ("Play");
    }

	void AnalyticsFreeCubesPopUp ()
	{
		Dictionary<string, object> customParams = new Dictionary<string, object>();

		Analytics.CustomEvent("WeaponUpgradesFreeCubesPopUp", customParams);
	}
}
