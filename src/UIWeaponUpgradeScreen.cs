/*
 * Runs the weapon upgrade screen, where the player spends block currency on weapons and their
 * upgrades. Each change, whether a weapon picked on the page, a slot toggled, a weapon or upgrade
 * bought, or cubes granted, ends in UpdateSelectedWeapon. That method rebuilds the name, cost,
 * sliders, slot states and free-cubes button from the selected weapon and BlockCurrency.Balance.
 * Purchases that cannot be afforded open the free-cubes popup. Button and slot handlers are
 * subscribed in OnEnable and removed in OnDisable as matching pairs.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// The main component of the weapon upgrade screen. References several components for each process,
/// the buying weapons, buying upgrade, updating upgrade slots, and opening the popup menu.
/// </summary>
public class UIWeaponUpgradeScreen : MonoBehaviour
{
    /* ------------------------------------------------------------------------------------- */
    //PUBLIC SECTION

    public int RewardedCubes { get { return rewardedCubes; } }
    /* ------------------------------------------------------------------------------------- */
    //PRIVATE SECTION

    [SerializeField]
    private int rewardedCubes;

    [SerializeField]
    private Text weaponName;
    [SerializeField]
    private Text UICurrency;
    [SerializeField]
    private Text UIWeaponCost;

    [SerializeField]
    private UIButton closeButton;
    [SerializeField]
    private UIButton freeCubesButton;

    [SerializeField]
    private GameObject freeCubesText;

    [SerializeField]
    private UIButton buyWeaponButton;
    [SerializeField]
    private UIButton plusButton;
    [SerializeField]
    private UIButton magicButton;

    [SerializeField]
    private UIUpgradeSlotManager upgradeSlotManager;
    [SerializeField]
    private WeaponWorldSpacePage page;

    [SerializeField]
    private Animator buyWeaponAnimator;

    [SerializeField]
    private Weapon.Values maxValues;

    [SerializeField]
    private UIUpgradeSlot[] toggleUpgrade;

    [SerializeField]
    private Slider[] statsSlider;

    [SerializeField]
    private Animator currencyAnimator;

    // Reference to Launch Controller.
    private LaunchController launchController;


    //------------------------------------------------------------------------------------------------------------------------//

    /// <summary>
    /// Awake registers this screen in the Locator and gets the LaunchController from it.
    /// </summary>
    void Awake()
    {
        // Registers this screen so other components can fetch it through Locator.Get.
        Locator.Add<UIWeaponUpgradeScreen>(this, false);
        launchController = Locator.Get<LaunchController>();
    }

    /// <summary>
    /// Events booleans, eventlisteners for the buy weapon and upgrade weapon UI buttons, and Analytics count on enter key.
    /// </summary>
    void OnEnable()
	{
		AnalyticsEnter();

		UpdateBlockCurrencyText();

        buyWeaponButton.up += BuyWeapon;

        page.onWeaponSelected += OnWeaponSelected;
		
		// Each slot's onToggle leads into ToggleUpgrade, which either buys the upgrade or switches
		// it on or off.
		for(int i = 0; i < toggleUpgrade.Length; i++)
		{
			toggleUpgrade[i].onToggle += ToggleUpgrade;
		}
		
		closeButton.up += Close;
        freeCubesButton.up += FreeCubesAd;
        plusButton.up += PlusButtonAd;
        magicButton.up += AddCubes;

		// Slider indices are fixed: 0 is damage, 1 is fire rate and 2 is range. SetSliders writes
		// values using the same order.
		statsSlider[0].maxValue = maxValues.damage;
		statsSlider[1].maxValue = maxValues.fireRate;
		statsSlider[2].maxValue = maxValues.range;

		UpdateFreeCubesButton();
    }
	
	void OnDisable()
	{
		for(int i = 0; i < toggleUpgrade.Length; i++)
		{
			toggleUpgrade[i].onToggle -= ToggleUpgrade;
		}
		
		buyWeaponButton.up -= BuyWeapon;
		closeButton.up -= Close;
        freeCubesButton.up -= FreeCubesAd;
        plusButton.up -= PlusButtonAd;
        magicButton.up -= AddCubes;

        page.onWeaponSelected -= OnWeaponSelected;
    }


    private void AddCubes ()
	{
		// Grants 100 cubes, then refreshes the balance, the free-cubes button and the selected
		// weapon so that slot affordability reflects the new balance.
		BlockCurrency.Add (100);

		UpdateBlockCurrencyText ();
		UpdateFreeCubesButton ();
		UpdateSelectedWeapon (page.Selected);
    }

    private void RemoveCubes ()
    {
        BlockCurrency.Add (100);

        UpdateBlockCurrencyText ();
        UpdateFreeCubesButton ();
        UpdateSelectedWeapon (page.Selected);
    }


    /// <summary>
    /// Methods handling the Analytics logging part of events.
    /// </summary>
    void AnalyticsEnter()
	{
		Dictionary<string, object> customParams = new Dictionary<string, object>();

		Analytics.CustomEvent("EnterWeaponUpgradeSystem", customParams);
	}
	
	void AnalyticsBuy()
	{
		Dictionary<string, object> customParams = new Dictionary<string, object>();

		Analytics.CustomEvent("BuyWeaponWeaponUpgradeSystem", customParams);
	}
	
	void AnalyticsUpgrade()
	{
		Dictionary<string, object> customParams = new Dictionary<string, object>();

		Analytics.CustomEvent("BuyUpgradeWeaponUpgradeSystem", customParams);
	}

	void AnalyticsFreeCubes ()
	{
		Dictionary<string, object> customParams = new Dictionary<string, object>();

		Analytics.CustomEvent("WeaponUpgradesFreeCubes", customParams);
	}

    void AnalyticsPlusButton ()
    {
        Dictionary<string, object> customParams = new Dictionary<string, object>();

        Analytics.CustomEvent ("WeaponUpgradesPlusButton", customParams);
    }


	/// <summary>
    /// Handles the behaviour of closing the screen.
    /// </summary>
	public void Close()
	{			
		UIManager UI = Locator.Get<UIManager>();
		UI.gameObject.SetActive (true);
		// Re-enables the UIManager, then loads the Menu scene with InternalClose passed as the
		// callback that reactivates the menu.
		UIManager.LoadScene ("Menu", InternalClose);
	}
	
	void InternalClose()
	{
		UIMenu menu = Locator.Get<UIMenu>();
		menu.gameObject.SetActive (true);
	}
	
    /// <summary>
    /// This method updates the counter of blocks.
    /// </summary>
	public void UpdateBlockCurrencyText()
	{
		UICurrency.text = BlockCurrency.Balance.ToString();
	}

	public void UpdateFreeCubesButton ()
	{
		// The button shows only for a locked weapon the player cannot yet afford. For example,
		// with a cost of 500 and a balance of 300 it is shown; with a balance of 500 it is hidden.
		int cost = page.Selected.stats.WeaponCost;

		if (page.Selected.Unlocked)
		        {
			freeCubesButton.gameObject.SetActive (false);
		}
		else
		{
			freeCubesButton.gameObject.SetActive (BlockCurrency.Balance < cost);
		}
	}

	void OnWeaponSelected(UIWeapon selected)
	{
		UpdateSelectedWeapon(selected);
	}
	
	public void UpdateSelectedWeapon(UIWeapon selected)
	{
		WeaponStats stats = selected.stats;
		
		buyWeaponButton.gameObject.SetActive(!selected.Unlocked);
		
		// Inserts a space at each lower-to-upper case boundary of the enum name, turning a value
		// such as "AssaultRifle" into "Assault Rifle".
		weaponName.text = Regex.Replace(selected.id.ToString (), "([a-z])([A-Z])", "$1 $2");
		
		WeaponAttachment[] att = null;
		UIUpgradeSlot slot = null;
		WeaponUpgrade upgrade = null;
		
		// For each upgrade the weapon defines, the matching slot gets its cost and cost-icon
		// visibility. Its interactable state follows these rules: disabled when the weapon is
		// locked or has no attachment of that type, enabled when the attachment is already
		// unlocked, and otherwise enabled only if the balance covers the cost.
		for(int i = 0; i < stats.Upgrade.Length; i++)
		{
			upgrade = stats.Upgrade[i];
			
			if(upgrade == null)
				continue;
			
			slot = GetToggleButton(upgrade.id);
			
			if(!slot)
				continue;
			
			slot.SetCost(upgrade.Cost);
			
			ToggleUpdatePrice(upgrade.id, selected.AttachmentManager);
			
			att = selected.AttachmentManager.Get(upgrade.id);
			
			// slot.Set is skipped in this branch, so the slot keeps its previous title, info and
			// sprite.
			if(att == null || att.Length == 0 || !selected.Unlocked)
			{
				slot.interactable = false;
			}
			
			else
			{
				if(att[0].unlocked)
				{
					slot.interactable = true;
				}
				else
				{
					slot.interactable = BlockCurrency.Balance >= upgrade.Cost;
					
					if(slot.interactable)
					{
						// Marking playBuyable lets FXPlayBuyable below trigger the buyable
						// animation. FXPlayBuyable then clears the flag, so the animation plays
						// once per refresh in which the slot becomes affordable.
						slot.playBuyable = true;
					}
					
				}
				//UI
				slot.Set(att[0]);
			}
			// slot.Unlocked reflects the attachment just applied by slot.Set, so an owned upgrade
			// never plays the buyable effect.
			if(slot.interactable && !slot.Unlocked)
			{
				slot.FXPlayBuyable();
			}
		}
		// Runs after the slots are refreshed because the slot manager reads their Unlocked,
		// TitleLabel and CostLabel to set up the buy-upgrade button for the first locked slot.
		upgradeSlotManager.CheckUnlockedSlots(selected, selected.stats);
		
		UIWeaponCost.text = stats.WeaponCost.ToString ();
		
        SetSliders(stats);

		UpdateFreeCubesButton ();
    }
	
	void BuyWeapon()
	{
		WeaponStats stats = page.Selected.stats;
		
		// The !stats test uses Unity's object null check, so a missing WeaponStats exits quietly.
		if(!stats || page.Selected.Unlocked)
			return;
		
		if(BlockCurrency.Balance < stats.WeaponCost)
		{
			OpenPopup();
			return;
		}
		
		// Unlock weapon
		page.Selected.Set(true);
		
		// The weapon is unlocked before the cost is removed. The balance text is then refreshed
		// ahead of UpdateSelectedWeapon, whose slot affordability reads the new balance.
		BlockCurrency.Remove(stats.WeaponCost);
		
		UpdateBlockCurrencyText();
		
		// Update UI
		UpdateSelectedWeapon(page.Selected);
		
		// Records the bought weapon's id through Data.LastWeapon.
		Data.LastWeapon(stats.weapon.id);
		
		buyWeaponAnimator.SetTrigger("Play");
		
		AnalyticsBuy();
	}
	
	public void BuyUpgrade(WeaponUpgrade.ID id, WeaponStats stats)
	{
		UIWeapon selected = page.Selected;
		
		// We cannot buy this upgrade...
		if(BlockCurrency.Balance < stats.GetUpgrade(id).Cost)
		{
			OpenPopup();
			return;
		}
		
		// Unlock upgrade
		selected.AttachmentManager.SetAttachment(id, true, true);

        // Sliders are recomputed right after the attachment is unlocked and switched on, so the
        // added stats show at once.
        SetSliders(stats);

        BlockCurrency.Remove(stats.GetUpgrade(id).Cost);
		
		UpdateBlockCurrencyText();
		
		// Hides the cost and cube icon now that the attachment is unlocked.
		ToggleUpdatePrice(id, selected.AttachmentManager);

        UIUpgradeSlot slot = GetToggleButton(id);
        slot.FXPlayEquippable();
        
		UpdateSelectedWeapon(selected);
		
		AnalyticsUpgrade();
	}
	
	/// <summary>
	/// Called both by slot toggles and by the slot manager's buy button, which always passes true.
	/// A locked attachment is routed to BuyUpgrade, and the on value is ignored in that case.
	/// </summary>
	public void ToggleUpgrade(WeaponUpgrade.ID id, bool on)
	{
		WeaponStats stats = page.Selected.stats;
		
		UIWeapon selected = page.Selected;
		
		if(!stats || !selected.Unlocked)
			return;
		
		WeaponAttachment[] att = selected.AttachmentManager.Get(id);
		
		if(att == null || att.Length == 0)
			return;
		
		if(!att[0].unlocked)
		{
			BuyUpgrade(id, stats);
			return;
		}
		
		// Toggle Upgrade
		selected.SetAttachment(id, true, on);
		
		// Update UI
		UpdateSelectedWeapon(selected);
	}
	
	/// <summary>
	/// Returns the first slot whose id matches, or null when no slot is configured for that
	/// upgrade.
	/// </summary>
	private UIUpgradeSlot GetToggleButton(WeaponUpgrade.ID type)
	{
		for(int i = 0; i < toggleUpgrade.Length; i++)
		{
			if(toggleUpgrade[i].id == type)
				return toggleUpgrade[i];
		}
		return null;
	}
	
	public void SetSliders(WeaponStats weaponStats)
	{
		Weapon.Values values = weaponStats.GetValues(weaponStats.weapon.values, page.Selected.AttachmentManager);

		statsSlider[0].value = values.damage;
		// Fire rate is inverted for display, so a fireRate of 0.2 fills the slider to 0.8.
		statsSlider[1].value = 1f - values.fireRate;
		statsSlider[2].value = values.range;
	}

	public void ToggleUpdatePrice(WeaponUpgrade.ID type, WeaponAttachmentManager attachManager)
	{
		WeaponAttachment[] att = attachManager.Get(type);

		// The cost and icon stay visible only while an attachment exists and is still locked. With
		// no attachment they are hidden.
		bool locked = false;

		if (att == null || att.Length == 0) 
		{
			locked = false;
		} 
		else 
		{
			locked = !att [0].unlocked;
		}

		GetToggleButton(type).SetActiveCostAndIcon(locked);
	}
	
	/// <summary>
    /// This method opens the popup for free cubes.
    /// </summary>
	public void OpenPopup()
	{
		UIWeaponUpgradePopup popup = Finder.Get<UIWeaponUpgradePopup>();
		popup.gameObject.SetActive(true);

		// The free-cubes button is hidden while the popup is open. The popup's Close path calls
		// UpdateSelectedWeapon, which evaluates the button again.
		freeCubesButton.gameObject.SetActive (false);
	}

	void FreeCubesAd()
	{
		AnalyticsFreeCubes ();
		ShowAd ();

		// Both ad handlers differ only in the analytics event and the label passed to the ad
		// counter. The counter is updated only when its instance exists.
		if(ABTest_AdCounter.instance != null)
		{
			ABTest_AdCounter.instance.IncreaseAdCounter();
			ABTest_AdCounter.instance.AdShownEvent(string.Empty, "Weapon upgrade", "Free cubes button");
		}
	}

	void PlusButtonAd ()
	{
		AnalyticsPlusButton ();
		ShowAd ();

		if(ABTest_AdCounter.instance != null)
		{
			ABTest_AdCounter.instance.IncreaseAdCounter();
			ABTest_AdCounter.instance.AdShownEvent(string.Empty, "Weapon upgrade", "Plus button");
		}
	}

	void ShowAd ()
	{
		// Players flagged NoAds skip the ad but still receive rewardedCubes below.
		if (!launchController.NoAds) 
		{
			AdCentral.ShowAd("Ad5Death");
		}

		BlockCurrency.Add (rewardedCubes);

		UpdateBlockCurrencyText ();
		UpdateSelectedWeapon (page.Selected);

		currencyAnimator.SetTrigger ("Play");
	}
}
