using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// This class handles the upgrade's slot.
/// </summary>
public class UIUpgradeSlotManager : MonoBehaviour
{	
	[SerializeField]
	private UIUpgradeSlot[] slots;
	[SerializeField]
	private Text buyUpgradeButtonText;
	[SerializeField]
	private Text buyUpgradeButtonCostText;
	[SerializeField]
	private Image blockIcon;
	[SerializeField]
	private UIButton buyUpgradeButton;

	private UIWeaponUpgradeScreen wuScreen;

    //------------------------------------------------------------------------------------------------------------------------//

    /// <summary>
    /// This method checks if a weapon attachment(upgrade slot) is unlocked.
    /// </summary>
    /// <param name="weapon"></param>
    /// <param name="stats"></param>
    public void CheckUnlockedSlots(UIWeapon weapon, WeaponStats stats)
    {
        
		buyUpgradeButton.gameObject.SetActive(weapon.Unlocked);

		if(!weapon.Unlocked)
			return;

		UIUpgradeSlot slot = null;
		
		for(int i = 0; i < slots.Length; i++)
		{
			slot = slots[i];
			if(slot.Unlocked)
				continue;

			SetBuyUpgradeButton(slot, stats);
			return;
		}

		buyUpgradeButton.gameObject.SetActive(false);
	}
	
    /// <summary>
    /// This method Sets the buy upgrade button costs to the "bought" state if slot is unlockled.
    /// </summary>
    /// <param name="slot"></param>
    /// <param name="stats"></param>
	private void SetBuyUpgradeButton(UIUpgradeSlot slot, WeaponStats stats)
	{
		if(!wuScreen)
			wuScreen = Finder.Get<UIWeaponUpgradeScreen>();

		buyUpgradeButton.gameObject.SetActive(true);	
		
		buyUpgradeButtonText.text = "Buy " + slot.TitleLabel;
		
		buyUpgradeButtonCostText.text = slot.CostLabel;
		
		blockIcon.enabled = true;
        
        buyUpgradeButton.ClearOnUp();
        buyUpgradeButton.AddOnUp(delegate {
            wuScreen.ToggleUpgrade(slot.id, true);
        });
	}
}
