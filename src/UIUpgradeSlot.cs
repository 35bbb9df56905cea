using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;

/// <summary>
/// UI behaviour for the "Upgrade Slot" View in the Weapon Editor screen.
/// </summary>
public class UIUpgradeSlot : MonoBehaviour, IPointerUpHandler
{
	/* ------------------------------------------------------------------------------------- */
	//PUBLIC SECTION

	public delegate void OnToggle(WeaponUpgrade.ID type, bool on);

	public bool On { get { return on; } }
	public bool interactable { get { return button.interactable; } set { button.interactable = value; } }
	public WeaponUpgrade.ID id { get { return _type; } }
	public string TitleLabel { get { return titleLabel.text; } }
	public string CostLabel { get { return costLabel.text; } }
    // Sets the unlocked (available)
	public bool Unlocked { get { return unlocked; } }

	[SerializeField]
	private FX fx;
	public OnToggle onToggle;

	[HideInInspector]
	public bool playBuyable = true;

	/* ------------------------------------------------------------------------------------- */
	//PRIVATE SECTION
	
	[SerializeField, HideInInspector]
	private Icon[] icon;       // Upgrade  icon
	private Icon activeIcon;    // Activated icons
	private Button button;
	
	[SerializeField]
	private WeaponUpgrade.ID _type;
	[SerializeField]
	private bool unlocked;
	[SerializeField]
	private bool on;
	[SerializeField]
	private bool invert;
	
	[SerializeField]
	private Text titleLabel;
	[SerializeField]
	private Text costLabel;
	[SerializeField]
	private Text infoLabel;
	[SerializeField]
	private Image cubeIcon;
	[SerializeField]
	private Image image;
	[SerializeField, FormerlySerializedAs("equipped")]
	private Sprite spriteOn;    // weapon attachment graphic
	[SerializeField, FormerlySerializedAs("notEquipped")]
	private Sprite spriteOff;   // weapon attachment graphic


    //------------------------------------------------------------------------------------------------------------------------//

    void Awake()
	{
		button = GetComponent<Button>();
		activeIcon = icon[0];
	}

	/// <summary>
    /// This method gets the onscreen button position.
    /// </summary>
    /// <param name="eventData"></param>
	public void OnPointerUp(PointerEventData eventData)
	{
		if(!interactable)
			return;

		if(!unlocked)
		{
            BuyAndEquip();
		}
		else
		{
            Toggle();
		}

        // Delegate Event for Item Toggle
		if(onToggle != null)
			onToggle(id, on);
	}
		
	/// <summary>
    /// This method sets the upgrade attachment for a spawned weapon.
    /// </summary>
	public void Set(WeaponAttachment attach)
	{
		SetIcon(attach.type);
		titleLabel.text = attach.type.ToString();

		on = attach.on;    // Boolean: (weapon attachment is on)
		unlocked = attach.unlocked; // Boolean: (weapon attachment is unlocked)

		SetInfo();
		SetSprite();
	}
	
	public void BuyAndEquip()
	{
        unlocked = true;
		playBuyable = false;

		Toggle();
	}
	
	/// <summary>
    /// This method handles the toggling or attachment icon of the selected weapon.
    /// </summary>
	public void Toggle()
	{
		on = !on;

        SetInfo();
		SetSprite();
	}
	
	/// <summary>
    /// This method changes the status text or the weapon attachment if it is stored in the player's data (unlocked).
    /// </summary>
	private void SetInfo()
	{
        // If Unlocked | Equip | Unequip
        if (unlocked)
        {
			infoLabel.text = on ? "Equipped" : "Unequipped";
		}
        // If Unlocked is false.
		else
		{
			infoLabel.text = id.ToString();
		}
	}
	
	/// <summary>
    /// This method changes the sprite state of the toggling of the the weapon attachment icon.
    /// </summary>
	private void SetSprite()
	{
		image.sprite = on ? spriteOn : spriteOff;
	}

    /// <summary>
    /// This method sets the cost label from a string.
    /// </summary>
	public void SetCost(string text)
	{
		costLabel.text = text;
	}

    /// <summary>
    /// This method sets the cost label from an int.
    /// </summary>
	public void SetCost(int cost)
	{
		costLabel.text = cost.ToString();
	}
	
	/// <summary>
    /// This method shows or hides the upgrade cost and its cube icon.
    /// </summary>
    /// <param name="value"></param>
	public void SetActiveCostAndIcon(bool value)
	{
		costLabel.gameObject.SetActive(value);
		cubeIcon.gameObject.SetActive(value);
	}
	
	/// <summary>
    /// This method handles the logic of the icon whether the icon is active or not.
    /// </summary>
    /// <param name="attType"></param>
	public void SetIcon(WeaponAttachType attType)
	{
		// Skip set icon process if icon is already active.
		if(activeIcon != null && activeIcon.type == attType)
			return;
		
		// Hides the icon.
		if(activeIcon != null)
			activeIcon.SetActive(false);
		
        activeIcon = GetIcon(attType);
        
        // Skip set icon process if icon hasn't been found.
        if (activeIcon == null)
            return;

        // Show the icon.
        activeIcon.SetActive(true);
	}

    /// <summary>
    /// This method gets the icon of the upgrade slot.
    /// </summary>
    /// <param name="attType"></param>
    /// <returns></returns>
	public Icon GetIcon(WeaponAttachType attType)
	{
		Icon ret = null;

        // Seaches throughout the upgrade slots.
		for(int i = 0; i < icon.Length; i++)
		{
			ret = icon[i];
			if(ret.type == attType)
			{
				return ret;
			}
		}		
		return null;
	}
	
	public void FXPlayEquippable()
	{
		// Runs the equipment animation when the toggling has changed of the store item or weapon slot.
        fx.PlayEquippable();
	}
	
	public void FXPlayBuyable()
	{
		// Initial boolean for playing or not playing
		if(!playBuyable)
			return;
		
		// Runs the purchased item store animation.
		fx.PlayBuyable();

		// Reset
		playBuyable = false;
	}
	
	[System.Serializable]
	public class Icon
	{	
		public WeaponAttachType type;
		public GameObject gameObject;
		
		/// <summary>
        /// This method handles the behaviour if the icon is active or not.
        /// </summary>
		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}
	}
	
	[System.Serializable]
	public class FX
	{
		[SerializeField]
		private Animator animatorBuyable;
		[SerializeField]
		private Animator animatorEquipped;

        /// <summary>
        /// This methods plays the animation when the player hass equipped the weapon attachment.
        /// </summary>
		public void PlayEquippable()
		{
			animatorEquipped.SetTrigger ("Play");
		}

        /// <summary>
        /// This method plays the animation when the player has store item purchased.
        /// </summary>
		public void PlayBuyable()
		{
			animatorBuyable.SetTrigger ("Play");
		}
	}
}
